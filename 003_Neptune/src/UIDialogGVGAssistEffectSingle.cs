/*
 * Shows the assist effect of the single user whose id is in TargetUserId, which must be set before
 * Init runs. CanvasIn comes first, and InitFailed stops the setup if the battle status or that
 * user is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGAssistEffectSingle : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UIPartsGVGAssistEffect UserEffectParts;

	public int TargetUserId { get; set; }

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if (gvgStatus == null)
		{
			InitFailed();
			yield break;
		}
		// A user id that is not in the status gives null, which ends Init through InitFailed.
		GVGStatus.User targetUser = gvgStatus.GetUserStatus(TargetUserId);
		if (targetUser == null)
		{
			InitFailed();
			yield break;
		}
		UserEffectParts.TargetUserId = targetUser.userId;
		UserEffectParts.Init();
		UILayoutOrder.AdjustLayout(base.gameObject);
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
}
