using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one quest step. action and stepList carry the per-action data. hash is kept as it was
/// received.
/// </summary>
public class uQuestExecutionDataBase : APIResponseBase 
{
	/* サーバーからのレスポンス要素 */
	public List<uQuestActionData> action;
	public uWorldQuestReward rewardList;
	public int questId;
	/// <summary>
	/// The values are not contiguous, and QUEST_AVALON_WAR = 91 is listed before 51. Add members by
	/// explicit value, never by position.
	/// </summary>
	public enum eQuestActionType{
		EXIT				= 0,		//終了
		AP_EMPTY			= 11,		//AP使い切り；ポップアップは各自で処理
		LEVEL_UP			= 12,		//Lvアップ
		CARD_CHOICE			= 21,		//カード選択：カードIdは各自でセット
		QUEST_CLEAR			= 31,		//クエストクリア
		BOSS_BATTLE			= 32,		//ボスバトル
		BOSS_BATTLE_WIN		= 33,		//ボスバトル勝利
		BOSS_BATTLE_LOSE	= 34,		//ボスバトル敗北
		RAID_APPEAR			= 41,		//レイドボス出現
		RARERAID_APPEAR		= 42,		//レアレイドボス出現
		QUEST_HILO			= 43,		//ハイ&ローバトル
		QUEST_AVALON_WAR	= 91,		//アヴァロンウォー
		QUEST_WARP			= 51,		//次週ID選別
		ERRAND_SUBSPACE		= 61,		//サブスペースティ（フルムーンに割り当て） 
		DOOR_PT				= 62,		//扉通過 -> アルケミストロード用
		MINE_APPEAR			= 71,		//地雷出現
		TIME_OVER			= 72,		//タイムオーバー
		JOKER_APPEAR		= 81,		//ジョーカー出現
	};
	// 受け取り必須アクション 
	// エリアを進め、表示を反映する
	public eQuestActionType actionType;
	// アクションタイプが0以外の場合は要素数1、0は増える可能性あり
	public int stepCount;
	// hash値
	public string hash;
	// アクションを積んでいくための変数
	public List<uQuestActionStepListData>	stepList;


	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.UserWorldQuestExecutionData = this;

		// Logs only after the reply has been stored as UserWorldQuestExecutionData.
		DumpLog();
	}
}

/// <summary>
/// APIが返却します
/// </summary>
public class APIResponseRewardData : APIResponseBase {

	/// <summary>
	/// Typed as the asset category enum, unlike the int assetCategoryId fields elsewhere.
	/// </summary>
	public masterDataManager.eAssetCategory assetCategoryId;
	public int assetValue;
	public int assetNum;
}

/// <summary>
/// APIが返却します
/// </summary>
public class APIResponseQuestDivide : APIResponseBase {
	public List<APIResponseRewardData> asset;
	/// <summary>
	/// Set when the split assets went over a limit.
	/// </summary>
	public bool flgLimitOver;
}
