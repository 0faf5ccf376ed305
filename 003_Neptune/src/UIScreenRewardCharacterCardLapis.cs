/*
 * Reward screen whose OK sends one batched request that ends the tutorial talk event and reloads
 * both the talk event status and the card list. On success it sets the event's local status to 2
 * and goes back, without the base sub-tutorial talk.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreenRewardCharacterCardLapis : UIScreenRewardCharacterBase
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
        // The event id is sent as a bit position, so event 3 sends 1 << 3 = 8.
        requestTutorialTalkEventEnd.talkEventId = 1 << m_EventId;
        requestList.Add(requestTutorialTalkEventEnd);

        APIRequestTutorialTalkEventStatus requestTutorialTalkEventStatus = new APIRequestTutorialTalkEventStatus();
        requestList.Add(requestTutorialTalkEventStatus);

        // ユーザーキャラクターの更新
        APIRequestCardList requestCardList = new APIRequestCardList();
        requestList.Add(requestCardList);

        APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>(requestList, (APIResponseTutorialTalkEventEnd res) =>
        {
			// The status is updated only in the success callback, after the batch has completed.
			masterDataManager.Instance.SetTalkEventStatus( m_EventId, 2 );
            OnClick_BackButton();
        },
        (APIError error) =>
        {
        }
        );
    }
}
