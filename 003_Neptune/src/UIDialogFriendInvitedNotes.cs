/*
 * Shows the invitation notes text from the FRIEND_INVITED_NOTES simple message. Init starts
 * auto-play, fails the dialog if the message is missing, fills the label and prepares the canvas.
 * OnShown fades the canvas in and then finishes auto-play. Back fades the canvas out inside
 * another auto-play block before the base dialog closes.
 */
using Neptune.GUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogFriendInvitedNotes : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel Label_Notes;

	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		SimpleMessageData data = null;
		data = masterDataManager.Instance.GetSimpleMessageForKey("FRIEND_INVITED_NOTES");
		if (data == null)
		{
			base.InitFailed();
			yield break;
		}
		if (this.Label_Notes != null)
		{
			this.Label_Notes.text = data.Message;
		}
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		base.OnClick_BackButton();
		yield break;
	}
}
