/*
 * Tells the player that another user defeated a raid boss for them, and plays a talk sequence
 * about it. Boot must be called first to set the helper's user id and the boss id, because Init
 * builds its requests from them. Init loads the talk data and sends three requests in one batch:
 * that user's profile, the boss progress, and the ids of the stored subdue history entries. It
 * then fills the labels and talk macros with the helper's name, the boss name, the wins still
 * needed and the final reward. OnShown plays the talk, ends the related sub-tutorial and closes
 * the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 初めて討伐された通知ダイアログ
/// </summary>
public class UIDialogFirstSubjugationed : UIDialog
{
	// アニメーションパネル
	[SerializeField]
	private UICanvasWidgetBase canvasFriend;
	[SerializeField]
	private UICanvasWidgetBase canvasDamo;

	// 別ユーザプロフィール
	[SerializeField]
	private UIViewUserProfileSummary userSummary;

	// ユーザプロフィール
	private uUserProfile userProfile;

	// ラベル
	[SerializeField]
	private UILabel friendHeader;
	[SerializeField]
	private UILabel restSubdueNum;
	[SerializeField]
	private UILabel noahLabel;

	// ユーザID
	private int userId;

	// レイドボスID
	private int raidbossId;

	// クリックされたか
	private bool isOnClick;

	/// <summary>
	/// フレンドからの討伐に変更する
	/// </summary>
	private void SetFriendHeader()
	{
		// Needs userProfile to be set, which Init only reaches after the profile request returned
		// one.
		friendHeader.text = userProfile.userData.nickname + "さんが\n討伐してくれました！";
	}

	/// <summary>
	/// ノアラベルを設定する
	/// </summary>
	private void SetNoahLabel(int subdueNum, string rewardName)
	{
		noahLabel.text = "あと" + subdueNum.ToString() + "体討伐で、\n" + rewardName + "を獲得デス。\n頑張っていきまショウ！";
	}

	/// <summary>
	/// ブートします
	/// </summary>
	public void Boot(int userId, int raidbossId)
	{
		this.userId = userId;
		this.raidbossId = raidbossId;
	}

	/// <summary>
	/// オリジナルの初期化です。
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator Init()
	{
		canvasFriend.CanvasOut();
		canvasDamo.CanvasOut();
		// Talk state is reset and the event talk master is loaded before SetEventData and the
		// AddMacro calls below use it.
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_mypage_001", null));
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_mypage_001");
		int totalWinCount;
		List<APIRequestBase> require = new List<APIRequestBase>();
		APIRequestUserProfile request = new APIRequestUserProfile();
		request.targetUserId = userId;
		require.Add(request);
		APIRequestRaidbossProgress request2 = new APIRequestRaidbossProgress();
		request2.raidbossIds = new List<object>();
		request2.raidbossIds.Add(raidbossId);
		require.Add(request2);
		APIRequestRaidbossReadSubdueHistoryOther request3 = new APIRequestRaidbossReadSubdueHistoryOther();
		request3.historyIds = new List<object>();
		// Each entry currently held in the other-user subdue history is sent by its defeat log id;
		// an empty history sends an empty list.
		foreach (APIResponseRaidbossSubdueHistoryOtherDetail history in masterDataManager.Instance.RaidbossSubdueHistoryOther.historyList)
		{
			request3.historyIds.Add(history.userRaidbossDefeatLogId);
		}
		require.Add(request3);
		// Errors are ignored. If the request fails, userProfile keeps its old value, and when that
		// is null initialization stops before the nickname reads below.
		yield return APIAgent.Instance.AccessHidden<uUserProfile>(require, delegate(uUserProfile res)
		{
			userSummary.UserProfile = res;
			userProfile = res;
		}, delegate
		{
		});
		if (userProfile == null)
		{
			yield break;
		}
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
		RsSingleton<TalkManager>.Instance.AddMacro("RAIDBOSS_NAME", raidbossData.RaidbossName);
		RsSingleton<TalkManager>.Instance.AddMacro("HELP_USER_NAME", userProfile.userData.nickname);
		// Reads the first progress entry, because the progress request above asked only for this
		// boss.
		totalWinCount = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData[0].totalWinCount;
		// Gives the wins still needed for the last reward: with a last reward count of 10 and 7
		// total wins, 3 appears in the count label and in Noah's text.
		int restSubdueNum = UISupporter.GetLastRewardCount(raidbossId) - totalWinCount;
		ExtendRewardData lastRewardData = UISupporter.GetLastRewardData(raidbossId);
		string rewardName;
		// With no last reward data the reward name is empty, so the text has a blank where the
		// name would go.
		if (lastRewardData != null)
		{
			rewardName = AssetSupport.GetRewardName(lastRewardData.AssetCategoryId, lastRewardData.AssetValue);
		}
		else
		{
			rewardName = string.Empty;
		}
		this.restSubdueNum.text = restSubdueNum.ToString();
		SetNoahLabel(restSubdueNum, rewardName);
		SetFriendHeader();
	}

	/// <summary>
	///  ダイアログが表示された時
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Play());
	}

	/// <summary>
	/// おはなしを再生します
	/// </summary>
	/// <returns></returns>
	private IEnumerator Play()
	{
		// The dialog closes itself only after the talk finishes; the sub-tutorial end is sent with
		// an empty callback and is not waited on.
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.WaitTalk("SUBDUE_OTHER_1", TalkCommand.POSITION.CENTER));
		RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.RAID_FIRST_SUBJUGATIONED, delegate
		{
		}, false);
		base.OnClick_BackButton();
	}

	/// <summary>
	/// クリック待ち
	/// </summary>
	/// <returns></returns>
	protected IEnumerator WaitClick()
	{
		// Polls once per frame until OnClick sets the flag, then clears it again so the next wait
		// starts fresh.
		isOnClick = false;
		while (!isOnClick)
		{
			yield return null;
		}
		isOnClick = false;
	}

	/// <summary>
	/// クリックされたら
	/// </summary>
	private void OnClick()
	{
		isOnClick = true;
	}
}
