/*
 * Starts a quest mission by choosing, from the current quest type, which server requests to send.
 * Most types put a quest-execution request and extra status requests into one list and send it in
 * one hidden API call. That call returns a coroutine, which is passed back to the caller. Its
 * callbacks go to one of two handler pairs: OnSuccess_QuestExecute/OnError_QuestExecute or
 * OnSuccess_QUEST_MISSION_START/OnError_QUEST_MISSION_START. The debug type sends nothing: it
 * builds a fake mission result in masterDataManager, calls the success handler at once and returns
 * null, like any type not listed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトル管理クラス
/// </summary>
public partial class BattleManager : RsSingleton<BattleManager>
{
#region REQUEST

    /// <summary>
    /// ミッション開始処理
    /// </summary>
    public Coroutine __RequestMissionStart()
    {
        QuestDebugLog("RequestMissionStart");

        // The flag is raised before the switch, so it is set for every quest type, including the
        // debug branch and unmatched types. This method never clears it.
        this.isApiConnecting = true;

        // MissionStart
        APIAccessParameter param = new APIAccessParameter();
        // Every branch reads its selection from masterDataManager.questWork, so the quest, world,
        // mission or area must already be chosen there before this is called.
        switch(this.questType)
        {
            // 王都
            case QUEST_TYPE.WORLD:
            {
                // The requests are added to the list in this order, with the execute request first
                // and the time request last; the same layout is used by the other batched
                // branches.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec                 = new APIRequestWorldQuestExecute();
                // Only this WORLD branch sets isForceRetry; every other branch leaves its request
                // at its default.
                questExec.isForceRetry        = true; // 通信状態とかに依存しないよう、リトライを強制する
                questExec.questId             = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());
                reqs.Add(new APIRequestRaidbossRareLeagueAssign());
                reqs.Add(new APIRequestRaidbossRareEventInfo());

                // エリアの進行状況
                var missionInfo   = new APIRequestQuestMissionInfo();
                missionInfo.worldId = masterDataManager.questWork.SelectWorldId;
                reqs.Add(missionInfo);

                // ボス進行状況
                var bossInfo = new APIRequestRaidbossProgress();
                bossInfo.raidbossIds = new List<object>();
                // The area's displayData2 is sent as the single raidboss id, so SelectAreaData
                // must be non-null here.
                bossInfo.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);//エリアボスのraidbossID
                reqs.Add(bossInfo);
                
                reqs.Add(new APIRequestUserStatus()); // ユーザーステータス
                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する
                // The typed response is not read in the lambda; the success path only calls
                // OnSuccess_QuestExecute, and failures go to OnError_QuestExecute.
                return APIAgent.Instance.AccessHidden<uQuestExecutionDataBase>( reqs,
                            (uQuestExecutionDataBase res) => {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }
            // チュートリアル
            case QUEST_TYPE.TUTORIAL:
            {
                // Tutorial sends one request object rather than a list, and passes the continue
                // count instead of a quest id.
                APIRequestTutorialMissionStart req = new APIRequestTutorialMissionStart();
                req.count = masterDataManager.questWork.PlayContinueCount;
                // Tutorial, story and the debug branch share the QUEST_MISSION_START handlers
                // rather than the QuestExecute ones.
                return APIAgent.Instance.AccessHidden<uQuestMissionStart>( req,
                            (uQuestMissionStart res) => {
                                this.OnSuccess_QUEST_MISSION_START();
                            }, this.OnError_QUEST_MISSION_START);
            }
            // メインストーリー
            case QUEST_TYPE.STORY:
            {
                // Story is keyed by mission id, not quest id. It asks for a raidboss list instead
                // of progress for one area boss, and sends no user status request.
                var reqs = new List<APIRequestBase>();
                
                // MISSION START
                APIRequestStoryMissionStart missionStart = new APIRequestStoryMissionStart();
                missionStart.missionId = masterDataManager.questWork.SelectMissionId;
                reqs.Add( missionStart );

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());

                // ボス進行状況
                reqs.Add(new APIRequestRaidbossList());

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uStoryQuestMissionStart>( reqs,
                            (uStoryQuestMissionStart res) => {
                                this.OnSuccess_QUEST_MISSION_START();
                            }, this.OnError_QUEST_MISSION_START);
            }
            
            // フルムーン
            case QUEST_TYPE.FULLMOON:
            {
                // Full moon sends only the execute request and the time request.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec                 = new APIRequestFullMoonQuestExecute();
                questExec.questId             = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uFullMoonQuestExecutionData>( reqs,
                            (uFullMoonQuestExecutionData res) => {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }

            // イベント
            case QUEST_TYPE.ERRAND:
            {
                // Errand and door (the next branch) send an emulate request with a quest id, plus
                // the time request.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestErrandRodoriQuestEmulate();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uErrandRodoriQuestEmulate>( reqs,
                            (uErrandRodoriQuestEmulate res) => {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }

            // ゲート（魂百式）
            case QUEST_TYPE.DOOR:
            {
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestDoorQuestExecEmulate();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uDoorQuestExecEmulate>( reqs,
                            (uDoorQuestExecEmulate res) => {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }
            // ジョーカー
            case QUEST_TYPE.JOKERHOUSE:
            {
                // Joker house sends the same set of requests as WORLD but without forced retry,
                // and expects a uJokerQuestExecutionData response.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestJokerQuestExecute();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());
                reqs.Add(new APIRequestRaidbossRareLeagueAssign());
                reqs.Add(new APIRequestRaidbossRareEventInfo());

                // エリアの進行状況
                var missionInfo   = new APIRequestQuestMissionInfo();
                missionInfo.worldId = masterDataManager.questWork.SelectWorldId;
                reqs.Add(missionInfo);

                // ボス進行状況
                var bossInfo = new APIRequestRaidbossProgress();
                bossInfo.raidbossIds = new List<object>();
                bossInfo.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);//エリアボスのraidbossID
                reqs.Add(bossInfo);

                reqs.Add(new APIRequestUserStatus()); // ユーザーステータス
                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uJokerQuestExecutionData>( reqs,
                            (uJokerQuestExecutionData res) => {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }
            // メタルラッシュ
            case QUEST_TYPE.METAL_RUSH:
            {
                // Metal rush adds the three raidboss requests and a ranking request, but no area
                // progress or user status.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestMetalRushQuestExecute();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());
                reqs.Add(new APIRequestRaidbossRareLeagueAssign());
                reqs.Add(new APIRequestRaidbossRareEventInfo());

                // ランキングデータ取得
                var rankingData    = new APIRequestMetalRushRankingData();
                // The ranking world id comes from the first entry of MetalRushQuestList, not from
                // questWork. The list must have at least one entry, or the index throws before
                // anything is sent.
                rankingData.worldId      = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
                reqs.Add(rankingData);

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uMetalRushExecutionData>( reqs,
                            (uMetalRushExecutionData res) =>
                            {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute );
            }
            // アヴァロン・ウォー
            case QUEST_TYPE.AVALON_WAR:
            {
                // Avalon war sends the execute request, the three raidboss requests and the time
                // request.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestAvalonWarExecute();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());
                reqs.Add(new APIRequestRaidbossRareLeagueAssign());
                reqs.Add(new APIRequestRaidbossRareEventInfo());

                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uAvalonWarExecutionData>(reqs,
                            (uAvalonWarExecutionData res) =>
                            {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute);
            }

            // 鉱山系
            case QUEST_TYPE.MINE:
            {
                // Mine sends only the execute request, user status and the time request.
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestMineQuestExecute();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);
                reqs.Add(new APIRequestUserStatus()); // ユーザーステータス#238
                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                return APIAgent.Instance.AccessHidden<uMineQuestExecutionData>( reqs,
                            (uMineQuestExecutionData res) =>
                            {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute );
            }
            // MINE_BEFORE uses its own request and response type, separate from MINE, and adds the
            // raidboss and area boss progress requests.
            case QUEST_TYPE.MINE_BEFORE:
            {
                var reqs = new List<APIRequestBase>();

                // クエスト実行
                var questExec              = new APIRequestMineBeforeQuestExecute();
                questExec.questId          = masterDataManager.questWork.SelectQuestId;
                reqs.Add(questExec);

                // 同エリアボス出現状況
                reqs.Add(new APIRequestRaidbossOccurrence());
                reqs.Add(new APIRequestRaidbossRareLeagueAssign());
                reqs.Add(new APIRequestRaidbossRareEventInfo());

                //ボス進行状況
                var bossInfo = new APIRequestRaidbossProgress();
                bossInfo.raidbossIds = new List<object>();
                bossInfo.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);//エリアボスのraidbossID
                reqs.Add(bossInfo);


                reqs.Add(new APIRequestUserStatus()); // ユーザーステータス
                reqs.Add(new APIRequestSystemGetTime()); // 時間を取得する

                // クエスト開始前ミッションで、連続でMineQuestExecuteが呼び出されていたので、レスポンスを分けた #10757
                return APIAgent.Instance.AccessHidden<uMineBeforeQuestExecutionData>( reqs,
                            (uMineBeforeQuestExecutionData res) =>
                            {
                                this.OnSuccess_QuestExecute();
                            }, this.OnError_QuestExecute );
            }
            // 開発用メニュー
            case QUEST_TYPE._DEBUG:
            {
                // The debug branch replaces QuestMissionStart with a freshly built result, so any
                // previous mission start data there is dropped.
                masterDataManager.Instance.QuestMissionStart = new uQuestMissionStart();
                masterDataManager.Instance.QuestMissionStart.missionResult = new uQuestMissionResultData();
                // Before-stamina is copied from the current player stamina, and needStamina is 0,
                // so the fake mission costs nothing.
                masterDataManager.Instance.QuestMissionStart.missionResult.beforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                masterDataManager.Instance.QuestMissionStart.missionResult.needStamina = 0;
                masterDataManager.Instance.QuestMissionStart.missionResult.specialZoneStockStatus = new uQuestSpecialZoneStockStatus();
                masterDataManager.Instance.QuestMissionStart.missionResult.turn = new List<uQuestMissionTurnData>();
                // Twenty identical turns are added. Each is numbered turn 1, with enemy 7 at 1 HP,
                // no event, 3 exp, 10 money and 5 gauge. Stamina before and after the turn is the
                // same current value, and all stock values are 0.
                for( int i=0; i<20; i++ )
                {
                    uQuestMissionTurnData turn = new uQuestMissionTurnData();
                    turn.turn = 1;
                    turn.enemy = 7;
                    turn.enemyHp = 1;
                    turn.hitEvent = uQuestMissionTurnData.eEventType.NONE;
                    turn.exp = 3;
                    turn.money = 10;
                    turn.gauge = 5;
                    turn.turnBeforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                    turn.stamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                    turn.stockUp = 0;
                    turn.stockGauge = 0;
                    turn.addStockGauge = 0;
                    masterDataManager.Instance.QuestMissionStart.missionResult.turn.Add( turn );
                }
                // The success handler runs here synchronously, before this method returns, with no
                // server call.
                this.OnSuccess_QUEST_MISSION_START();
            }
            // Only the debug branch reaches this break; every other listed case has already
            // returned.
            break;
        }
        // Reached by the debug branch and by any quest type not listed in the switch; no coroutine
        // is returned in either case.
        return null;
	}
#endregion

}
