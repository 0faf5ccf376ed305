/*
 * Holds static helpers and shared static state for the colosseum PVP screens. The Is* flags force
 * alternate paths: a daily reset dialog, a promotion timeout, or a rank-move response built with
 * fixed values. The before* fields and BattleTowerBattle keep their values between screens.
 * CheckDailyRewardReset and NoticePromo are coroutines that block until their dialog calls back.
 * The remaining methods read lists from masterDataManager to build labels and flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIColosseum
{
	public static bool IsForcePromoTimeout;
	public static bool IsForceDailyReset = false;
	public static bool IsDummyRankMove;
	public static int beforeTodayBattleNum;
	public static int beforeMyRank;
	public static int beforeVsRank;
	public static uBattleTowerBattle BattleTowerBattle;
	public static bool IsPromotionBattle;

	/// <summary>
	/// デイリー報酬リセット対象かどうかを判定する
	/// </summary>
	/// <returns>対象であれば、true</returns>
	/// <param name="response">YesterdayDataが入っている（未受取）</param>
	private static bool IsShowPlayColosseumDailyRewardReset(APIResponseBattleTowerDailyHistory response)
	{
		// The date-change flag is cleared on the first check whenever it is set. For example, with
		// the flag true and two yesterday results, the first call returns true and any later call
		// returns false until the flag is set again.
		bool datechange = RsSingleton<SaveDataManager>.Instance.localSaveData.isDateChangeForColosseumDailyReward;
		if (datechange) {
			APIResponseBattleTowerDailyHistoryData dayhis = response.YesterdayData;
			bool res = false;
			if (dayhis != null) {
				res = (dayhis.result.Count > 0);
			}
			RsSingleton<SaveDataManager>.Instance.localSaveData.isDateChangeForColosseumDailyReward = false;
			return res;
		}
		return false;
	}

	public static IEnumerator CheckDailyRewardReset()
	{
		// Short-circuit: when IsForceDailyReset is true, the helper is not called, so the saved
		// date-change flag stays untouched.
		if (!IsForceDailyReset && !IsShowPlayColosseumDailyRewardReset(masterDataManager.Instance.BattleTowerDailyHistory)) {
			yield break;
		}
		bool isFinish = false;
		// The int passed back by the dialog is ignored; any callback ends the wait.
		Action<int> callback = (int x) => {
			isFinish = true;
		};

		UIDialogPVPDailyRewardReset dialog = RsGUIManager.ReqDialog<UIDialogPVPDailyRewardReset>("Colosseum/UIDialogPVPDailyRewardReset", true, callback);
		if (IsForceDailyReset) {
			dialog.BootDummy();
		} else {
			dialog.Boot(masterDataManager.Instance.BattleTowerDailyHistory.YesterdayData);
		}
		// Polls once per frame until the dialog's callback sets isFinish.
		while (!isFinish) {
			yield return null;
		}
	}

	/// <summary>
	/// トーナメントが中断期間外かどうかを判定する
	/// </summary>
	/// <returns>中断期間外であれば、true</returns>
	/// <param name="isPromotionTerm">Is promotion term. 昇格戦か、昇格戦中かを判定する</param>
	public static bool IsPromoTimeout(bool isPromotionTerm)
	{
		// A forced timeout wins over every other check.
		if (IsForcePromoTimeout) {
			return true;
		}

		//中断期間外は先に弾く
		if (isPromotionTerm) {

			// During the promotion term, this returns false before the detection bit is read.
			return false;
		}
		// Apart from the two early returns, the result is simply whether the PROMO_START detection
		// bit is set for the colosseum category.
		bool promoStart = APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.PROMO_START);
		if (!promoStart) {
			return false;
		}
		return true;
	}

	private static IEnumerator NoticePromo(string key, int bit)
	{
		bool isFinish = false;
		// The detection bit is deleted with empty success and error handlers, and the notice
		// dialog opens without waiting for that request.
		APIAgent.Instance.AccessSystemDetectDelete(APIDetect.CATEGORY.COLOSSEUM, bit, delegate(APIResponseBase r) {
			
		}, delegate(APIError e) {
			
		});
		string message = masterDataManager.Instance.MessageForKey(key);
		UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null);
		dialog.Boot(UIDialogNotice.TYPE.MESSAGE, message, delegate {
			isFinish = true;
		});

		while (!isFinish) {
			yield return null;
		}
	}

	/// <summary>
	/// 中断されたときのダイアログを表示
	/// </summary>
	/// <returns>The promo timeout.</returns>
	/// <param name="mono">Mono.</param>
	public static Coroutine NoticePromoTimeout(MonoBehaviour mono)
	{
		return RsUtil.StartCoroutineSafe(mono, NoticePromo("COLOSSEUM_PROMO_TIMEPUP", APIDetectBit.Colosseum.PROMO_START));
	}

	public static Coroutine NoticePromoLose(MonoBehaviour mono)
	{
		return RsUtil.StartCoroutineSafe(mono, NoticePromo("COLOSSEUM_PROMO_LOSE", APIDetectBit.Colosseum.PROMO_LOSE));
	}

	/// <summary>
	/// With IsDummyRankMove set, every read builds a new response with fixed values (FIRST, rank 7
	/// to 6); otherwise the master data response is returned.
	/// </summary>
	public static APIResponseBattleTowerNoticeRankMove BattleTowerNoticeRankMove {
		get {
			if (IsDummyRankMove) {
				APIResponseBattleTowerNoticeRankMove res = new APIResponseBattleTowerNoticeRankMove ();
				res.callStatus = APIResponseBattleTowerNoticeRankMove.CALLSTATUS.FIRST;
				res.beforeRank = 7;
				res.afterRank = 6;
				return res;
			} else {
				return masterDataManager.Instance.BattleTowerNoticeRankMove;
			}
		}
	}

	public static int GetLeagueVersionForBit()
	{
		// Finds the entry with CategoryId 1001. A version of 3 yields 1 << 3 = 8; a missing entry
		// or a version of 0 or below yields 0.
		MaintenanceVersionData data = masterDataManager.Instance.MasterMaintenanceVersionList.Find((MaintenanceVersionData x) => x.CategoryId == 1001);
		if (data != null) {
			if (data.CategoryVersion > 0) {
				// C# uses only the low five bits of an int shift count, so a version of 32 would
				// yield 1.
				return 1 << data.CategoryVersion;
			} else {
				return 0;
			}
		}
		return 0;
	}

	public static string RankUpString(int rank)
	{
		// rank must exist in MasterBattleRankList, because curData is read directly.
		BattleTowerRankData curData = masterDataManager.Instance.MasterBattleRankList.Find((BattleTowerRankData x) => x.Rank == rank);
		int nextRank = curData.NextRank;
		// A NextRank of 0 or below means there is no next league, so the plain promotion label is
		// used.
		if (nextRank <= 0) {
			return "昇格";
		}
		APIBattleTowerAnalysisCntx analysisData = masterDataManager.Instance.BattleTowerAnalysis.analysisList.Find((APIBattleTowerAnalysisCntx x) => x.rank == rank);
		BattleTowerRankData rankData = masterDataManager.Instance.MasterBattleRankList.Find((BattleTowerRankData x) => x.Rank == nextRank);
		if (analysisData != null && rankData != null) {
			if (rankData.FixedNumber == 0) {
				return "昇格";
			} else {
				// For example, 120 users against a FixedNumber of 100 gives the promotion-battle
				// label. A FixedNumber of 0, or missing analysis or rank data, gives the plain
				// label.
				return (analysisData.userCount >= rankData.FixedNumber) ? "昇格戦" : "昇格";
			}
		} else {
			return "昇格";
		}
	}

	/// <summary>
	/// お祭り（ボーナス）情報をセット
	/// </summary>
	/// <param name="go">Goはアクティブ非アクティブにするためのGO</param>
	public static void SetCampaignReward(GameObject go, UILabel label, string prefixText = "本日報酬")
	{
		// A null go makes the whole call do nothing, including the label update.
		if (go) {
			// 初心者リーグならボーナス表示を出さない
			uBattleTowerUserStatus status = masterDataManager.Instance.BattleTowerUserStatus;
			if ((bool)status) {
				uBattleTowerUserStatusData statusData = status.battleTowerStatus;
				if ((bool)statusData) {
					BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(statusData.rank);
					// Beginner leagues hide the object and return before the campaign label is
					// touched.
					if (rankData.IsBeginnerLeague) {
						go.SetActive(false);
						return ;
					}
				}
			}
			APIResponseCampaignColosseumReward reward = masterDataManager.Instance.CampaignColosseumReward;
			// When reward tests false, go keeps its current active state.
			if ((bool)reward) {
				go.SetActive(reward.isOpened);
				if (label) {
					// For example, the default prefix with per 2 gives "本日報酬 2倍".
					label.text = prefixText + " " + reward.per + "倍";
				}
			}
		}
	}
}
