/*
 * Runs the door-quest flow between dungeons and the enemy spawning used during a quest.
 * SetStateDoorPt and SetStateErrandAppear play the door scene. They then either record a clear and
 * restart through GoDoorQuest, which picks the next quest via GetCurrentDoorQuest from the step
 * data that DoorQuestJsonParse stores, or record points and exit. SetupExpList must fill the
 * per-quest enemy id list and experience ranges before SearchEnemyId reads them. PopEnemy uses
 * that search, reuses pooled enemies and sets EnemyCurrent, which EnemyDamage turns into
 * experience, mana, progress and door-point UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// クエスト中で利用する独自のBattleManager
/// </summary>
public partial class BattleManager : RsSingleton<BattleManager>
{
    /// <summary>
    /// Errandのスクリプト切り替えの必要があるので個別に実装する
    /// </summary>
    /// <returns></returns>
    IEnumerator SetStateDoorPt()
    {
        // Coroutine for the door scene after a door quest ends. Challenges one to three show the
        // door and a choice dialog, and the fourth goes straight to the final result dialog.
        // Choice 0 records a clear and later loads the next door quest, while choices 1 and 2
        // record points and exit.
        QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);

        // State is set to CLEAR before any wait, so it holds for the whole door sequence.
        questState = QUEST_STATE.CLEAR;

        // Shared by the dialog callbacks in both branches; the polling loops below only move on
        // once a callback clears it.
        bool isWait = true;
        // isChallengeClear stays false unless choice 0 is taken, and at the end it decides between
        // loading the next door quest and ExitQuest. The branch below compares the clear count
        // plus one with 4: a count of 2 gives 3 and shows the dialog as the third try, while a
        // count of 3 gives 4 and falls to the final result path.
        bool isChallengeClear = false;

        //残り回数判定
        if (GetCurrentDoorQuestClearCnt() + 1 < 4)
        {       
            // 扉オブジェクト有効化
            ErrandObjectDoor.transform.parent.gameObject.SetActive(true);

            // 扉クラス初期化
            if (ErrandObjectDoor.isInit == false)
            {
                // The door's Init coroutine runs only on first use; later visits call Reset on the
                // already set-up door.
                yield return RsUtil.StartCoroutineSafe(this, ErrandObjectDoor.Init());
            }
            else
            {
                ErrandObjectDoor.Reset();
            }

            MyCharacter.SetIdle();

            // 1フレームウェイト
            yield return null;
            // 扉光るエフェクト
            ErrandObjectEffect.SetActivate(true);
            // 0.5sウェイト
            yield return new WaitForSeconds(0.5f);
            MyCharacter.SetIdleBattle2();

            // !発見
            GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);

            // The character's world position is projected to screen space and then into UI space,
            // so the mark lines up horizontally with the character; only x is replaced, plus a
            // 0.02 offset, and the prefab's y and z stay.
            Vector3 _pos = exclamation.transform.position;
            Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
            Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos);
            _pos.x = worldPos.x + 0.02f;
            exclamation.transform.position = _pos;

            // 1sウェイト
            yield return new WaitForSeconds(1.0f);
            MyCharacter.SetRun(true);

            // ここから移動処理
            bool _isEndrun = false;
            _pos = ErrandObjectDoor.transform.localPosition;
            // The door moves to local x 8.0 with a spring ease while the character runs; the
            // completion callback sets _isEndrun, which the loop below polls once per frame.
            _pos.x = 8.0f;
            ErrandObjectDoor.DoMove(_pos, 1.2f, 0f, true, () =>
            {
                _isEndrun = true;
                LogHelper.Log("### SetStateErrandAppear - DoMove End");
            }, iTween.EaseType.spring);

            while (_isEndrun == false)
            {
                yield return null;
            }
            MyCharacter.SetIdle();
            yield return new WaitForSeconds(0.5f);

            int doorResult = 0;
            // Dialog for challenge number clear count plus one, showing the temporary point total
            // held in questWork.
            UIDialogDoorChallenge challenge = RsGUIManager.ReqDialog<UIDialogDoorChallenge>("Door/UIDialogDoorChallenge", true);
            challenge.SetChallengeNum(GetCurrentDoorQuestClearCnt() + 1);
            challenge.SetPointTmp(masterDataManager.questWork.DoorPointTmpUIPoint);

            //ダイアログからのボタンダウンをハンドリング
            challenge.SetSelectDoorCallback(delegate(int x)
            {
                // doorResult keeps the choice for after the wait: 0 continues to the next door,
                // and 1 or 2 end the run with a point result.
                doorResult = x;

                if (x == 0)
                {
                    // Choice 0 releases the wait at once, with no result dialog.
                    isWait = false;
                }
                else
                {
                    // The choice dialog is removed before the result dialog opens, and the result
                    // dialog's callback releases the wait instead.
                    RsGUIManager.RemoveDialogAll(true, null, false);

                    UIDialogDoorChallengeResultNew resultDialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeResultNew>("Door/UIDialogDoorChallengeResult", true);

                    //親のpanelがClosingになっているとにattachされたrpanelは消されるので、depthを減らす
                    UIPanel p = resultDialog.gameObject.GetComponent<UIPanel>();
                    if (p != null)
                    {
                        var depth = p.depth;
                        // A depth above 10000 is lowered by 10000, e.g. 10250 becomes 250, while
                        // 900 stays 900.
                        if (depth > 10000)
                        {
                            depth -= 10000;
                        }
                        p.depth = depth;
                    }

                    resultDialog.callBack = delegate()
                    {
                        isWait = false;
                    };
                    if (x == 1)
                    {
                        // Choice 1 shows half of the temporary points, e.g. 300 shows 150, next to
                        // the world status point total.
                        resultDialog.SetResult(x, masterDataManager.questWork.DoorPointTmpUIPoint / 2, masterDataManager.Instance.DoorQuest.worldStatus.point);
                    }
                    else if (x == 2)
                    {
                        // Choice 2 shows the full temporary points.
                        resultDialog.SetResult(x, masterDataManager.questWork.DoorPointTmpUIPoint, masterDataManager.Instance.DoorQuest.worldStatus.point);
                    }
                }
            });

            while (isWait)
            {
                yield return null;
            }


            // Runs after the dialog closes, in order: the server clear access, saving the quest
            // id, then rebuilding the step data.
            if (doorResult == 0)
            {
                // 進むならクリア

                yield return AccessDoorClear();


                // The saved id comes from GetCurrentDoorQuest before DoorQuestJsonParse rebuilds
                // DoorQuestDataStepJson below, so it reflects the step list as it was parsed
                // earlier.
                RsSingleton<SaveDataManager>.Instance.localSaveData.DoorQuestID = GetCurrentDoorQuest().worldQuestId;
                RsSingleton<SaveDataManager>.Instance.Save();
              
                isChallengeClear = true;

                doorInShortAnimation = true;
                // Re-parses the step and loop-id data so that GoDoorQuest, run later from the
                // dummy screen callback, picks the next quest from current data.
                DoorQuestJsonParse();

                LogHelper.LogWarning("===============  doorResutl = 0");

            }
            else
            {
                if (doorResult == 1)
                {
                    //失敗時の保険
                    LogHelper.LogWarning("===============  doorResutl = 1");

                    // Choice 1 is sent as the FILURE result.
                    yield return AccessDoorPt(eDOOR_POINT_RESULT.FILURE);
                }
                else
                {
                    LogHelper.LogWarning("===============  doorResutl = " + doorResult.ToString());

                    // Any choice other than 0 and 1 is sent as DOORCLEAR_OR_RETIRE.
                    yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
                }

                // The point buffer is zeroed only after the point result access returns.
                masterDataManager.questWork.DoorPointTmpBuffer = 0;
            }
        }
        else
        {
            // Final challenge path: there is no door scene, only the result dialog with result
            // code 3 and the full temporary points, then the same retire access and buffer reset
            // as choice 2.
            MyCharacter.SetIdle();
            yield return new WaitForSeconds(1.0f);

            UIDialogDoorChallengeResultNew resultDialog0 = RsGUIManager.ReqDialog<UIDialogDoorChallengeResultNew>("Door/UIDialogDoorChallengeResult", true);

            //親のpanelがClosingになっているとにattachされたrpanelは消されるので、depthを減らす
            UIPanel p = resultDialog0.gameObject.GetComponent<UIPanel>();
            if (p != null)
            {
                var depth = p.depth;
                if (depth > 10000)
                {
                    depth -= 10000;
                }
                p.depth = depth;
            }

            resultDialog0.callBack = delegate()
            {
                isWait = false;
            };
            resultDialog0.SetResult(3, masterDataManager.questWork.DoorPointTmpUIPoint, masterDataManager.Instance.DoorQuest.worldStatus.point);

            while (isWait)
            {
                yield return null;
            }

            yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
            masterDataManager.questWork.DoorPointTmpBuffer = 0;
        }

        // Only the clear path continues to another dungeon; every other path leaves through
        // ExitQuest.
        if (isChallengeClear )
        {
            // When CheckAccessEmulate passes, AccessEmulate runs before leaving. Otherwise an
            // event-ended dialog opens and this coroutine stops, and pressing OK starts
            // DoorQuestTimeOverEnd, which sends the retire result and exits.
            if (RsSingleton<BattleManager>.Instance.CheckAccessEmulate())
            {
                yield return RsSingleton<BattleManager>.Instance.AccessEmulate();
            }
            else
            {
                UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, delegate (int x)
                {
                    RsSingleton<BattleManager>.Instance.showEventEndDialog = false;
                    base.StartCoroutine(DoorQuestTimeOverEnd());
                });
                yield break;
            }

            //0.1秒のダミー挟んで次ダンジョンへ
            RsSingleton<BattleManager>.Instance.ExitQuestWithDummyScreen(() =>
            {
                // GoDoorQuest runs only inside the callback of ExitQuestWithDummyScreen, after the
                // current quest has been left.
                GoDoorQuest();
            });
        }
        else
        {
            ExitQuest();
        }
    }

    /// <summary>
    /// 期間外なので、ダンジョンを抜けます。
    /// </summary>
    /// <returns></returns>
    IEnumerator DoorQuestTimeOverEnd()
    {
        // Used when the event has ended after a clear: the point result is sent as
        // DOORCLEAR_OR_RETIRE before the quest is exited.
        yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
        RsSingleton<BattleManager>.Instance.ExitQuest();
    }

    /// <summary>
    /// 獲得ポイントに応じた報酬ダイアログ表示.
    /// </summary>
    /// <param name="callback">終了コールバック.</param>
    IEnumerator co_ShowGetPointReward(System.Action callback)
    {
        // The fade and reward dialogs run only when doorGettingReward holds entries; the callback
        // runs in every case, after the dialogs when there are any.
        if (RsSingleton<BattleManager>.Instance.doorGettingReward != null &&
            RsSingleton<BattleManager>.Instance.doorGettingReward.Count > 0)
        {
            RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL);

            yield return StartCoroutine(ShowGetItemReward());
        }

        if (callback != null)
        {
            callback();
        }
    }


    /// <summary>
    /// 獲得アイテム表示.
    /// </summary>
    IEnumerator ShowGetItemReward()
    {
        // Requests the door reward data, then shows one dialog per doorGettingReward entry with a
        // non-empty rewardList, waiting for each to close before the next one opens.
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestDoorQuestReward());

        // 全取得リクエスト生成.
        yield return APIAgent.Instance.Access(requestList, delegate (uDoorQuestReward x)
        {
            // Success only logs the reward data, and the error handler is empty.
            masterDataManager.Instance.DoorQuestReward.DumpLog();
        }, delegate (APIError e)
        {
        });

        bool isDialogEnd = false;

        // 獲得した個数分ダイアログ表示.
        foreach (var data in RsSingleton<BattleManager>.Instance.doorGettingReward)
        {
            if (data.rewardList != null && data.rewardList.Count > 0)
            {
                // Reset per entry so each dialog is waited on separately; the callback passed to
                // ReqDialog sets it when that dialog finishes.
                isDialogEnd = false;

                System.Action<int> cb = delegate (int x)
                {
                    isDialogEnd = true;
                };

                UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, cb);
                // The title embeds the entry's borderPoint between the fixed label and a line
                // break.
                dialog.DirectTitle = "オープスPt" + data.borderPoint + "\n到達報酬";
                // Only the first item of rewardList is shown, even when an entry holds more.
                dialog.SetAssetValues((masterDataManager.eAssetCategory)data.rewardList[0].assetCategoryId, data.rewardList[0].assetValue, data.rewardList[0].assetNum);

                while (isDialogEnd == false)
                {
                    yield return null;
                }
            }
        }

        // Cleared after the loop, so a later call finds it empty and skips the rewards; any
        // dialogs still open are removed.
        RsSingleton<BattleManager>.Instance.doorGettingReward.Clear();
        RsGUIManager.RemoveDialogAll(true, null, false);
    }


    /// <summary>
    /// Parses a JSON string with MiniJSON; the as cast yields null when the top level is not a JSON
    /// object.
    /// </summary>
    private Dictionary<string, object> UnityCOnstJsonToDictionary(string jsonRaw)
    {
        return MiniJSON.Json.Deserialize(jsonRaw) as Dictionary<string, object>;
    }

    /// <summary>
    /// Rebuilds the door data derived from DoorQuest, which GetCurrentDoorQuest and GoDoorQuest
    /// read. The loop quest ids are parsed once from a unity constant and then kept, and the step
    /// list comes from worldStatus.stepJson.
    /// </summary>
    private void DoorQuestJsonParse()
    {
        masterDataManager.Instance.DoorQuest.DumpLog();

        masterDataManager.Instance.DoorQuestReward.DumpLog();

        //扉ループクエストIDデータを格納
        {
            //格納されていないときだけParse
            if (masterDataManager.Instance.DoorQuestLoopQuestId == null)
            {
                Dictionary<string, object> dicWork;
                // Reached only while DoorQuestLoopQuestId is null, so later calls keep the first
                // parsed value.
                dicWork = UnityCOnstJsonToDictionary(masterDataManager.Instance.DataBaseUnityConst.doorLoopQuestId.unityValue);
                var dicWorkJson = APIResponseBase.CreateInstanceMethod<uDoorQuestLoopQuestId>(dicWork);
                masterDataManager.Instance.DoorQuestLoopQuestId = dicWorkJson;

                masterDataManager.Instance.DoorQuestLoopQuestId.DumpLog();
            }
        }


        //ステップクリアデータの配列を格納
        if (string.IsNullOrEmpty(masterDataManager.Instance.DoorQuest.worldStatus.stepJson) == false)
        {
            // stepJson is placed as the value of a jsonDataList key, so the deserialized
            // dictionary has the key that fills uDoorQuestDataStepJson.jsonDataList; e.g. [a,b]
            // becomes {"jsonDataList":[a,b]}.
            string wrappedJson = "{\"jsonDataList\":" + masterDataManager.Instance.DoorQuest.worldStatus.stepJson + "}";

            Dictionary<string, object> dic;
            dic = MiniJSON.Json.Deserialize(wrappedJson) as Dictionary<string, object>;

            var json = APIResponseBase.CreateInstanceMethod<uDoorQuestDataStepJson>(dic);

            masterDataManager.Instance.DoorQuestDataStepJson = json;


            masterDataManager.Instance.DoorQuestDataStepJson.DumpLog();
        }
        else
        {
            // An empty stepJson sets the step list to null. GetCurrentDoorQuest treats that as the
            // start of the loop, and GoDoorQuest counts it as zero steps.
            masterDataManager.Instance.DoorQuestDataStepJson = null;
        }
    }

    /// <summary>
    /// Picks a quest from the first area of the first world. With no steps it takes the one whose
    /// id is firstQuestId; otherwise it takes the last step's quest_id when is_clear is 0, or
    /// quest_id plus 1 when cleared, e.g. a last step of 5003 with is_clear 1 gives 5004. Find
    /// returns null when no quest has that id.
    /// </summary>
    private uQuestListData GetCurrentDoorQuest()
    {

        if (masterDataManager.Instance.DoorQuestDataStepJson != null && masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count > 0)
        {
            //最後のデータ要素
            uDoorQuestDataStepJsonDataList data = masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList[masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1];

            //最後にクリアしているか調べる
            if (data.is_clear == 0)
            {
                //未クリアなので同じクエストから
                return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == data.quest_id);
            }
            else
            {
                //クリアしていたので次のクエストから
                return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == data.quest_id + 1);
            }
        }
        else
        {
            //はじまり
            return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == masterDataManager.Instance.DoorQuestLoopQuestId.firstQuestId);
        }
    }

    private void GoDoorQuest()
    {
        // Fills questWork from the chosen quest and the first door area, then starts it as a DOOR
        // quest with the opening not skipped.
        var currentQuest = GetCurrentDoorQuest();


        //クエストデータ
        masterDataManager.questWork.SelectQuestId               = currentQuest.worldQuestId;
        masterDataManager.questWork.SelectMissionProgress       = currentQuest.progress;
        masterDataManager.questWork.SelectAreaData              = masterDataManager.Instance.DoorQuest.worldList[0].areaList[0];
        masterDataManager.questWork.SelectWorldId               = masterDataManager.Instance.DoorQuest.worldList[0].worldId;
        masterDataManager.questWork.SelectAreaId                = masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].worldAreaId;
        masterDataManager.questWork.SelectAreaName              = string.Empty;
        // The name gets a try number of step count plus one, e.g. two recorded steps give the name
        // followed by 3回目; a missing step list counts as zero.
        masterDataManager.questWork.SelectQuestName             = currentQuest.name + ((masterDataManager.Instance.DoorQuestDataStepJson != null ? masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count : 0) + 1).ToString() + "回目";
        masterDataManager.questWork.SelectQuestBaseBG           = currentQuest.displayData6;
        masterDataManager.questWork.SelectQuest3DBG             = currentQuest.displayData7;
        masterDataManager.questWork.SelectQuest2DBG             = currentQuest.displayData8;
        // The temporary points shown in the UI start from the server's pointTmp, while the buffer
        // restarts at zero for the new run.
        masterDataManager.questWork.DoorPointTmpUIPoint         = masterDataManager.Instance.DoorQuest.worldStatus.pointTmp;
        masterDataManager.questWork.DoorPointTmpBuffer = 0;

        //ストーリー進行度はリセット
        masterDataManager.questWork.SelectStoryMissionProgress  = 0;

        RsSingleton<BattleManager>.Instance.StartQuest(QUEST_TYPE.DOOR, isOpSkip: false);

    }

    /// <summary>
    /// Returns a default DateTime, year 1, when no start time string is found; otherwise it uses
    /// DateTime.Parse, which throws on text it cannot read.
    /// </summary>
    public System.DateTime GetDoorExecStartDate()
    {
        var date = GetDoorExecStartDateStr();

        if (RsUtil.IsNullOrEmpty(date))
        {
            return new System.DateTime();
        }

        return System.DateTime.Parse(date);
    }

    /// <summary>
    /// Same rule as GetDoorExecStartDate, applied to the end time.
    /// </summary>
    public System.DateTime GetDoorExecEndDate()
    {
        var date = GetDoorExecEndDateStr();

        if (RsUtil.IsNullOrEmpty(date))
        {
            return new System.DateTime();
        }

        return System.DateTime.Parse(date);
    }

    /// <summary>
    /// Prefers execStartTime of the first door world. When DoorQuest, its world list or that field
    /// is missing or empty, it falls back to the RUINS_MISSION event time, and returns an empty
    /// string if that is missing too.
    /// </summary>
    public string GetDoorExecStartDateStr()
    {
        if (masterDataManager.Instance.DoorQuest != null &&
            masterDataManager.Instance.DoorQuest.worldList != null &&
            masterDataManager.Instance.DoorQuest.worldList.Count > 0 &&
            RsUtil.IsNullOrEmpty(masterDataManager.Instance.DoorQuest.worldList[0].execStartTime) == false)
        {
            return masterDataManager.Instance.DoorQuest.worldList[0].execStartTime;
        }
        else
        {
            //masterdataにないときはexecタイムを返します。（あばうと不具合防止とか）
            var eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

            if (eventData == null)
            {
                return string.Empty;
            }


            return RsUtil.IsNullOrEmpty(eventData.ExecStartTime) ? string.Empty : eventData.ExecStartTime;
        }
    }

    /// <summary>
    /// Mirrors GetDoorExecStartDateStr using execEndTime and ExecEndTime.
    /// </summary>
    public string GetDoorExecEndDateStr()
    {
        if (masterDataManager.Instance.DoorQuest != null &&
            masterDataManager.Instance.DoorQuest.worldList != null &&
            masterDataManager.Instance.DoorQuest.worldList.Count > 0 &&
            RsUtil.IsNullOrEmpty(masterDataManager.Instance.DoorQuest.worldList[0].execEndTime) == false)
        {
            return masterDataManager.Instance.DoorQuest.worldList[0].execEndTime;
        }
        else
        {
            //masterdataにないときはexecタイムを返します。（あばうと不具合防止とか）
            var eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

            if (eventData == null)
            {
                return string.Empty;
            }

            return RsUtil.IsNullOrEmpty(eventData.ExecEndTime) ? string.Empty : eventData.ExecEndTime;
        }

    }

    /// <summary>
    /// Quest中に出現できる経験値幅を抽出
    /// </summary>
    /// <param name="questId"></param>
    private void SetupExpList(int questId)
    {
        // All three collections are replaced on each call, so only the enemies of the given quest
        // remain.
        EnemyIdExpMinList = new Dictionary<int, int>();
        EnemyIdExpMaxList = new Dictionary<int, int>();
        enemyIdEnableAppear = new List<int>();

        // Group rows whose enemy id is not in MasterEnemyList are skipped. An enemy listed in
        // several groups is added to enemyIdEnableAppear once per group, which makes it more
        // likely in SearchEnemyId's random picks, while its dictionary entries are simply
        // overwritten.
        List<EnemyGroupData> enemyGroupList = masterDataManager.Instance.MasterEnemyGroupList.FindAll(x => x.WorldQuestId == questId);

        { // クエスト中に出現する敵ID、経験値幅を抽出
            foreach (var group in enemyGroupList)
            {
                EnemyData data = masterDataManager.Instance.MasterEnemyList.Find(x => x.EnemyId == group.EnemyId);
                if (data != null)
                {
                    enemyIdEnableAppear.Add(data.EnemyId);
                    EnemyIdExpMinList[data.EnemyId] = data.ExpRangeMin;
                    EnemyIdExpMaxList[data.EnemyId] = data.ExpRangeMax;
                }
            }
        }
    }

    /// <summary>
    /// 経験値から、出現するモンスターを絞り込む。
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public int SearchEnemyId(int exp)
    {
        { // クエスト中に出現する敵から、経験値の範囲に収まる敵を抽出
            // Collects every appearing enemy whose inclusive range holds exp and picks one at
            // random. E.g. with ranges 0-100 and 50-200, exp 75 matches both; exp 300 matches
            // neither, and the fallback below picks from all enemies.
            List<int> listEnemyIdEqualExp = new List<int>();
            foreach (int enemyId in this.enemyIdEnableAppear)
            {
                int expMin = 0;
                int expMax = 0;
                // A missing key leaves 0, so an enemy without ranges only matches exp 0.
                if (EnemyIdExpMinList.ContainsKey(enemyId))
                {
                    expMin = EnemyIdExpMinList[enemyId];
                }
                if (EnemyIdExpMaxList.ContainsKey(enemyId))
                {
                    expMax = EnemyIdExpMaxList[enemyId];
                }

                Debug.LogWarning("SearchEnemyId : enemyId = " + enemyId + ", expMin = " + expMin + ", expMax = " + expMax);
                if (expMin <= exp && exp <= expMax)
                {
                    listEnemyIdEqualExp.Add(enemyId);
                }
            }

            if(0 < listEnemyIdEqualExp.Count)
            {
                // Unity's int Random.Range excludes the upper bound, so the index always falls
                // inside the list.
                int rndIndex = Random.Range(0, listEnemyIdEqualExp.Count);
                return listEnemyIdEqualExp[rndIndex];
            }
        }

        { // 経験値に一致する敵が存在しなければ、ランダムに抽出して返す
            Debug.LogWarning("no equal enemy id, exp = " + exp);
            // With an empty list, Random.Range(0, 0) returns 0, the bounds check fails, and the
            // method returns 1.
            int rndIndex = Random.Range(0, enemyIdEnableAppear.Count);
            if(0 <= rndIndex && rndIndex < enemyIdEnableAppear.Count)
            {
                return enemyIdEnableAppear[rndIndex];
            }
            else
            {
                if (1 <= enemyIdEnableAppear.Count)
                {
                    // 敵IDリストがおかしかったらとりあえずリストの先頭を返す
                    return enemyIdEnableAppear[0];
                }
                else
                {
                    return 1;
                }
            }
        }
    }

    /// <summary>
    /// 現在の敵を取得する.
    /// </summary>
    /// <returns></returns>
    public QuestEnemy GetEnemyCurrent()
    {
        return EnemyCurrent;
    }

    /// <summary>
    /// 敵を配置
    /// </summary>
    IEnumerator PopEnemy()
    {
        //新APIフラグがたっているか
        if (IsNewAPI() == true)
        {
            //ターン管理用
            RsSingleton<BattleManager>.Instance.DebugLog("m_CurrentTurn : " + m_CurrentTurn);
            // New API path: the turn's step supplies exp, baseExp, money and extra. baseExp
            // chooses the enemy, while exp is what the enemy later gives in EnemyDamage.
            LogHelper.Log("dev_log @@@@@ m_CurrentTurn : " + m_CurrentTurn);

            uQuestActionStepListData step = m_questExecutionData.stepList[m_CurrentTurn];
            int enemyId = 0;
            int exp = m_questExecutionData.stepList[m_CurrentTurn].exp;
            int baseExp = step.baseExp;

            // ***** 輝石系の場合：idを9997にすることで輝石系モンスターIDとする
            if (step.extra > 0)
            {
                // A positive extra replaces the experience search with fixed id 9997 for MINE and
                // 9998 for DOOR; other quest types keep enemyId 0 in that case.
                if (questType == QUEST_TYPE.MINE)
                {
                    enemyId = 9997;
                }
                else if (questType == BattleManager.QUEST_TYPE.DOOR)
                {
                    enemyId = 9998;
                }
            }
            // ***** それ以外の場合
            else
            {
                enemyId = SearchEnemyId(baseExp);
            }

            // 敵idごとのループ管理
            int loopCount = 0;
            // Each enemy id keeps a loop counter, and the pool key adds the counter times 100000,
            // so enemy 12 at loop 2 uses key 200012. The counter wraps at
            // MAX_ENEMY_POP_LOOP_COUNT, so an id has at most that many pooled instances, and each
            // is reused once the counter comes back round.
            if (dicEnemyPopLoopCount.ContainsKey(enemyId))
            {
                loopCount = dicEnemyPopLoopCount[enemyId];
            }
            else
            {
                dicEnemyPopLoopCount[enemyId] = loopCount;
            }
            int enemyPoolKeyId = enemyId + (loopCount * 100000);

            if (EnemyPoolList.ContainsKey(enemyPoolKeyId) == true)
            {
                // A pooled enemy is reactivated and Reset instead of being created again.
                EnemyCurrent = EnemyPoolList[enemyPoolKeyId];
                EnemyCurrent.gameObject.SetActive(true);
                EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;    // (初撃検証用)
                EnemyCurrent.Reset();

                //ループ数の管理
                dicEnemyPopLoopCount[enemyId] = (dicEnemyPopLoopCount[enemyId] + 1) % MAX_ENEMY_POP_LOOP_COUNT;
            }
            else
            {
                // -----
                // 敵生成.

                EnemyCurrent = GameObject.Instantiate(EnemyPopBase);
                EnemyCurrent.gameObject.SetActive(true);
                EnemyCurrent.transform.SetParent(EnemyParent, false);
                EnemyCurrent.name = "Enemy_" + enemyId + "_" + loopCount;
                EnemyCurrent.EnemyId = enemyId;
                EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;    // (初撃検証用)
                // Init finishes before the enemy is pooled and before its stats are set below.
                yield return RsUtil.StartCoroutineSafe(this, EnemyCurrent.Init());

                EnemyPoolList.Add(enemyPoolKeyId, EnemyCurrent);
                dicEnemyPopLoopCount[enemyId] = (dicEnemyPopLoopCount[enemyId] + 1) % MAX_ENEMY_POP_LOOP_COUNT;
            }

            EnemyCurrent.Exp = exp;
            EnemyCurrent.Mana = m_questExecutionData.stepList[m_CurrentTurn].money;
            EnemyCurrent.Extra = m_questExecutionData.stepList[m_CurrentTurn].extra;

            //ジョブによって敵のオフセットを変える.
            if (MyCharacter.JobAvatar.IsNear == true)
            {
                // Near and far jobs use the character's own spawn offsets; a job that is neither
                // keeps the enemy's current AdjustPopX.
                EnemyCurrent.AdjustPopX = MyCharacter.NearEnemyAdjustPopX;
            }
            else if (MyCharacter.JobAvatar.IsFar == true)
            {
                EnemyCurrent.AdjustPopX = MyCharacter.FarEnemyAdjustPopX;
            }
        }
        else//旧APIのとき
        {
            // 敵id
            int enemyId = questMissionStartData.turn[m_CurrentTurn].enemy;

            // 敵idごとのループ管理
            int loopCount = 0;
            // Old API path: the enemy id, exp and money come from questMissionStartData.turn, and
            // Extra is always 0.
            if (dicEnemyPopLoopCount.ContainsKey(enemyId))
            {
                loopCount = dicEnemyPopLoopCount[enemyId];
            }
            else
            {
                dicEnemyPopLoopCount[enemyId] = loopCount;
            }
            int enemyPoolKeyId = enemyId + (loopCount * 100000);

            if (EnemyPoolList.ContainsKey(enemyPoolKeyId) == true)
            {
                EnemyCurrent = EnemyPoolList[enemyPoolKeyId];
                EnemyCurrent.gameObject.SetActive(true);
                EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;    // (初撃検証用)
                EnemyCurrent.Reset();

                //ループ数の管理
                dicEnemyPopLoopCount[enemyId] = (dicEnemyPopLoopCount[enemyId] + 1) % MAX_ENEMY_POP_LOOP_COUNT;
            }
            else
            {
                // -----
                // 敵生成.

                EnemyCurrent = GameObject.Instantiate(EnemyPopBase);
                EnemyCurrent.gameObject.SetActive(true);
                EnemyCurrent.transform.SetParent(EnemyParent, false);
                EnemyCurrent.name = "Enemy_" + enemyId + "_" + loopCount;
                EnemyCurrent.EnemyId = enemyId;
                EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;    // (初撃検証用)
                yield return RsUtil.StartCoroutineSafe(this, EnemyCurrent.Init());
                // Unlike the new-API path, a newly created enemy does not advance the loop counter
                // here, so the next pop of this id finds and reuses this same instance.
                EnemyPoolList.Add(enemyPoolKeyId, EnemyCurrent);
            }

            EnemyCurrent.Exp = questMissionStartData.turn[m_CurrentTurn].exp;
            EnemyCurrent.Mana = questMissionStartData.turn[m_CurrentTurn].money;
            EnemyCurrent.Extra = 0;

            //ジョブによって敵のオフセットを変える.
            if (MyCharacter.JobAvatar.IsNear == true)
            {
                EnemyCurrent.AdjustPopX = MyCharacter.NearEnemyAdjustPopX;
            }
            else if (MyCharacter.JobAvatar.IsFar == true)
            {
                EnemyCurrent.AdjustPopX = MyCharacter.FarEnemyAdjustPopX;
            }
        }

        // The popped enemy becomes the turn object that EnemyDamage reads its default gauge from.
        TurnObjectCurrent = EnemyCurrent;

        isQuestFinishFlag = CheckFinishMotion();
    }

    /// <summary>
    /// 敵を削除
    /// </summary>
    void DestoryEnemy()
    {
        // Destroys every child of EnemyParent and empties the pool; dicEnemyPopLoopCount keeps its
        // counts.
        NGUITools.DestroyChildren(EnemyParent);
        EnemyPoolList.Clear();
    }

    /// <summary>
    /// 敵にダメージ.
    /// </summary>
    /// <param name="enemy"></param>
    public void EnemyDamage(QuestEnemy enemy, QuestEnemy.DAMAGE_MOTION motion)
    {
        // Null enemies and enemies already in the DAMAGE or DIE state are ignored, so hits during
        // one reaction add no further experience, mana or points.
        if (enemy == null)
        {
            return;
        }

        // ダメージ・死亡中の場合は何もしない.
        if ((enemy.state == QuestTurnObject.STATE.DAMAGE) ||
            (enemy.state == QuestTurnObject.STATE.DIE))
        {
            return;
        }

        // 共通攻撃処理.
        motion = QuestEnemy.DAMAGE_MOTION.NORMAL;

        // The motion argument is always replaced. It is NORMAL by default, CRITICAL_UP on a
        // finishing blow and CRITICAL_SIDE on a far job's finish, and it goes back to NORMAL for
        // MINE and DOOR quests whatever the finish state.
        if (MyCharacter.IsFinishMotion)
        {
            // フィニッシュ時.

            // フィニッシュ(遠距離)の場合はダメージパターンを変更
            motion = QuestEnemy.DAMAGE_MOTION.CRITICAL_UP;
            if (MyCharacter.JobAvatar.IsFar)
            {
                motion = QuestEnemy.DAMAGE_MOTION.CRITICAL_SIDE;
            }
        }

        if (questType == BattleManager.QUEST_TYPE.MINE || questType == BattleManager.QUEST_TYPE.DOOR)
        {
            //採掘クエストはフィニッシャー初撃時はダメージモーション変えない
            motion = QuestEnemy.DAMAGE_MOTION.NORMAL;
        }

        // ダメージモーションに合わせて、エフェクト再生取得
        enemy.SetDamage(motion);
        QuestDebugLog(">@>@>@>@> EnemyDamage - enemy.gameObject.name : " + enemy.gameObject.name);

        // Egg and production enemies only run their effect callback and skip experience, mana,
        // progress and rewards.
        if(enemy.IsEgg || enemy.IsProduction)
        {
            if (enemy.effectCallback != null)
            {
                enemy.effectCallback();
            }
        }
        else  
        {
            // The enemy's screen position, shifted by the near or far job offset, is converted to
            // UI space as the start point for the experience, door-point and mine effects.
            Vector3 _pos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(enemy.transform.position);
            if (MyCharacter.JobAvatar.IsFar)
            {
                _pos += adjustUI_FarJob;
            }
            else
            {
                _pos += adjustUI_NearJob;
            }

            // スクリーン座標をUI座標に.
            Vector3 _uiCenterPos = RsGUIManager.ScreenToWorld(_pos);

            // 経験値の現在値設定
            uiQuest.AddExp(enemy.Exp, _uiCenterPos);

            // マナの現在値設定
            uiQuest.AddMana(enemy.Mana);

            //ゲージ
            float progress = TurnObjectCurrent.Gauge;

            // Progress defaults to the turn object's gauge. The new API replaces it with the
            // step's progress when the turn is in range; otherwise questMissionStartData's gauge
            // is used when that data is present.
            if (IsNewAPI() == true && m_questExecutionData != null)
            {
                if (m_CurrentTurn < m_questExecutionData.stepList.Count)
                {
                    uQuestActionStepListData currentDataStepData = m_questExecutionData.stepList[m_CurrentTurn];
                    progress = currentDataStepData.progress;
                }
            }
            else if (questMissionStartData != null)
            {
                progress = questMissionStartData.turn[m_CurrentTurn].gauge;//new api is null
            }

            uiQuest.AddComp(progress);

            // Only errand quests store the value; SetStateErrandAppear checks it against 100.
            if (questType == BattleManager.QUEST_TYPE.ERRAND)
            {
                currendProgress = progress;
            }

            if (questType == BattleManager.QUEST_TYPE.DOOR)
            {
                // Door quests add the step's extra as temporary door points, both to the running
                // total and to the UI counters.
                if (m_CurrentTurn < m_questExecutionData.stepList.Count)
                {
                    uQuestActionStepListData currentDataStepData = m_questExecutionData.stepList[m_CurrentTurn];

                    AddDoorPointTmp(currentDataStepData.extra);

                    // オープスポイント獲得演出
                    uiQuest.AddSubSpacePt(currentDataStepData.extra, _uiCenterPos);

                    StartCoroutine(uiQuest.AddDoorPointTmp(currentDataStepData.extra));
                }
                else
                {
                    LogHelper.LogError("m_CurrentTurn >= m_questExecutionData.stepList.Count ");
                }
            }

            // 採掘ターンの場合
            else if (enemy.IsItem == true)
            {
                // Mine rewards are saved right away, both in the save data and in
                // getMineRewardsList, before the reward effect plays.
                RsSingleton<SaveDataManager>.Instance.MineGetRewardListAdd(enemy.Extra);
                getMineRewardsList.Add(enemy.Extra);
                RsSingleton<SaveDataManager>.Instance.Save();

                LogHelper.LogWarning("### Mine Effect Pos : " + _uiCenterPos);
                // 採掘報酬演出
                StartCoroutine(uiQuest.PlayMineEffect(_uiCenterPos, enemy.Extra));
            }
        }
    }

    /// <summary>
    /// 現在の敵を倒す.
    /// </summary>
    public void EnemyDie(QuestEnemy enemy)
    {
        // Only puts the enemy into its die state; it stays in the pool.
        enemy.SetDie();
    }
    // ▲ 敵を制御　▲

    /// <summary>
    /// 依頼ステートを設定する
    /// Errandのスクリプト切り替えの必要があるので個別に実装する
    /// </summary>
    /// <returns></returns>
    IEnumerator SetStateErrandAppear()
    {
        // Errand version of the door scene. It waits for the character to stop running, shows the
        // door and the exclamation mark, and moves the door in. It then sends the clear access
        // when progress has reached 100, and enters the door quest through co_DoorEnter.
        QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);

        questState = QUEST_STATE.CLEAR;

        // (扉オブジェクト有効化)
        ErrandObjectDoor.transform.parent.gameObject.SetActive(true);

        // (扉クラス初期化)
        if (ErrandObjectDoor.isInit == false)
        {
            yield return RsUtil.StartCoroutineSafe(this, ErrandObjectDoor.Init());
        }
        else
        {
            ErrandObjectDoor.Reset();
        }

        // 1sウェイト
        yield return new WaitForSeconds(1.0f);
        MyCharacter.SetIdle();

        // 走り終わりまで待つ(ターン数による挙動がわかれるため)
        while (MyCharacter.IsRun())
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);
        // (扉光るエフェクト)
        ErrandObjectEffect.SetActivate(true);

        // (!発見)
        GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);

        Vector3 _pos = exclamation.transform.position;
        // ワールド座標をスクリーン座標にして、X座標だけとりたい
        Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
        Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos);
        _pos.x = worldPos.x + 0.02f;
        exclamation.transform.position = _pos;

        // (1sウェイト)
        yield return new WaitForSeconds(1.0f);
        MyCharacter.SetRun(true);

        // ここから移動処理
        bool _isEndrun = false;
        _pos = ErrandObjectDoor.transform.localPosition;
        _pos.x = 8.0f;
        ErrandObjectDoor.DoMove(_pos, 1.2f, 0f, true, () =>
        {
            _isEndrun = true;
            LogHelper.Log("### SetStateErrandAppear - DoMove End");
        }, iTween.EaseType.spring);

        // 移動終了まで待つ
        while (_isEndrun == false)
        {
            yield return null;
        }
        MyCharacter.SetIdle();

        LogHelper.LogWarning("@@@@@@@@@@@@ end errand rodori!!!!!!!!!!");

        yield return new WaitForSeconds(0.5f);

        //クリア済み
        if (currendProgress >= 100)
        {
            // currendProgress is set in EnemyDamage only for errand quests; 100 or more means the
            // errand is finished.
            yield return AccessClear();
        }

        yield return StartCoroutine(co_DoorEnter());
    }

    /// <summary>
    /// Saves the chosen door quest id and sends AccessSubSpaceAppear. It then either ends on an
    /// event-ended dialog, or runs AccessEmulate and moves to the next door quest behind the dummy
    /// screen.
    /// </summary>
    IEnumerator co_DoorEnter()
    {
        RsSingleton<SaveDataManager>.Instance.localSaveData.DoorQuestID = GetCurrentDoorQuest().worldQuestId;
        RsSingleton<SaveDataManager>.Instance.Save();

        yield return AccessSubSpaceAppear();

        if (RsSingleton<BattleManager>.Instance.CheckEventEnd(BattleManager.QUEST_TYPE.DOOR))
        {
            // doorEnterEnd is set before the dialog opens, and the coroutine stops here; pressing
            // OK exits the quest.
            doorEnterEnd = true;
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, delegate (int x)
            {
                RsSingleton<BattleManager>.Instance.showEventEndDialog = false;
                RsSingleton<BattleManager>.Instance.ExitQuest();
            });
            yield break;
        }

        //ダンジョンへ移行する前にシーン離脱に必要なエミュレート
        yield return RsSingleton<BattleManager>.Instance.AccessEmulate();

        //0.1秒のダミー挟んで次ダンジョンへ
        RsSingleton<BattleManager>.Instance.ExitQuestWithDummyScreen(() =>
        {
            GoDoorQuest();
        });
    }
}
