/*
 * Same flow as the other card reward screens. OK batches the talk-event end, the status refresh
 * and the card list reload into one request. On success it sets the event's status to 2 locally
 * and returns with the back button handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreenRewardCharacterCardRodori : UIScreenRewardCharacterBase
{
    private int m_EventId;

    public void Boot(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, string headerText,int EventId)
    {
        m_EventId = EventId;
        base.Boot(assetCategoryId, assetValue, assetNum, headerText);
    }

    protected override void OnClick_Ok()
    {
        // トークイベント終了
        List<APIRequestBase> requestList = new List<APIRequestBase>();

        APIRequestTutorialTalkEventEnd requestTutorialTalkEventEnd = new APIRequestTutorialTalkEventEnd();
        // Shifting sets only the bit for this event, so event id 5 becomes 1 << 5 = 32.
        requestTutorialTalkEventEnd.talkEventId = 1 << m_EventId;
        requestList.Add(requestTutorialTalkEventEnd);

        APIRequestTutorialTalkEventStatus requestTutorialTalkEventStatus = new APIRequestTutorialTalkEventStatus();
        requestList.Add(requestTutorialTalkEventStatus);

        // ユーザーキャラクターの更新
        APIRequestCardList requestCardList = new APIRequestCardList();
        requestList.Add(requestCardList);

        APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>(requestList, (APIResponseTutorialTalkEventEnd res) =>
        {
            // Runs only after the whole batch succeeds, and is followed by the back navigation.
            masterDataManager.Instance.SetTalkEventStatus(m_EventId, 2);
            OnClick_BackButton();
        },
        (APIError error) =>
        {
        }
        );
    }
}
