/*
 * Banner strip with three TextMeshPro lines: SetView sets the texts, lifts the object up one level
 * in the hierarchy and plays the start animation half a second later. EndAnimation plays the end
 * animation and destroys the object two seconds after, so it cannot be reused.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class UIPartsGachaLimitObi : UIParts
{
	public void SetView(string txt_01, string txt_02, string txt_03)
	{
		// An empty string keeps the line's current text.
		if (txt_01 != string.Empty)
		{
			this.TextM_01.text = txt_01;
		}
		if (txt_02 != string.Empty)
		{
			this.TextM_02.text = txt_02;
		}
		if (txt_03 != string.Empty)
		{
			this.TextM_03.text = txt_03;
		}
		// Reparents to the grandparent, so the object needs one; a second SetView call moves it up
		// again.
		base.transform.parent = base.transform.parent.transform.parent.transform;
		RsUtil.StartCoroutineSafe(this, this.StartAnimation());
	}

	private IEnumerator StartAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		this.AnimationStart.AnimationSequence();
		yield break;
	}

	public void EndAnimation()
	{
		this.AnimationEnd.AnimationSequence();
		RsUtil.StartCoroutineSafe(this, this.DestroyObject());
	}

	private IEnumerator DestroyObject()
	{
		yield return new WaitForSeconds(2f);
		// Destroying the GameObject also ends this coroutine.
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	[SerializeField]
	private AnimationTransformController AnimationStart;

	[SerializeField]
	private AnimationTransformController AnimationEnd;

	[SerializeField]
	private TextMeshPro TextM_01;

	[SerializeField]
	private TextMeshPro TextM_02;

	[SerializeField]
	private TextMeshPro TextM_03;
}
