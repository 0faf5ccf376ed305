/*
 * Announces joining a guild. Boot puts the guild name into the body text and stores a callback.
 * Back fades the canvas out, closes the dialog through the base class, and then runs the callback.
 */
using UnityEngine;
using System.Collections;

public class UIDialogTutorialJoinGuild : UIDialog
{
	[SerializeField]
	private UILabel bodyLabel = null;
	[SerializeField]
	private UICanvasWidgetBase canvas = null;
	private System.Action callback;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown ()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public void Boot(string guildName, System.Action callback)
	{
		// NGUI color tags highlight only the guild name; the "[-]" tag restores the previous
		// color.
		bodyLabel.text = "ギルド「[ffd400]" + guildName + "[-]」に";
		this.callback = callback;
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		// The callback runs only after the fade and the base close, and only if Boot supplied one.
		if (callback != null)
		{
			callback();
		}
	}
}
