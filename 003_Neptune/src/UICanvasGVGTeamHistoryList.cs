/*
 * On Start, plays an intro: the fadeInTargetList panels fade from 0 to 1 over one second. After
 * 0.5 s the slideList objects are activated. After another 0.5 s the slideScrollList objects are
 * activated and slid in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICanvasGVGTeamHistoryList : UICanvasWidgetBase
{
	[SerializeField] private List<UIPanel> fadeInTargetList;
	[SerializeField] private List<GameObject> slideList;
	[SerializeField] private List<GameObject> slideScrollList;

	public void Start()
	{
		RsUtil.StartCoroutineSafe(this, InitStart());
	}

	private IEnumerator InitStart()
	{
		// The fade is started without waiting on it, so the objects appear while the fade is still
		// running.
		RsUtil.StartCoroutineSafe(this, FadePanel(fadeInTargetList, 0f, 1f, 1f));
		yield return new WaitForSeconds(0.5f);
		foreach (var o in slideList)
		{
			o.SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		foreach (var o in slideScrollList)
		{
			o.SetActive(true);
		}
		RsUtil.StartCoroutineSafe(this, SlideIn(slideScrollList, false, false));
	}

	public override void CanvasIn()
	{
		base.CanvasIn();
	}

	public override void CanvasOut()
	{
		base.CanvasOut();
	}

	private void OnClick_Detail(int index)
	{

	}

	private void OnClick_Movie()
	{

	}
}
