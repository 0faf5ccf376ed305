/*
 * Builds the request objects for quest and raid server calls from one quest execution record.
 * SetRequestSaveBase fills a save request with the quest id, the action code as an int, the hash
 * and the steps up to the given turn, which it gets from GetStepList. CreateRequestRaid finds the
 * user raid boss id that matches the record's first action. It then returns two requests that
 * share that id: boss info first, then the raid marquee.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BattleManager.Api
/// </summary>
public class BattleManagerApi
{

	/// <summary>
	/// These values are sent as plain ints by SetRequestSaveBase and are not contiguous, so
	/// renumbering a member changes what the server receives.
	/// </summary>
	public enum ACTION_TYPE : int
	{
		EXIT = 0,          // あてどのない移動
		AP_EMPTY = 11,     // ＡＰの表示
		LEVEL_UP = 12,     // レベルアップ
		CARD_CHOICE = 21,  // クエスト開始＝カードの選択
		QUEST_CLEAR = 31,  // クエストの勝利
		BOSS_BATTLE = 32,  // ボスの演出
		BOSS_WIN = 33,     // ボスバトル勝利
		BOSS_LOSE = 34,    // ボスバトル敗北
		RAID_APPEAR = 41,  // レイドボス発見
		RARERAID_APPEAR = 42,  // レアレイド発見
		METALRUSH_HILO = 43,  // メタルラッシュ HighLow発見
		AVALON_WAR = 91, // アヴァロン戦闘発生
		QUEST_WARP = 51,   // クエスト　連携
		ALLOY_APPEAR = 52, // 応援力ボーナス、東京心魂発動
		ERRAND_SUBSPACE = 61, // 超空間
		TIME_OVER = 72, // タイムオーバー
		JOKER_APPEAR = 81, // 開催イベントに該当するジョーカー発見
	};

	// クエストAPIを構築する各先での想定
	public static void SetRequestSaveBase(APIRequestQuestSaveBase requestBase,uQuestExecutionDataBase data,ACTION_TYPE actionType,int turn)
	{
		requestBase.questId = data.questId;
		requestBase.actionType = (int)actionType;
		// GetStepList keeps the steps at indexes 0 through turn, so the count is turn+1. For
		// example, turn 2 sends 3 steps, or fewer if the record holds fewer.
		requestBase.stepCount = turn+1;
		requestBase.stepList = GetStepList(data,turn);
		
		requestBase.hash = data.hash;
	}

	// ターン数で切っておくリスト
	public static List<uQuestActionStepListData>  GetStepList(uQuestExecutionDataBase data,int turn)
	{
		int i = 0;
		List<uQuestActionStepListData> Items = new List<uQuestActionStepListData>();
		foreach ( uQuestActionStepListData step in data.stepList )
		{
			// A negative turn stops this loop at once (0 > -1), so the list comes back empty.
			if(i>turn)
				break;

			Items.Add(step);

			i++;
		}
		return Items;
	}

	// レイド
	public static List<APIRequestBase> CreateRequestRaid(uQuestExecutionDataBase data)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		int userRaidbossId = 0;
		List<uUserRaidListData> Items = null;
		// Any action type other than the two raid types leaves Items null, so both requests go out
		// with userRaidbossId 0.
		switch((ACTION_TYPE)data.actionType)
		{
		case ACTION_TYPE.RAID_APPEAR: // レイドボス
			Items = masterDataManager.Instance.UserRaidbossList.raidbossList.areaRaidList.ownerRaidboss;
			break;
		case ACTION_TYPE.RARERAID_APPEAR: // レアレイド
			Items = masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.ownerRaidboss;
			break;
		}
		if(Items != null)
		{
			// ビックリマークに対応するUserRaidIdを見つける
			foreach(uUserRaidListData itemData in Items)
			{
				// data.action must have at least one element whenever Items has entries. There is
				// no break, so if several entries match, the last one wins. If none match, the id
				// stays 0.
				if(itemData.raidbossId == data.action[0].raidBossId)
				{
					userRaidbossId = itemData.userRaidbossId;
				}
			}
		}
		// レイドボス情報取得
		APIRequestRaidbossInfo APIRequest = new APIRequestRaidbossInfo();
		APIRequest.userRaidbossId = userRaidbossId;
		list.Add(APIRequest);
		
		// レイドマーキー取得
		APIRequestUserMarqueeRaid Api = new APIRequestUserMarqueeRaid();
		Api.userRaidbossId = userRaidbossId;
		list.Add(Api);
		
		return list;
	}
}
