/*
 * Defines the per-action payload of a world quest run. uQuestActionData mixes generic reward
 * fields, such as table name, key, id, asset triple and divide result, with fields filled per
 * action kind, such as egg, Avalon War rank and counts, and boss, raid and warp ids.
 * uWorldQuestReward splits rewards into quest, area and world lists of uQuestRewardListData, and
 * each entry can convert itself into a uRewardListData. uAvalonWarResultCntx counts perfect,
 * success and fault outcomes for both point and itemNum.
 */
using System.Collections.Generic;
using UnityEngine;

// APIの受けが一個なのでファイル分割しない
/// <summary>
/// クエストの実行結果（アクション固有のパラメータ）
/// </summary>
public class uQuestActionData : APIResponseBase {

	/* サーバーからのレスポンス要素 */
	public int extendRewardId;					///< クエストアクションによって増減する報酬のexrewardId
	public string tableName;					///< クエストアクションによって増減する報酬のテーブル名
	public string primaryKey;					///< クエストアクションによって増減する報酬のプライマリーキー名
	public int primaryId;						///< クエストアクションによって増減する報酬のプライマリーId

	public string prizeMessage;                 ///< 報酬受け取り時表示メッセージ
	public int assetCategoryId; 
	public int assetValue;                      ///< 変更した数
	public int assetNum;                        ///< 変更後の数
	public APIResponseQuestDivide divide;                     ///< アクションで発生した報酬

	public uEgg egg;                            ///< エグ情報

	public int won;
	/// <summary>
	/// ミニゲーム報酬のId
	/// カンマ区切りで複数入ってる可能性あり
	/// </summary>
	public List<int>	rewardIds;

	/// <summary>
	/// 対戦する敵のId 
	/// </summary>
	public List<int> enemyId;

	/// <summary>
	/// ◆ランスの防衛ランキン
	/// </summary>
	public int rank;

	/// <summary>
	/// ◆ランスの防衛結果
	/// </summary>
	public uAvalonWarResultCntx point;

	/// <summary>
	/// ◆ランスの防衛結果
	/// </summary>
	public uAvalonWarResultCntx itemNum;


	public int bossId;							// ボスのID
	public int needAttackCount;					// ボスへの必要攻撃回数
	public int attackBonus;						// ボスから受けるダメージ
	public int displayData1;					//	◆エグの場合：eggType（１：コモン、２：レア、３：プラチナ、４：ルビィ、５：ダイヤ、６：最強の卵）
	public string displayData2;
	public string displayData3;
	public int displayData4;
	public string displayData5;
	public int worldBossId;						//   ◆スフィンクスの場合：固定値(0)
	public int worldQuestId;					// ◆スフィンクスの場合：クリア時に獲得できる報酬のID
	public int raidBossId;						//   ◆レイドボス出現の場合：レイドボスのID
	public int raidLevel;						// ◆レイドボス出現の場合：レイドボスのレベル
	public int warpWorldQuestId1;				// ◆ワープの場合：　次のワールドIDの候補
	public int warpWorldQuestId2;				// ◆ワープの場合：　次のワールドIDの候補
	public int warpWorldQuestId3;				// ◆ワープの場合：　次のワールドIDの候補
	public int decisionQuestId;					// ◆ワープの場合：　遷移先のワールドID
	public int version;
	public string createTime;                   ///< 作成時刻
	public int createUserId;                    ///< 作成者ユーザID
	public string updateTime;                   ///< 更新時刻
	public int updateUserId;                    ///< 最終更新者ユーザID
	public int deleteFlg;                       ///< 削除フラグ(1:削除)

	/// <summary>
	/// Builds a fresh list on every read by adding 1000 to each enemyId, so [3, 7] becomes [1003,
	/// 1007]. An empty enemyId yields an empty list, a null one makes the getter throw
	/// NullReferenceException, and edits to the returned list never reach enemyId.
	/// </summary>
	public List<int> EnemyIdListForAvalonWar{
		get{
			List<int> dammyResult = new List<int>();
			foreach(int data in enemyId){
				dammyResult.Add( data + 1000 );
			}
			
			return dammyResult;
		}
	}

	public bool isWinBonus;						///< 勝利ボーナス(ゴールドカード)
}


public class uAvalonWarResultCntx : APIResponseBase {
	public int perfect;
	public int success;
	public int fault;
}

/// <summary>
/// エグー
/// </summary>
public class uEgg : APIResponseBase {

	public int eggId;                          ///< エグID
}

public class uWorldQuestReward : APIResponseBase {
	public List<uQuestRewardListData> questRewardList;
	public List<uQuestRewardListData> areaRewardList;
	public List<uQuestRewardListData> worldRewardList;
}

public class uQuestRewardListData : APIResponseBase {
	public string prizeMessage;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public int extendRewardId;
	public string primaryKey;
	public int primaryId;

	//報酬のUI表示用のデータを作る
	public uRewardListData ConvertCommonRewardData()
	{
		// Only category, count and value are copied over; prizeMessage, extendRewardId, primaryKey
		// and primaryId do not appear in the result.
		uRewardListData ret = APIResponseBase.CreateInstance<uRewardListData>();
		
		// The int is cast straight to eAssetCategory with no range check, so an id that matches no
		// named member still passes through as that number.
		ret.AssetCategoryId = (masterDataManager.eAssetCategory)assetCategoryId;
		ret.AssetNum = assetNum;
		ret.AssetValue = assetValue;
		
		return ret;
	}
}
