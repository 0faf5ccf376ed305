/*
 * Describes the quest map as a tree. uQuestAreaList holds areas, each uQuestAreaListData holds
 * stages, and each uQuestStageListData holds missions. Every level carries an id, a priority and
 * its own status enum. PostProc assigns the root to masterDataManager.Instance.QuestAreaList.
 */
using System.Collections.Generic;
using UnityEngine;

public class uQuestAreaList : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public bool worldOpeningFlg;										
	public uRaidbossProgressData raidbossProgressData;				// クエストUIで使用する壁紙などの必要な情報（Gacha.Rateなどに詰め替えて使用）
	public List<uQuestAreaListData> areaList;						// エリア情報

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestAreaList = this;
	}	
}

public class uQuestAreaListData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public enum eAreaStatus { None, Lock, UnlockNew, Unlock, Clear, ClearFix = 999 };

	public int areaId;
	public int priority;
	public eAreaStatus areaStatus;
	public bool areaOpeningFlg;
	public int areaUserCnt;
	public List<uQuestStageListData> stageList;						// ステージ情報	QuestStageListData
}

public class uQuestStageListData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public enum eStageStatus { None, Lock, UnlockNew, Unlock, Clear };

	public int stageId;
	public int priority;
	public eStageStatus stageStatus;
	public List<uQuestMissionListData> missionList;					// ミッション情報
}

public class uQuestMissionListData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public enum eMissionStatus { None, Lock, UnlockNew, Unlock, Clear };

	public int missionId;
	public int priority;
	public int progress;											//（番号）		ミッション進捗(n/40)
	public eMissionStatus missionStatus;
}
