/*
 * Story selection screen: it sets its UI attribute to FADE on awake, and its Init and per-frame
 * update do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>ストーリー選択画面。</summary>
public class UIScreenStory : UIScreen
{
	[SerializeField] private Transform m_BasePoint;

	#region overrides
	protected override void OnAwake()
	{
		attribute = UIBase.UIAttribute.FADE;
	}

	protected override IEnumerator Init() 
	{
		yield break;
	}

	protected override void OnUpdate()
	{
	}
	#endregion
}
