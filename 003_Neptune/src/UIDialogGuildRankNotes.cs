/*
 * Shows a notes dialog whose text comes from the simple message entry keyed ADD_MESSAGE_5. If that
 * entry is missing, Init calls InitFailed and the canvas is never brought in. The dialog fades in
 * when shown and fades out before the base close runs.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGuildRankNotes : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;

	[SerializeField] UILabel Label_Notes;
	protected override IEnumerator Init()
	{
		SimpleMessageData _data = null;
		_data = masterDataManager.Instance.GetSimpleMessageForKey("ADD_MESSAGE_5");

		

		if (_data == null)
		{
			this.InitFailed();
			yield break;
		}

		// The label is optional; without it the canvas is still brought in with no text set.
		if (Label_Notes != null)
		{
			Label_Notes.text = _data.Message;
		}

		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();


		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/**
	 * ダイアログ表示アニメーション
	 */
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	//	ダイアログタップで非表示
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

}
