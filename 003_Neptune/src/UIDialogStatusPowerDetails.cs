/*
 * Shows a status-power summary for the player's current job. Init picks the colosseum or regular
 * job record from the shared status mode and passes the deck category, job id and matching avatar
 * id to the two summary views. It then lays out the table and brings the canvas in. After the
 * dialog is shown, OnShown starts StartInitAnim. That coroutine launches the status-power
 * sub-tutorial talk when the tutorial manager says it should boot, then fades the canvas in; the
 * help button opens a web-view help page.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UI;

public class UIDialogStatusPowerDetails : UIDialog
{
	//ビューインスペクタ設定のビューデータ
	[SerializeField]
	private UIViewBattleStatusSummary viewBattleStatusSummary = null;

	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary = null;

	[SerializeField]
	private UITable statusTable = null;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim = null;

	private static System.Action<int> s_IntCallback;
	private static System.Action s_Callback;

	/// <summary>
	/// ジョブ一覧表示処理を行う
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator Init()
	{
		uJobListData jobData = null;
		uUserCardDeckSet.DECK_CATEGORY category;
		// Any mode other than TYPE_NORMAL is treated as colosseum, so the job record and the deck
		// category always switch together.
		if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL) {
			jobData = masterDataManager.Instance.UserJobColosseum;
			category = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
		}else {
			jobData = masterDataManager.Instance.UserJob;
			category = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		}
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>(null);

		if (viewBattleStatusSummary != null)
		{
			viewBattleStatusSummary.DeckCategory = category;
			viewBattleStatusSummary.JobId = jobData.jobId;
			// Normal mode shows the job's regular avatar, and every other mode shows its PvP
			// avatar, matching the job record chosen above.
			viewBattleStatusSummary.AvatarId = (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL) ? jobData.jobAvatarId : jobData.pvpAvatarId;
		}

		if (viewMyJobSummary != null)
		{
			viewMyJobSummary.JobId = jobData.jobId;
			// The same avatar choice as for the battle summary, so both views show the same
			// avatar.
			viewMyJobSummary.AvatarId = (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL) ? jobData.jobAvatarId : jobData.pvpAvatarId;
		}

		if (statusTable) statusTable.Reposition();
		// One frame is yielded after Reposition before the canvas comes in.
		yield return null;

		canvasAnim.CanvasIn();

		yield break;
	}

	/// <summary>
	/// コールバック：ダイアログ開始後
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// ダイアログ開始アニメ
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartInitAnim()
	{
		// The tutorial check runs before the fade, so a booting talk starts while the canvas
		// appears.
		checkSubTutorial();

		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());

		yield return new WaitForSeconds(0.4f);
	}

	/// <summary>
	/// サブチュートリアルのチェック
	/// </summary>
	private void checkSubTutorial()
	{
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_POWER))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_POWER",
				(int x) =>
				{
					// The talk callback ignores its int argument and reports the sub-tutorial as
					// finished once the talk ends.
					RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_POWER, null);
				});
		}
	}

	/// <summary>
	/// 戻るボタンが押された時の処理を記述する
	/// </summary>
	/// <param name="button">Button.</param>
	public override void OnClick_BackButton()
	{
		// 一つ戻る
		base.OnClick_BackButton();
	}

	/// <summary>
	/// ステータスアップ特典確認
	/// </summary>
	private void OnClick_HelpButton()
	{
		// Opens the help page inside a web-view dialog with a single OK command.
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section30", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
}
