/*
 * Menu popup that opens the guild ranking dialog in one of its three modes, or the member search
 * dialog. Each ranking button requests the dialog and then sets GuildInfoRankingType and IsMember
 * on the returned instance; the ranking dialog's Init waits until that type is set. UISupporter
 * auto-play is started in Init and finished one frame after the opening fade ends.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGuildInfoSearchMemberPopup : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	public bool IsMember;

	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		this.StartCoroutineSafe(this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return this.StartCoroutineSafe(this.canvas.FadeIn(false));
		yield return null;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	/// <summary>
	/// Fades the canvas out before the base class handles the back action.
	/// </summary>
	public override void OnClick_BackButton()
	{
		this.StartCoroutineSafe(this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return this.StartCoroutineSafe(this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	private void OnClick_NewMember()
	{
		// The type must be assigned after ReqDialog returns, and IsMember is passed on so that
		// each ranking row receives it.
		UIDialogGuildInfoRanking uIDialogGuildInfoRanking = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null, null);
		uIDialogGuildInfoRanking.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER;
		uIDialogGuildInfoRanking.IsMember = this.IsMember;
	}

	private void OnClick_SearchMember()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchMember", false, null, null, false);
	}

	private void OnClick_PowerRanking()
	{
		UIDialogGuildInfoRanking uIDialogGuildInfoRanking = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null, null);
		uIDialogGuildInfoRanking.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER;
		uIDialogGuildInfoRanking.IsMember = this.IsMember;
	}

	private void OnClick_BattlePtRanking()
	{
		UIDialogGuildInfoRanking uIDialogGuildInfoRanking = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null, null);
		uIDialogGuildInfoRanking.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT;
		uIDialogGuildInfoRanking.IsMember = this.IsMember;
	}
}
