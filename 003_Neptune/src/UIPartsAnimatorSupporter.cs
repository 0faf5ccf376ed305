/*
 * Runs the assigned callback when EndAnimation is called; does nothing while callback is null.
 */
using System;
using UnityEngine;

/// <summary>
/// 自動でならない処理をサポート
/// </summary>
public class UIPartsAnimatorSupporter : MonoBehaviour
{
	[SerializeField]
	public Animator	animator;

	public Action callback;		// コールバック

	public void EndAnimation()
	{
		if (callback != null )
		{
			callback();
		}
	}
}
