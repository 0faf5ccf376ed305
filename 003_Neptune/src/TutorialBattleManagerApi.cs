/*
 * Builds the request objects the tutorial battle sends to the server. SetRequestSaveBase fills a
 * quest save request from the quest execution data and uses GetStepList to send only the steps up
 * to the current turn. CreateRequestRaid reads the raid boss lists from the masterDataManager
 * singleton to find the user's raid boss id for an area or rare raid action. It then builds two
 * requests that both carry that id.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialBattleManagerApi 
{

    /// <summary>
    /// The numeric values are cast to int and sent as the request's actionType, so they must match
    /// what the server expects.
    /// </summary>
    public enum ACTION_TYPE
    {
        EXIT            = 0,        // 探索終了
        AP_EMPTY        = 11,       //AP不足
        LEVEL_UP        = 12,       //エリアレベル上昇
        CARD_CHOICE     = 21,       //カード選択
        QUEST_CLEAR     = 31,       //クエストクリア発見
        BOSS_BATTLE     = 32,       //ボス戦闘開始
        BOSS_WIN        = 33,       //ボス戦勝利
        BOSS_LOSE       = 34,       //ボス戦敗北
        RAID_APPEAR     = 41,       //エリアレイド発見アクション
        RARERAID_APPEAR = 42,       //レアレイド発見アクション
        QUEST_WARP      = 51,       //クエスト跳躍アクション
        ALLOY_APPEAR    = 52,       //クエスト宝箱アクション(合金ラシック)
        ERRAND_SUBSPACE = 61,       //サブスペース発見アクション
        TIME_OVER       = 72,       //クエスト期限切れアクション
        JOKER_APPEAR    = 81        //ジョーカー発見アクション
    };

    static public void SetRequestSaveBase( APIRequestQuestSaveBase requestBase, uQuestExecutionDataBase data, ACTION_TYPE actionType, int turn)
    {
        requestBase.questId = data.questId;
        requestBase.actionType   = (int)actionType;
        // The step count is turn + 1 because turns count from zero. For example, turn 2 gives a
        // stepCount of 3 and steps 0, 1 and 2. If stepList holds fewer entries, the list sent is
        // shorter than stepCount.
        requestBase.stepCount   = turn + 1;
        requestBase.stepList    = TutorialBattleManagerApi.GetStepList(data, turn);
        requestBase.hash        = data.hash;
    }

    static public List<uQuestActionStepListData> GetStepList(uQuestExecutionDataBase data, int turn)
    {
        int tmpTurn = 0;
        List<uQuestActionStepListData> retData = new List<uQuestActionStepListData>();
        foreach ( uQuestActionStepListData tmpData in data.stepList )
        {
            // The first turn + 1 entries are kept in their order. A negative turn gives an empty
            // list.
            if ( tmpTurn > turn )
            {
                break;
            }
            else
            {
                retData.Add(tmpData);
            }

            tmpTurn++;
        }
        return retData;
    }

    static public List<APIRequestBase> CreateRequestRaid(uQuestExecutionDataBase data)
    {
        List<APIRequestBase> returnRequestList = new List<APIRequestBase>();
        // The id stays 0 when the action is neither raid type or when no entry matches, and the
        // requests are still built with 0.
        int raidbossId = 0;

        switch ((ACTION_TYPE)data.actionType)
        {
            case ACTION_TYPE.RAID_APPEAR:
                List<uUserRaidListData> areaRaidboss 
                    = masterDataManager.Instance.UserRaidbossList.raidbossList.areaRaidList.ownerRaidboss;
                if (areaRaidboss != null)
                {
                    foreach (uUserRaidListData tmpData in areaRaidboss)
                    {
                        // Only the first action's boss id is compared, so action must hold at
                        // least one entry. The loop does not stop at a match, so the last matching
                        // entry decides the id.
                        if (tmpData.raidbossId == data.action[0].raidBossId )
                        {
                            raidbossId = tmpData.userRaidbossId;
                        }
                    }
                }
                break;

            case ACTION_TYPE.RARERAID_APPEAR:
                List<uUserRaidListData> rareRaidboss
                    = masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.ownerRaidboss;
                if (rareRaidboss != null)
                {
                    foreach (uUserRaidListData tmpData in rareRaidboss)
                    {
                        if (tmpData.raidbossId == data.action[0].raidBossId)
                        {
                            raidbossId = tmpData.userRaidbossId;
                        }
                    }
                }
                break;   
        }

        // The info request is added before the marquee request, and both get the same id.
        APIRequestRaidbossInfo raidbossInfoRequest = new APIRequestRaidbossInfo();
        raidbossInfoRequest.userRaidbossId = raidbossId;
        returnRequestList.Add(raidbossInfoRequest);

        APIRequestUserMarqueeRaid userMarqueeRaidRequest = new APIRequestUserMarqueeRaid();
        userMarqueeRaidRequest.userRaidbossId = raidbossId;
        returnRequestList.Add(userMarqueeRaidRequest);

        return returnRequestList;
    }

}
