/*
 * Static helpers that run the full-moon event screens from data held in
 * masterDataManager.Instance: the event quest list, its world status and loop number, the reward
 * status and the watched-movie list. Init must run before most other members. It sets the shared
 * static selection (current area, quest, floor count, isOpen), which GotoQuest, __GoQuest,
 * GetQuestClearReward, GetQuestName and ReqScreenQuestTop read. When the world status shows a loop
 * number above zero, the event counts as the extra stage. In that case Init picks the second area,
 * and ResetRewardStatus rebuilds the four-slot reward counts that SetReward later draws. The
 * remaining members open help web views and dialogs, and play movies, some only after saving the
 * watched state on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIFullMoon
{
	/// <summary>
	/// Returns null in the extra stage. Otherwise it looks up the world-stage clear reward for the
	/// current quest shifted by the offset; with currentQuestId 1005 and offset 1 it asks for quest
	/// 1006. If Init found no quest, currentQuestId is -1 and the lookup uses -1 plus the offset.
	/// </summary>
	public static ExtendRewardData GetQuestClearReward(int offsetFromCurrentQuest = 0)
	{
		if (UIFullMoon.IsExtraStage())
		{
			return null;
		}
		int questId = UIFullMoon.currentQuestId + offsetFromCurrentQuest;
		LogHelper.LogWarning("FullMoon GetNextReward : " + questId);
		return UISupporter.GetWorldStageClearReward(questId);
	}

	/// <summary>
	/// Parses the string from GetStartDateStr. A null or empty string gives default(DateTime), so
	/// callers see DateTime.MinValue as "no date". DateTime.Parse uses the current culture and
	/// throws FormatException on text it cannot read.
	/// </summary>
	public static DateTime GetStartDate()
	{
		string dateStr = UIFullMoon.GetStartDateStr();
		if (RsUtil.IsNullOrEmpty(dateStr))
		{
			return default(DateTime);
		}
		return DateTime.Parse(dateStr);
	}

	/// <summary>
	/// Same handling as GetStartDate, applied to the string from GetEndDateStr.
	/// </summary>
	public static DateTime GetEndDate()
	{
		string dateStr = UIFullMoon.GetEndDateStr();
		if (RsUtil.IsNullOrEmpty(dateStr))
		{
			return default(DateTime);
		}
		return DateTime.Parse(dateStr);
	}

	/// <summary>
	/// Prefers execStartTime of the first world in the event quest list. If the list is missing or
	/// empty, or that field is blank, it falls back to the FULLMOON entry of the event start/end
	/// table. It returns string.Empty when neither source has a value or the table has no entry.
	/// </summary>
	public static string GetStartDateStr()
	{
		if (masterDataManager.Instance.FullMoonQuestList != null && masterDataManager.Instance.FullMoonQuestList.worldList != null && masterDataManager.Instance.FullMoonQuestList.worldList.Count > 0 && !RsUtil.IsNullOrEmpty(masterDataManager.Instance.FullMoonQuestList.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.FullMoonQuestList.worldList[0].execStartTime;
		}
		ExtendStartEndTimeData eventStartEndTimeData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.FULLMOON);
		if (eventStartEndTimeData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(eventStartEndTimeData.ExecStartTime) ? string.Empty : eventStartEndTimeData.ExecStartTime;
	}

	/// <summary>
	/// Mirror of GetStartDateStr using execEndTime and ExecEndTime, with the same order: first
	/// world, then event table, then string.Empty.
	/// </summary>
	public static string GetEndDateStr()
	{
		if (masterDataManager.Instance.FullMoonQuestList != null && masterDataManager.Instance.FullMoonQuestList.worldList != null && masterDataManager.Instance.FullMoonQuestList.worldList.Count > 0 && !RsUtil.IsNullOrEmpty(masterDataManager.Instance.FullMoonQuestList.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.FullMoonQuestList.worldList[0].execEndTime;
		}
		ExtendStartEndTimeData eventStartEndTimeData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.FULLMOON);
		if (eventStartEndTimeData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(eventStartEndTimeData.ExecEndTime) ? string.Empty : eventStartEndTimeData.ExecEndTime;
	}

	/// <summary>
	/// Sums num over every non-null entry of the stored reward status, and returns 0 when no status
	/// or list is stored. After ResetRewardStatus this is the total of the four slot counts; counts
	/// of 2, 1, 0 and 3 give 6.
	/// </summary>
	public static int GetTotalLimitDropItem(int loopCount)
	{
		uFullMoonRewardStatus fullMoonRewardStatus = masterDataManager.Instance.FullMoonRewardStatus;
		List<uFullMoonRewardItemData> rewards = (fullMoonRewardStatus == null) ? null : fullMoonRewardStatus.rewardStatus;
		if (rewards == null)
		{
			return 0;
		}
		int total = 0;
		foreach (uFullMoonRewardItemData reward in rewards)
		{
			if (reward != null)
			{
				total += reward.num;
			}
		}
		return total;
	}

	/// <summary>
	/// Shows the slot object only when max is positive, unless dontHide forces it visible. It
	/// writes num/max with num wrapped in an NGUI colour tag; num 2 and max 5 give the text
	/// [ffd800]2[-]/5.
	/// </summary>
	private static void SetLabelFullMoon(GameObject obj, UILabel label, int num, int max, bool dontHide = false)
	{
		LogHelper.Log("dev_log _____ SetLabelFullMoon : " + num + "/" + max);
		obj.SetActive(dontHide || max > 0);
		if (label != null)
		{
			label.text = "[ffd800]" + num.ToString() + "[-]/" + max.ToString();
		}
	}

	/// <summary>
	/// Writes only the coloured count, with no maximum, and does nothing when label is null.
	/// </summary>
	private static void SetLabelFullMoonSingle(UILabel label, int num)
	{
		if (label != null)
		{
			label.text = "[ffd800]" + num.ToString() + "[-]";
		}
	}

	/// <summary>
	/// Fills the R, RR, S and SS slots of the given panel and returns whether every slot has
	/// reached its maximum.
	/// </summary>
	public static bool SetReward(UIPartsFullMoonRewardStatus items)
	{
		// Each icon is requested only while its texture is still empty, so repeated calls don't
		// load it again. The texture is assigned in the callback, which can run after this method
		// has returned.
		if (items.textureItemR.mainTexture == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(13, delegate(Texture2D x)
			{
				items.textureItemR.mainTexture = x;
			});
		}
		if (items.textureItemRR.mainTexture == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(14, delegate(Texture2D x)
			{
				items.textureItemRR.mainTexture = x;
			});
		}
		if (items.textureItemS.mainTexture == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(15, delegate(Texture2D x)
			{
				items.textureItemS.mainTexture = x;
			});
		}
		if (items.textureItemSS.mainTexture == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(16, delegate(Texture2D x)
			{
				items.textureItemSS.mainTexture = x;
			});
		}
		// The stored status is rebuilt first (in the extra stage with a first reward id) so the
		// counts read below match the current loop number.
		UIFullMoon.ResetRewardStatus();
		uFullMoonRewardStatus fullMoonRewardStatus = masterDataManager.Instance.FullMoonRewardStatus;
		bool result;
		// With no stored status, all four slots show 0/0 and stay visible through dontHide, and
		// the method reports false.
		if (fullMoonRewardStatus == null)
		{
			LogHelper.LogWarning("reward null!");
			UIFullMoon.SetLabelFullMoon(items.objR, items.labelItemR, 0, 0, true);
			UIFullMoon.SetLabelFullMoon(items.objRR, items.labelItemRR, 0, 0, true);
			UIFullMoon.SetLabelFullMoon(items.objS, items.labelItemS, 0, 0, true);
			UIFullMoon.SetLabelFullMoon(items.objSS, items.labelItemSS, 0, 0, true);
			// UITable.Reposition lays the children out again after slots have been shown or
			// hidden.
			items.table.Reposition();
			result = false;
		}
		else
		{
			LogHelper.Log("dev_log _____ reward.rewardStatus.Count : " + fullMoonRewardStatus.rewardStatus.Count);
			// Find returns the first entry per asset value. A missing entry counts as 0 of 0,
			// which hides that slot in SetLabelFullMoon and does not block the result below.
			uFullMoonRewardItemData rewardR = fullMoonRewardStatus.rewardStatus.Find((uFullMoonRewardItemData x) => x.assetValue == 13);
			uFullMoonRewardItemData rewardRR = fullMoonRewardStatus.rewardStatus.Find((uFullMoonRewardItemData x) => x.assetValue == 14);
			uFullMoonRewardItemData rewardS = fullMoonRewardStatus.rewardStatus.Find((uFullMoonRewardItemData x) => x.assetValue == 15);
			uFullMoonRewardItemData rewardSS = fullMoonRewardStatus.rewardStatus.Find((uFullMoonRewardItemData x) => x.assetValue == 16);
			int maxR = (rewardR == null) ? 0 : rewardR.numMax;
			int maxRR = (rewardRR == null) ? 0 : rewardRR.numMax;
			int maxS = (rewardS == null) ? 0 : rewardS.numMax;
			int maxSS = (rewardSS == null) ? 0 : rewardSS.numMax;
			int countR = (rewardR == null) ? 0 : rewardR.num;
			int countRR = (rewardRR == null) ? 0 : rewardRR.num;
			int countS = (rewardS == null) ? 0 : rewardS.num;
			int countSS = (rewardSS == null) ? 0 : rewardSS.num;
			UIFullMoon.SetLabelFullMoon(items.objR, items.labelItemR, countR, maxR, false);
			UIFullMoon.SetLabelFullMoon(items.objRR, items.labelItemRR, countRR, maxRR, false);
			UIFullMoon.SetLabelFullMoon(items.objS, items.labelItemS, countS, maxS, false);
			UIFullMoon.SetLabelFullMoon(items.objSS, items.labelItemSS, countSS, maxSS, false);
			items.table.Reposition();
			// True only when each count reaches its max. A slot with max 0 always passes. Counts
			// 3/3, 1/2, 0/0, 0/0 give false because of RR, while four slots at 0/0 give true.
			result = (countR >= maxR && countRR >= maxRR && countS >= maxS && countSS >= maxSS);
		}
		return result;
	}

	/// <summary>
	/// Shows an OK-only message dialog with an empty title and the given text.
	/// </summary>
	public static void debugDialog(string str)
	{
		UIDialogMsg.ShowDialog(string.Empty, str, UIDialog.CommandType.OK, null);
	}

	/// <summary>
	/// Opens the help web view at a relative path. The OnClick_*Help methods differ only in the
	/// page and id query parameters they pass.
	/// </summary>
	public static UIDialog OnClick_Help()
	{
		return UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=1&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// Requests the clear reward list dialog by its prefab path and returns the dialog instance.
	/// </summary>
	public static UIDialog OnClick_ClearRewardList()
	{
		return RsGUIManager.ReqDialog<UIDialogFullMoonRewardList>("FullMoon/UIDialogFullMoonRewardList", true, null, null);
	}

	public static UIDialog OnClick_FullMoonPartyHelp()
	{
		return UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=FullMoonPartyInfo&worldCategory=fmoon&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	public static UIDialog OnClick_ExtraStageHelp()
	{
		return UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=FullMoonPartyExtra&worldCategory=fmoon&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// Opens the total-get dialog of the event; OnClick_AlloyMineTotalGet below does the same with
	/// the alloy mine variant.
	/// </summary>
	public static UIDialog OnClick_FullMoonTotalGet()
	{
		return RsGUIManager.ReqDialog<UIDialogFullMoonTotalGet>("FullMoon/UIDialogFullMoonTotalGet", true, null, null);
	}

	public static UIDialog OnClick_AlloyMineHelp()
	{
		return UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=FullMoonPartyExtra&worldCategory=fmoon&isWebViewLaunch=1&id=alloyMineDetail", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	public static UIDialog OnClick_AlloyMineTotalGet()
	{
		return RsGUIManager.ReqDialog<UIDialogFullMoonAlloyMineTotalGet>("FullMoon/UIDialogFullMoonAlloyMineTotalGet", true, null, null);
	}

	/// <summary>
	/// This opens a help web page at the Proceed3 section, not a reward dialog.
	/// </summary>
	public static UIDialog OnClick_NormalClearReward()
	{
		return UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=FullMoonPartyInfo&worldCategory=fmoon&isWebViewLaunch=1&id=Proceed3", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// Plays a single movie id (40001 by default) and then moves to the event top screen.
	/// OnClick_EDMovie differs only in its default id.
	/// </summary>
	public static void OnClick_OPMovie(int _movieId = 40001)
	{
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
		{
			_movieId
		}, "FullMoon/UIScreenFullMoonTop", null);
	}

	public static void OnClick_EDMovie(int _movieId = 40002)
	{
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
		{
			_movieId
		}, "FullMoon/UIScreenFullMoonTop", null);
	}

	/// <summary>
	/// Plays movie 40002 like OnClick_EDMovie, but returns to the quest screen instead of the top
	/// screen.
	/// </summary>
	public static void OnClick_EDMovieToQuest()
	{
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
		{
			40002
		}, "FullMoon/UIScreenFullMoonQuest", null);
	}

	/// <summary>
	/// Starts the current quest when the player's AP covers its needAp. Otherwise it opens the AP
	/// recovery dialog, whose completion callback calls GotoQuest again, so AP is checked anew
	/// after recovery. This needs currentQuestData from Init.
	/// </summary>
	public static void GotoQuest()
	{
		int needAp = UIFullMoon.currentQuestData.needAp;
		if (masterDataManager.Instance.UserStatus.playerInfo.Ap >= needAp)
		{
			UIFullMoon.__GoQuest();
		}
		else
		{
			UIDialogStatusRecovery dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
			dialog.BootQuestTop(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, true, null, delegate
			{
				UIFullMoon.GotoQuest();
			}, null, true);
		}
	}

	/// <summary>
	/// Copies the current selection into masterDataManager.questWork and only then calls
	/// BattleManager.StartQuest, so every assignment here must stay ahead of that call. stageId is
	/// fixed at 0, and FullMoonBeforeFloorNum receives the floor count computed by Init.
	/// </summary>
	private static void __GoQuest()
	{
		int worldQuestId = UIFullMoon.currentQuestId;
		int stageId = 0;
		int worldAreaId = UIFullMoon.currentAreaId;
		int worldId = UIFullMoon.currentAreaData.worldId;
		UIQuest.InitQuestWork(worldAreaId, stageId, worldQuestId, UIFullMoon.GetProgress());
		masterDataManager.questWork.SelectAreaData = UIFullMoon.currentAreaData;
		masterDataManager.questWork.SelectWorldId = worldId;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;
		masterDataManager.questWork.FullMoonBeforeFloorNum = UIFullMoon.FloorCount;
		masterDataManager.questWork.SelectQuestId = UIFullMoon.currentQuestData.worldQuestId;
		masterDataManager.questWork.SelectQuestName = UIFullMoon.currentQuestData.name;
		// The quest's displayData6, 7 and 8 feed the base, 3D and 2D background selections
		// respectively.
		masterDataManager.questWork.SelectQuestBaseBG = UIFullMoon.currentQuestData.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = UIFullMoon.currentQuestData.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = UIFullMoon.currentQuestData.displayData8;
		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.FULLMOON, false);
		LogHelper.Log(string.Format("FullMoon QuestStart :\n areaId : {0}  stageId : {1}   missionId : {2} ", worldAreaId, stageId, worldQuestId));
	}

	/// <summary>
	/// Progress of the current quest, or 0 while Init has not found one.
	/// </summary>
	public static int GetProgress()
	{
		return (UIFullMoon.currentQuestData == null) ? 0 : UIFullMoon.currentQuestData.progress;
	}

	/// <summary>
	/// Looks up a quest by id inside the area returned by GetAreaData. It returns null when the
	/// area or its quest list is missing, or when no quest matches.
	/// </summary>
	public static uQuestListData GetQuestData(int areaId, int questId)
	{
		uAreaListData areaData = UIFullMoon.GetAreaData(areaId);
		uQuestListData result;
		if (areaData == null || areaData.questList == null)
		{
			result = null;
		}
		else
		{
			result = areaData.questList.Find((uQuestListData x) => x.worldQuestId == questId);
		}
		return result;
	}

	/// <summary>
	/// Searches only the area list of the first world. It returns null when any level of the quest
	/// list is missing or no area has that id.
	/// </summary>
	public static uAreaListData GetAreaData(int areaId)
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		uAreaListData result;
		if (fullMoonQuestList == null || fullMoonQuestList.worldList == null || fullMoonQuestList.worldList.Count <= 0 || fullMoonQuestList.worldList[0].areaList == null)
		{
			result = null;
		}
		else
		{
			List<uAreaListData> areaList = fullMoonQuestList.worldList[0].areaList;
			result = areaList.Find((uAreaListData x) => x.worldAreaId == areaId);
		}
		return result;
	}

	/// <summary>
	/// Flattens each entry's quest, area and world reward lists into one list, in that order per
	/// entry, skipping null sublists and keeping duplicates. A null rewardList gives null; an empty
	/// one gives an empty list. Two entries, each with one quest reward and two world rewards, give
	/// six items ordered q1, w1, w2, q2, w3, w4.
	/// </summary>
	public static List<uQuestRewardListData> GetWarpRward(List<int> questId, List<uFullMoonQuestReward> rewardList, int warpNum)
	{
		List<uQuestRewardListData> result;
		if (rewardList == null)
		{
			result = null;
		}
		else
		{
			List<uQuestRewardListData> rewards = new List<uQuestRewardListData>();
			List<uWorldQuestReward> list2 = new List<uWorldQuestReward>();
			foreach (uFullMoonQuestReward questReward in rewardList)
			{
				if (questReward.questRewardList != null)
				{
					foreach (uQuestRewardListData reward in questReward.questRewardList)
					{
						rewards.Add(reward);
					}
				}
				if (questReward.areaRewardList != null)
				{
					foreach (uQuestRewardListData reward in questReward.areaRewardList)
					{
						rewards.Add(reward);
					}
				}
				if (questReward.worldRewardList != null)
				{
					foreach (uQuestRewardListData reward in questReward.worldRewardList)
					{
						rewards.Add(reward);
					}
				}
			}
			result = rewards;
		}
		return result;
	}

	/// <summary>
	/// True only when the watched-movie list holds an entry for movie 10120 with watchedFlg set.
	/// The next two methods do the same for 10121 and 10122. The movie list object and its
	/// movieList must be loaded, since Find is called on it directly.
	/// </summary>
	public static bool IsWatchedMovie()
	{
		uWorldMovieListData movie = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == 10120);
		return movie != null && movie.watchedFlg;
	}

	public static bool IsWatchedEnterExtraMovie()
	{
		uWorldMovieListData movie = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == 10121);
		return movie != null && movie.watchedFlg;
	}

	public static bool IsWatchedGetAllFullmoonMovie()
	{
		uWorldMovieListData movie = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == 10122);
		return movie != null && movie.watchedFlg;
	}

	/// <summary>
	/// Does nothing once isFullMoonEnd is set in the local save data, so the ending movie is
	/// handled only on the first call per save.
	/// </summary>
	public static void PlayEDMovie()
	{
		bool isFullMoonEnd = RsSingleton<SaveDataManager>.Instance.localSaveData.isFullMoonEnd;
		if (!isFullMoonEnd)
		{
			// If movie 10120 is already watched, the ending movie plays at once. Otherwise the
			// watched state is saved on the server first and the movie plays only in the success
			// callback.
			if (UIFullMoon.IsWatchedMovie())
			{
				RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
				{
					40002
				}, "FullMoon/UIScreenFullMoonTop", null);
			}
			else
			{
				APIRequestWorldMoviePlaySave request = new APIRequestWorldMoviePlaySave();
				request.worldMovieId = 10120;
				APIAgent.Instance.AccessHidden<APIResponseBase>(request, delegate(APIResponseBase res)
				{
					RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
					{
						40002
					}, "FullMoon/UIScreenFullMoonTop", null);
				}, delegate(APIError e)
				{
				});
			}
			// The flag is set and saved as soon as the branch above has issued its request, before
			// any server response arrives.
			RsSingleton<SaveDataManager>.Instance.localSaveData.isFullMoonEnd = true;
			RsSingleton<SaveDataManager>.Instance.Save();
		}
	}

	/// <summary>
	/// Runs only while movie 10121 is unwatched. It shows a loading overlay that ignores normal
	/// hide calls, saves the watched state, and then refreshes the movie list. Only after both
	/// requests succeed, in that order, is the overlay force-hidden and movie 40101 played into the
	/// quest screen.
	/// </summary>
	public static void PlayEnterExtraMovie()
	{
		if (!UIFullMoon.IsWatchedEnterExtraMovie())
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
			UIDialogLoadingConnect.SetIgnoreHide(true);
			APIRequestWorldMoviePlaySave saveRequest = new APIRequestWorldMoviePlaySave();
			saveRequest.worldMovieId = 10121;
			APIAgent.Instance.AccessHiddenForever<APIResponseBase>(saveRequest, delegate(APIResponseBase res)
			{
				APIRequestWorldQuestMovieList movieListRequest = new APIRequestWorldQuestMovieList();
				APIAgent.Instance.AccessHiddenForever<uWorldQuestMovieList>(movieListRequest, delegate(uWorldQuestMovieList response)
				{
					UIDialogLoadingConnect.SetForceHide();
					RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
					{
						40101
					}, "FullMoon/UIScreenFullMoonQuest", null);
				}, delegate(APIError e)
				{
				});
			}, delegate(APIError e)
			{
			});
		}
	}

	/// <summary>
	/// Same chain as PlayEnterExtraMovie for movies 10122 and 40201, but it sends both requests
	/// with AccessHidden instead of AccessHiddenForever.
	/// </summary>
	public static void PlayGetAllFullmoonMovie()
	{
		if (!UIFullMoon.IsWatchedGetAllFullmoonMovie())
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
			UIDialogLoadingConnect.SetIgnoreHide(true);
			APIRequestWorldMoviePlaySave saveRequest = new APIRequestWorldMoviePlaySave();
			saveRequest.worldMovieId = 10122;
			APIAgent.Instance.AccessHidden<APIResponseBase>(saveRequest, delegate(APIResponseBase res)
			{
				APIRequestWorldQuestMovieList movieListRequest = new APIRequestWorldQuestMovieList();
				APIAgent.Instance.AccessHidden<uWorldQuestMovieList>(movieListRequest, delegate(uWorldQuestMovieList response)
				{
					UIDialogLoadingConnect.SetForceHide();
					RsSingleton<UISupporter>.Instance.PlayOp(new List<int>
					{
						40201
					}, "FullMoon/UIScreenFullMoonQuest", null);
				}, delegate(APIError e)
				{
				});
			}, delegate(APIError e)
			{
			});
		}
	}

	/// <summary>
	/// Reward list for the first extra reward id. ResetRewardStatus replaces it and is also where
	/// it is read.
	/// </summary>
	private static List<ExtendRewardData> extraRewardList = new List<ExtendRewardData>();

	/// <summary>
	/// The selection properties below have private setters and are written only by Init; quest
	/// start, reward and name helpers read them.
	/// </summary>
	public static uAreaListData currentAreaData { get; private set; }

	public static uQuestListData currentQuestData { get; private set; }

	public static List<uQuestListData> currentQuestList { get; private set; }

	public static int currentAreaId { get; private set; }

	public static int currentQuestId { get; private set; }

	/// <summary>
	/// True once Init has found a first world in the event quest list.
	/// </summary>
	public static bool isOpen { get; private set; }

	/// <summary>
	/// These three ids are read from master data on every access, and Init writes them to its log.
	/// </summary>
	public static int NormalLastQuestId
	{
		get
		{
			return masterDataManager.Instance.FullMoonLastQuestData.normalQuestId;
		}
	}

	public static int ExtraFirstQuestId
	{
		get
		{
			return masterDataManager.Instance.FullMoonLoopFirstQuestData.firstQuestId;
		}
	}

	public static int ExtraEndQuestId
	{
		get
		{
			return masterDataManager.Instance.FullMoonLastQuestData.extraQuestId;
		}
	}

	/// <summary>
	/// Clears the selection to -1, null, false and 0. Then, if the event has a first world, it
	/// marks the event open and picks the area, quest and floor to show.
	/// </summary>
	public static void Init()
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		UIFullMoon.currentAreaId = -1;
		UIFullMoon.currentQuestId = -1;
		UIFullMoon.currentAreaData = null;
		UIFullMoon.currentQuestData = null;
		UIFullMoon.currentQuestList = null;
		UIFullMoon.isOpen = false;
		UIFullMoon.FloorCount = 0;
		if (fullMoonQuestList != null && fullMoonQuestList.worldList != null && fullMoonQuestList.worldList.Count > 0 && fullMoonQuestList.worldList[0] != null)
		{
			UIFullMoon.isOpen = true;
			bool isExtraStage = UIFullMoon.IsExtraStage();
			// The extra stage uses the second area (ExtraArea) and the normal stage uses the first
			// (NormalArea).
			UIFullMoon.currentAreaData = ((!isExtraStage) ? UIFullMoon.NormalArea : UIFullMoon.ExtraArea);
			if (isExtraStage)
			{
				UIFullMoon.currentAreaId = UIFullMoon.currentAreaData.worldAreaId;
				// In the extra stage the chosen quest is the one whose id modulo 1000 is 101, so
				// 50101 matches. FloorCount stays 0 in this branch.
				UIFullMoon.currentQuestData = UIFullMoon.currentAreaData.questList.Find((uQuestListData x) => x.worldQuestId % 1000 == 101);
			}
			else
			{
				int questId = -1;
				// A status quest id of 0 is treated as "not started", and the first quest of the
				// normal area is chosen.
				if (fullMoonQuestList.worldStatus.worldQuestId == 0)
				{
					uQuestListData firstQuest = UIFullMoon.currentAreaData.questList.FirstOrDefault<uQuestListData>();
					if (firstQuest != null)
					{
						questId = firstQuest.worldQuestId;
					}
				}
				else
				{
					// Otherwise the status quest is kept unless its step entry has a non-zero
					// is_clear, in which case the next id is used. Status 1007 cleared gives 1008,
					// and if 1008 is absent from the quest list, currentQuestData stays null.
					questId = fullMoonQuestList.worldStatus.worldQuestId;
					StepJsonData stepJsonData = fullMoonQuestList.worldStatus.StepJson.jsonDataList.Find((StepJsonData x) => x.quest_id == questId);
					if (stepJsonData != null && stepJsonData.is_clear != 0)
					{
						questId++;
					}
				}
				if (questId != -1)
				{
					// FloorCount is the quest id modulo 1000, so 1008 gives floor 8.
					UIFullMoon.FloorCount = questId % 1000;
					UIFullMoon.currentQuestData = UIFullMoon.currentAreaData.questList.Find((uQuestListData x) => x.worldQuestId == questId);
				}
			}
			// The ids come from the found quest. If none was found, the quest id stays -1, and so
			// does the area id unless the extra branch already set it.
			if (UIFullMoon.currentQuestData != null)
			{
				UIFullMoon.currentAreaId = UIFullMoon.currentQuestData.worldAreaId;
				UIFullMoon.currentQuestId = UIFullMoon.currentQuestData.worldQuestId;
			}
			LogHelper.LogWarning(string.Format("FullMoon const : normal_end {0}   extra_first {1}, extra_end {2}", UIFullMoon.NormalLastQuestId, UIFullMoon.ExtraFirstQuestId, UIFullMoon.ExtraEndQuestId));
			LogHelper.LogWarning(string.Format("FullMoon currentAreaId :{0}, currentQuestId :{1}, FloorCnt : {2}", UIFullMoon.currentAreaId, UIFullMoon.currentQuestId, UIFullMoon.FloorCount));
			LogHelper.Log("dev_log _____ loopNum : " + masterDataManager.Instance.FullMoonQuestList.worldStatus.loopNum);
			// Rebuilds the reward status now so screens opened after Init see the counts for the
			// current loop.
			UIFullMoon.ResetRewardStatus();
		}
	}

	/// <summary>
	/// Acts only in the extra stage with a non-zero first reward id; in every other case the stored
	/// status is left as it was. It fetches the extra reward list and replaces the stored status
	/// with four fresh entries for asset values 13 to 16. Each list item adds 1 to its slot's
	/// numMax, and also to num when its PrimaryId is below the loop number; other asset values are
	/// ignored. With loopNum 3 and R items of PrimaryId 1, 2, 3 and 4, R becomes 2 of 4.
	/// </summary>
	private static void ResetRewardStatus()
	{
		if (UIFullMoon.IsExtraStage())
		{
			int loopNum = masterDataManager.Instance.FullMoonQuestList.worldStatus.loopNum;
			if (masterDataManager.Instance.FullMoonFirstExtraRewardData != null)
			{
				int firstRewardId = masterDataManager.Instance.FullMoonFirstExtraRewardData.firstRewardId;
				if (firstRewardId != 0)
				{
					UIFullMoon.extraRewardList = UISupporter.GetFullMoonExtraRewardList(firstRewardId);
					uFullMoonRewardItemData rewardR = new uFullMoonRewardItemData();
					rewardR.assetValue = 13;
					rewardR.num = 0;
					rewardR.numMax = 0;
					uFullMoonRewardItemData rewardRR = new uFullMoonRewardItemData();
					rewardRR.assetValue = 14;
					rewardRR.num = 0;
					rewardRR.numMax = 0;
					uFullMoonRewardItemData rewardS = new uFullMoonRewardItemData();
					rewardS.assetValue = 15;
					rewardS.num = 0;
					rewardS.numMax = 0;
					uFullMoonRewardItemData rewardSS = new uFullMoonRewardItemData();
					rewardSS.assetValue = 16;
					rewardSS.num = 0;
					rewardSS.numMax = 0;
					for (int i = 0; i < UIFullMoon.extraRewardList.Count; i++)
					{
						if (UIFullMoon.extraRewardList[i].AssetValue == 13)
						{
							rewardR.numMax++;
							if (UIFullMoon.extraRewardList[i].PrimaryId < loopNum)
							{
								rewardR.num++;
							}
						}
						else
						{
							if (UIFullMoon.extraRewardList[i].AssetValue == 14)
							{
								rewardRR.numMax++;
								if (UIFullMoon.extraRewardList[i].PrimaryId < loopNum)
								{
									rewardRR.num++;
								}
							}
							else
							{
								if (UIFullMoon.extraRewardList[i].AssetValue == 15)
								{
									rewardS.numMax++;
									if (UIFullMoon.extraRewardList[i].PrimaryId < loopNum)
									{
										rewardS.num++;
									}
								}
								else
								{
									if (UIFullMoon.extraRewardList[i].AssetValue == 16)
									{
										rewardSS.numMax++;
										if (UIFullMoon.extraRewardList[i].PrimaryId < loopNum)
										{
											rewardSS.num++;
										}
									}
								}
							}
						}
					}
					LogHelper.Log("dev_log _____ rewardR.numMax : " + rewardR.numMax);
					LogHelper.Log("dev_log _____ rewardRR.numMax : " + rewardRR.numMax);
					LogHelper.Log("dev_log _____ rewardS.numMax : " + rewardS.numMax);
					LogHelper.Log("dev_log _____ rewardSS.numMax : " + rewardSS.numMax);
					// A new status object replaces whatever was stored before, and the entries are
					// always added in the order R, RR, S, SS.
					masterDataManager.Instance.FullMoonRewardStatus = new uFullMoonRewardStatus();
					masterDataManager.Instance.FullMoonRewardStatus.rewardStatus = new List<uFullMoonRewardItemData>();
					masterDataManager.Instance.FullMoonRewardStatus.rewardStatus.Add(rewardR);
					masterDataManager.Instance.FullMoonRewardStatus.rewardStatus.Add(rewardRR);
					masterDataManager.Instance.FullMoonRewardStatus.rewardStatus.Add(rewardS);
					masterDataManager.Instance.FullMoonRewardStatus.rewardStatus.Add(rewardSS);
				}
			}
		}
	}

	/// <summary>
	/// The extra stage is defined as a loop number above zero. The event quest list and its
	/// worldStatus must already be loaded, because they are read without checks.
	/// </summary>
	public static bool IsExtraStage()
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		return fullMoonQuestList.worldStatus.loopNum > 0;
	}

	/// <summary>
	/// True when the area selected in questWork is 50001 and the event is in the extra stage.
	/// </summary>
	public static bool IsExtraAppear()
	{
		bool result = true;
		bool inArea = masterDataManager.questWork.SelectAreaId == 50001;
		bool isExtraStage = UIFullMoon.IsExtraStage();
		return inArea && isExtraStage == result;
	}

	/// <summary>
	/// Reads the loop number like IsExtraStage, but returns 0 when the list or its world status is
	/// missing.
	/// </summary>
	public static int ExtraLoopCount()
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		int result;
		if (fullMoonQuestList == null || fullMoonQuestList.worldStatus == null)
		{
			result = 0;
		}
		else
		{
			LogHelper.Log("Loop Count : " + fullMoonQuestList.worldStatus.loopNum);
			result = fullMoonQuestList.worldStatus.loopNum;
		}
		return result;
	}

	/// <summary>
	/// Loop number of the mine quest list's world status, read without null checks.
	/// </summary>
	public static int AlloyFindCount()
	{
		uMineQuestList mineQuestList = masterDataManager.Instance.MineQuestList;
		return mineQuestList.worldStatus.loopNum;
	}

	/// <summary>
	/// First area of the first world, or null when any level of the list is missing or the world
	/// has no areas.
	/// </summary>
	public static uAreaListData NormalArea
	{
		get
		{
			uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
			uAreaListData result;
			if (fullMoonQuestList == null || fullMoonQuestList.worldList == null || fullMoonQuestList.worldList.Count <= 0 || fullMoonQuestList.worldList[0] == null)
			{
				result = null;
			}
			else
			{
				uWorldListData world = fullMoonQuestList.worldList[0];
				if (world.areaList == null || world.areaList.Count < 1)
				{
					result = null;
				}
				else
				{
					result = world.areaList[0];
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Second area of the first world, or null when the world has fewer than two areas.
	/// </summary>
	public static uAreaListData ExtraArea
	{
		get
		{
			uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
			uAreaListData result;
			if (fullMoonQuestList == null || fullMoonQuestList.worldList == null || fullMoonQuestList.worldList.Count <= 0 || fullMoonQuestList.worldList[0] == null)
			{
				result = null;
			}
			else
			{
				uWorldListData world = fullMoonQuestList.worldList[0];
				if (world.areaList == null || world.areaList.Count < 2)
				{
					result = null;
				}
				else
				{
					result = world.areaList[1];
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Set by Init to the quest id modulo 1000 in the normal stage; it is 0 otherwise.
	/// </summary>
	public static int FloorCount { get; private set; }

	/// <summary>
	/// One more than the quest count of the normal area, so 30 quests give 31. NormalArea must not
	/// be null here.
	/// </summary>
	public static int MaxFloor()
	{
		List<uQuestListData> questList = UIFullMoon.NormalArea.questList;
		return UIFullMoon.NormalArea.questList.Count + 1;
	}

	/// <summary>
	/// Builds the area name, a space and the quest name for a quest in the current area, using
	/// empty strings for missing parts. An unknown quest therefore gives the area name followed by
	/// a space. This needs currentAreaData from Init.
	/// </summary>
	public static string GetQuestName(int questId)
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		int worldId = UIFullMoon.currentAreaData.worldId;
		int worldAreaId = UIFullMoon.currentAreaId;
		uAreaListData areaData = masterDataManager.Instance.GetAreaData<uFullMoonQuestList>(fullMoonQuestList, worldId, worldAreaId);
		uQuestListData questData = masterDataManager.Instance.GetQuestData<uFullMoonQuestList>(fullMoonQuestList, worldId, worldAreaId, questId);
		int floorCount = UIFullMoon.FloorCount;
		string areaName = (areaData == null) ? string.Empty : areaData.name;
		string questName = (questData == null) ? string.Empty : questData.name;
		return areaName + " " + questName;
	}

	/// <summary>
	/// Takes the last object in the controller's list and returns its AnimationTransform delay plus
	/// time; a delay of 0.2 and time of 0.5 give 0.7. It returns 0 when the list is empty or that
	/// object has no AnimationTransform.
	/// </summary>
	public static float GetAnimationTime(AnimationTransformController controller)
	{
		float result;
		if (controller.objList.Length <= 0)
		{
			result = 0f;
		}
		else
		{
			AnimationTransform animationTransform = controller.objList[controller.objList.Length - 1].GetComponent<AnimationTransform>();
			if (animationTransform == null)
			{
				result = 0f;
			}
			else
			{
				result = animationTransform.data.dalay + animationTransform.data.time;
			}
		}
		return result;
	}

	/// <summary>
	/// Opens the top screen only when the event quest list has at least one world; otherwise it
	/// just logs that the event is closed.
	/// </summary>
	public static void ReqScreenTop()
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		if (fullMoonQuestList == null || fullMoonQuestList.worldList == null || !(fullMoonQuestList.worldList.Count > 0))
		{
			LogHelper.Log("FullMoon Event is close.");
		}
		else
		{
			RsGUIManager.ReqScreen<UIScreenFullMoonTop>("Fullmoon/UIScreenFullMoonTop", true, false, false, null);
		}
	}

	/// <summary>
	/// Uses the same event check as ReqScreenTop, then opens the quest screen. The callback passed
	/// in captures the previous questWork selection and the current quest ids.
	/// </summary>
	public static void ReqScreenQuestTop()
	{
		uFullMoonQuestList fullMoonQuestList = masterDataManager.Instance.FullMoonQuestList;
		if (fullMoonQuestList == null || fullMoonQuestList.worldList == null || !(fullMoonQuestList.worldList.Count > 0))
		{
			LogHelper.Log("FullMoon Event is close.");
		}
		else
		{
			int prevAreaId = masterDataManager.questWork.SelectAreaId;
			int prevQuestId = masterDataManager.questWork.SelectQuestId;
			int nextAreaId = UIFullMoon.currentAreaId;
			int nextQuestId = UIFullMoon.currentQuestId;
			Action<UIScreenFullMoonQuest> action = delegate(UIScreenFullMoonQuest screen)
			{
				if (prevQuestId != nextQuestId)
				{
				}
			};
			RsGUIManager.ReqScreen<UIScreenFullMoonQuest>("FullMoon/UIScreenFullMoonQuest", true, false, false, action);
		}
	}

	/// <summary>
	/// Serializable so Unity can show and assign these references in the inspector. It groups the
	/// root object and the labels of an alloy mine summary.
	/// </summary>
	[Serializable]
	public struct AlloyMineList
	{
		public GameObject root;

		public UILabel getItemN;

		public UILabel getItemR;

		public UILabel getItemRR;

		public UILabel getItemS;

		public UILabel findCount;

		public UILabel help;
	}
}
