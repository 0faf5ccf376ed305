/*
 * Shows a dialog that chooses whether decomposition uses cards or items. Init starts UISupporter
 * auto-play and brings the canvas in. OnShown then runs StartInitAnim, which checks the sub
 * tutorial, waits for the fade-in and finishes auto-play, so the two auto-play calls bracket the
 * opening animation. Each button sets decompositionData.type and clears IsRareUnder1, then opens
 * either the card inventory or the item number dialog.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSmithDecompo : UIDialog {

	[SerializeField]
	UICanvasWidgetBase canvasAnim;
	
	//============================================================
	// CallBack Methods.
	//============================================================
	protected override IEnumerator Init() {
		// Auto-play started here is finished in StartInitAnim, once canvasAnim.FadeIn has
		// completed.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return null;
		canvasAnim.CanvasIn();
	}

	protected override void OnShown() {
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim() {
		checkSubTutorial();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		yield return null;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	// チュートリアル
	void checkSubTutorial () {
		// The talk starts only when CheckBootSubTutorial returns true. When the talk closes, the
		// callback reports the end of this sub tutorial through AccessSubTutorialEnd.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.SMITH_DECOMPO ) == true) {
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_SMITH_DECOMPO_001"
														, (index) => {
															RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.SMITH_DECOMPO, () => { });
														}
														, TalkCommand.POSITION.CENTER_BOTTOM
														, TalkManager.REMAIN_TYPE.RESET
														, true);
		}
	}
	
	void OnClick_UseArms() {
		DecompositionData decompositionData = masterDataManager.smithWork.decompositionData;
		
		System.Collections.Generic.List<uUserCard> userList = masterDataManager.Instance.UserCardList.userCardList;
		// The card route needs at least one user card. With an empty list a message is shown
		// instead, and decompositionData.type is left unchanged.
		if( 0 < userList.Count ) {
			RsSingleton<SmithWork>.Instance.IsRareUnder1 = false;
			decompositionData.type = DecompositionData.Type.ForCard;
			OpenCardInventory(masterDataManager.ProcessType.Decomposition);	
		} else {
			UIDialogMsg.ShowDialog("", "生成に使用できる武具がありません", UIDialog.CommandType.OK, (index) => {});
		}
	}
	void OnClick_UseItem() {
		DecompositionData decompositionData = masterDataManager.smithWork.decompositionData;
		RsSingleton<SmithWork>.Instance.IsRareUnder1 = false;
		decompositionData.type = DecompositionData.Type.ForItem;
		RsGUIManager.ReqDialog("smith/UIDialogSmithDecompoNumber", true, null);
	}
	
	/// <summary>
	/// Because this method is static, it can be called without a dialog instance. It sets the
	/// inventory process type first and then requests the shared card inventory dialog.
	/// </summary>
	public static void OpenCardInventory(masterDataManager.ProcessType _type) {
		
		masterDataManager.Instance.CurrentCardInventoryType = _type;
		UIDialogCommonCardInventory dialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", true, null);
	}
	void OnClick_HelpButton() {
		UIDialogWebView.ShowDialog("ヘルプ",
		                           "help/HelpView/?helpId=4&isWebViewLaunch=1&id=section12", 
		                           UIDialog.CommandType.OK,
		                           null,
		                           UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,false,false);
	}
}
