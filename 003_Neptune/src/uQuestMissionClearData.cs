/*
 * Describes what clearing a mission opens next. nextStatus picks the kind of follow-up,
 * nextMission and nextStoryMission list the newly opened missions, and storyQuestMovieIdList lists
 * movie ids. Three reward lists cover stage, area and hunt clears. uQuestMissionTurnData carries
 * an instance as clearData, and uQuestMissionData records one mission's location from world down
 * to mission, with mirage and fullmoon ids alongside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストミッションクリア情報
/// </summary>
[Serializable]
public class uQuestMissionClearData : APIResponseBase {
	public int stageBossBattle {get;set;}								// ステージボス情報(アプリだけで初回判定は可能)

	/// <summary>
	/// None is 0, and OPEN_MISSION, STAGE_BOSSBATTLE and AREA_BOSSBATTLE follow as 1, 2 and 3, so
	/// inserting a member shifts every later value.
	/// </summary>
	public enum eNextStatus{
		None,
		OPEN_MISSION,												// 新ミッションの出現
		STAGE_BOSSBATTLE,											// ステージ/エリアボス進行可能（出現ではないので区別する）
		AREA_BOSSBATTLE												// ステージ/エリアボス進行可能（出現ではないので区別する）
	};

	/* サーバーからのレスポンス要素 */
	public eNextStatus nextStatus;

	public List<uQuestMissionData> nextMission;						// 次に出現するミッション

	public int areaBossBattle;										// エリアボス進行可能(1:進行可能)

	public List<int> storyQuestMovieIdList;							// ストーリーを解放したwqMovieの配列

	public List<uQuestNextStoryMissionData> nextStoryMission;		// ストーリーのミッションを解放する

	public List<uQuestRewardData> stageClearReward;					// クリア報酬
	public List<uQuestRewardData> areaClearReward;					// クリア報酬
	public List<uQuestRewardData> huntMissionClearReward;			// クリア報酬

    public int    stageJumpChoice;									// 選択の結果、情弱時に開放されるミッションＩＤが入る。	

}
/// <summary>
/// ストーリー開放
/// </summary>
public class uQuestNextStoryMissionData : APIResponseBase {
	int storyQuestMissionId;									// 解放したストーリー情報Id

}

/// <summary>
/// クエスト情報
/// </summary>
public class uQuestMissionData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
    public int questWorldId;
    public int questAreaId;
    public int questStageId;									// ステージId
    public int questMissionId;                                  // ミッションId

    // ミラージュ
    public int mirageMissionId;

    // 鼻アルケミ
    public int fullmoonAreaId = 0;
    public int fullmoonStageId = 0;
    public int fullmoonMissionId = 0;
}
