/*
 * Shows a reward card for one asset. Boot stores the asset and header text; Init loads the asset's
 * material and waits for it before filling the labels. OnShown plays the transform animation and,
 * when due, a sub-tutorial talk. OK reports the talk event as ended, in a batch with talk status
 * and card list refreshes, and closes on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class UIDialogRewardCharacterCardGuy : UIDialog {
	[SerializeField]
	private TextMeshPro titleLabel;
	[SerializeField]
	private TextMeshPro assetNameLabel;
	[SerializeField]
	private UITexture assetTexture;
	[SerializeField]
	private ParticleSystem effect;
	[SerializeField]
	private UILabel getLabel;

	AnimationTransformController AnimController;

	private masterDataManager.eAssetCategory assetCategoryId;
	private int assetValue;
	private int assetNum;

	private string headerText;

	private int m_EventId;

	private UIScreenRaidTop raidTop;

	/// <summary>
	/// Boot must have run first, since the load uses the stored category and value.
	/// </summary>
	protected override IEnumerator Init () {
		bool isFinish = false;
		AssetSupport.LoadAsync(assetTexture, assetCategoryId, assetValue, null, null, (mat) => {
				assetTexture.material = mat;
				isFinish = true;
                }, 0);

		while (!isFinish) {
            yield return null;
        }
		SetupView();
		// The animation controller is looked up only after the view is set up; OnShown skips the
		// animation when the component is missing.
		AnimController = gameObject.GetComponent<AnimationTransformController>();
	}

	protected override void OnShown()
	{
		base.OnShown();
		if(AnimController != null)
		{
			AnimController.AnimationSequence();
		}

		//サブチュートリアル表示確認(キャラ装備獲得)
		bool isActive = TutorialManager.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.CHARA_EQUIP_FIRST_GET);
		// The talk runs only when TutorialManager reports that this sub-tutorial should start.
		if ( isActive == true ) 
		{
			SubTutorialTalk();
		}
	}

	//呼び出し
	public void Boot(masterDataManager.eAssetCategory assetCategoryId,int assetValue,int assetNum, string headerText, int EventId)
	{
		m_EventId = EventId;
		//呼び出し時には代入のみ
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;

		// An empty header leaves the title as it was, which is unset on a new dialog.
		if (headerText != string.Empty)
		{
			this.headerText = headerText;
		}

		getLabel.text = "※プレゼントボックスへ送られました";
	}

	//毎回ロードして表示
	protected virtual void SetupView()
	{
		SoundManager.SePlay(SoundManager.SE_ID._se_item01);

		titleLabel.text = this.headerText;

		assetNameLabel.text = AssetSupport.GetAssetNameAndNum(assetCategoryId, assetValue,assetNum);

		if (effect != null)
		{
			effect.gameObject.SetActive(true);
		}
	}

	protected virtual void OnClick_Ok()
	{
		//通信ここから
		var reqs = new List<APIRequestBase>();
		
		//受け取り完了通知
		//イベントのIDをビットにして送信
		APIRequestTutorialTalkEventEnd talkEnd = new APIRequestTutorialTalkEventEnd();

		// The event id becomes a single bit: id 3 gives 8. C# masks an int shift count to five
		// bits, so id 32 gives 1 again and id 31 sets the sign bit.
		talkEnd.talkEventId = (1 << m_EventId);
		reqs.Add(talkEnd);

		//会話状況一覧取得
		reqs.Add(new APIRequestTutorialTalkEventStatus());

		//キャラ一覧を更新
		reqs.Add(new APIRequestCardList());

		APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>(reqs, (res) => {
				// Records status 2 for this event in masterDataManager, then closes through the
				// base back handler.
				masterDataManager.Instance.SetTalkEventStatus(m_EventId, 2);
				base.OnClick_BackButton();
			},(error) => {
		});
	}

	//キャラ装備獲得サブチュートリアル
	private void SubTutorialTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( this.gameObject.transform, "evt_talk_tutorial_001" );	// セットアップ。
		RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_CHARA_EQUIP_001", delegate(int select) {

			//次のサブチュートリアルを送信
			TutorialManager.SUB_TUTORIAL_ID send = TutorialManager.SUB_TUTORIAL_ID.CHARA_EQUIP_FIRST_GET;

			// Whatever option was selected, the talk callback reports the same
			// CHARA_EQUIP_FIRST_GET id as finished.
			TutorialManager.Instance.AccessSubTutorialEnd(send, (() => {
			}));

		}, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.RESET,true);
	}
}
