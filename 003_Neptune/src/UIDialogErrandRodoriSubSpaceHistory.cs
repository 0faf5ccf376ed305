/*
 * Shows sub-space floor labels and fades the canvas in on Start and out on close.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDialogErrandRodoriSubSpaceHistory : UIDialog
{
	[SerializeField]
	private List<UILabel> floorLabelLists;

	[SerializeField]
	private UICanvasWidgetBase fadeWidgetBase;

	/// <summary>
	/// Labels are filled only when Boot is called: index 0 shows 5, index 1 shows 10, each with the
	/// 階 suffix.
	/// </summary>
	public void Boot()
	{
		for (int i = 0; i < floorLabelLists.Count; i++)
		{
			floorLabelLists[i].text = string.Empty + (5 + 5 * i) + "階";
		}
	}

	private void Start()
	{
		fadeWidgetBase.CanvasIn();
		StartCoroutine(fadeWidgetBase.FadeIn());
	}

	public void OnClick_CloseButton()
	{
		StartCoroutine(fadeWidgetBase.FadeOut());
		// The fade-out coroutine is started and the back handler is called at once, without
		// waiting for the fade.
		OnClick_BackButton();
	}
}
