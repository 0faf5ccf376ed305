/*
 * Reward screen that ends the talk event and reports the sub-tutorial end in Init, before it is
 * shown, rather than on OK. Boot starts the intro animation and makes the panel visible. OK plays
 * talk 6, then after a black fade hides this screen, fades back in, opens the event opening
 * screen, sets the event type and runs the caller's callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenRewardCharacterDamo : UIScreenRewardCharacterBase
{
    private int m_EventId;
    private System.Action m_Callback;

	[SerializeField]
	private List<AnimationTransformController> animList = null;

	[SerializeField]
	private AnimationTransformController _anim = null;

	[SerializeField]
	private GameObject _main = null;

	private System.Action callback = null;

	/// <summary>
	/// Blocks repeated OK presses until the next Init resets it to false.
	/// </summary>
	private bool isTouch = false;

    public void Boot(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, string headerText, int EventId, System.Action Callback = null)
    {
        m_EventId = EventId;
        m_Callback = Callback;
        base.Boot(assetCategoryId, assetValue, assetNum, headerText);

		// The intro animation starts and the panel alpha is set to 1 in Boot, before Init runs.
		_anim.AnimationSequence();
		base.gameObject.GetComponent<UIPanel>().alpha = 1f;
    }

    protected override IEnumerator Init()
    {
		isTouch = false;

        // トークイベント終了
        List<APIRequestBase> requestList = new List<APIRequestBase>();

        APIRequestTutorialTalkEventEnd requestTutorialTalkEventEnd = new APIRequestTutorialTalkEventEnd();
        requestTutorialTalkEventEnd.talkEventId = 1 << m_EventId;
        requestList.Add(requestTutorialTalkEventEnd);

        APIRequestTutorialTalkEventStatus requestTutorialTalkEventStatus = new APIRequestTutorialTalkEventStatus();
        requestList.Add(requestTutorialTalkEventStatus);

        // ユーザーキャラクターの更新
        APIRequestCardList requestCardList = new APIRequestCardList();
        requestList.Add(requestCardList);

		// Both callbacks are empty, so the status update below runs once the yielded request
		// returns.
		yield return APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>(requestList, (APIResponseTutorialTalkEventEnd res) =>
        {
        },
        (APIError error) =>
        {
        }
        );

		masterDataManager.Instance.SetTalkEventStatus( m_EventId, 2 );

		TutorialManager.SUB_TUTORIAL_ID _id = TutorialManager.SUB_TUTORIAL_ID.AFTER_DAMOCLES_GET;
		// The sub-tutorial end is also awaited inside Init, so the screen is shown only after both
		// server calls return.
		yield return RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(_id, () =>
		{
			// サブチュートリアル終了時の処理は使用しない
		},false);
    }

    protected override void OnShown()
    {
        base.OnShown();

		RsGUIManager.CameraFadeWhiteIn(1.0f, () =>
        {
        }, false);
    }

    protected override void OnClick_Ok()
    {
		if (isTouch)
			return;
		
		isTouch = true;

		// cmdID 6 selects talk "TALK_SUB_CHARA_EQUIP_006".
		BootSubTutorial(() =>
        {
            RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL ,()=>{
				RsSingleton<TalkManager>.Instance.ResetCloseTalk();
				// Zero alpha and an inactive main object hide this screen while the camera fades
				// back in.
				base.gameObject.GetComponent<UIPanel>().alpha = 0f;
				_main.SetActive(false);

				RsGUIManager.CameraFadeBlackIn(0.8f, null, false);

				RsGUIManager.ReqScreen<UIScreenEventOp>("UIScreenEventOp", true, false, false);
				masterDataManager.eventWork.EventType = UIScreenEventOp.MISSION_ED_TALK_ID;

				// The optional callback from Boot runs last, after the event opening screen has
				// been requested.
				if( m_Callback != null )
				{
					m_Callback.Invoke() ;
				}
			}, false);
		}, 6);
    }
}
