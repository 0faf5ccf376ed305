/*
 * Shows a confirmation dialog for either a skill enhancement or a limit break of one card, chosen
 * by masterDataManager's current process type. Init reads the pending work in
 * masterDataManager.smithWork, shows the matching widget, fills the labels and caches the target
 * card in __userCard and __cardData. OnClick_Ok checks the same process type again, stores a clone
 * of the card as BeforeUserCard, and sends the matching API request. Init must run before
 * OnClick_Ok, because the request reads the cached card. A successful request fades to black and
 * opens the shared enhance effect screen, while a failed one only logs.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSmithConfirm : UIDialog {
	[SerializeField]
	UILabel labelTitle;

	[SerializeField]
	UIPartsSmithEnhanceSelectLimitBreak uiPartsLimitBreak;
	[SerializeField]
	UILabel labelBeforeSkillLv;
	[SerializeField]
	UILabel labelAfterSkillLv;
	[SerializeField]
	UIWidget widgetSkill;
	[SerializeField]
	UIWidget widgetLimit;

	/// <summary>
	/// Init sets these from the skill-up or limit-break data, and OnClick_Ok reads both to build
	/// its request.
	/// </summary>
	uUserCard __userCard = null;
	CardData __cardData = null;

	//============================================================
	// CallBack Methods.
	//============================================================
	protected override IEnumerator Init() {

		// The branch picks which work data holds the target card: skillUpData for SkillEnhance,
		// limitBreakData for both limit-break types.
		if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.SkillEnhance ) {
			// スキル強化
			widgetLimit.gameObject.SetActive(false);
			widgetSkill.gameObject.SetActive(true);
			labelTitle.text = "スキル強化してもよろしいですか？";
			__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
			__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
			labelBeforeSkillLv.text = string.Format("{0}", __userCard.cardSkillLevel);
			// The after label is the current skill level plus one, for example 3 becomes 4;
			// OnClick_Ok sends the same value as selectSkillLevel.
			labelAfterSkillLv.text = string.Format("{0}", __userCard.cardSkillLevel + 1);
		} else if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak
			|| masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial ) {
			// 限界突破
			widgetLimit.gameObject.SetActive(true);
			widgetSkill.gameObject.SetActive(false);
			labelTitle.text = "限界突破してもよろしいですか？";
			__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
			__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);

			// For ByCard, upRank is the sum of each material card's EvolutionStep, so materials
			// with steps 1 and 2 give 3. Any other type uses a fixed rank of 1.
			int upRank = 0;
			if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard){
				for( int i = 0; i < masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Count; i++ ) {
					uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.materialUserCardIdList[i]);
					CardData data = masterDataManager.Instance.GetCardData(userCard.cardId);
					upRank += data.EvolutionStep;
				}
			} else {
				uiPartsLimitBreak.SetupStar(__cardData, 1);
				upRank = 1;
			}
			// SetupStar receives the computed rank after the branch, so in the non-ByCard path it
			// runs a second time with the same value of 1.
			uiPartsLimitBreak.SetupStar(__cardData, upRank);
		} else {
			LogHelper.Log("============設定おかしい");
		}

		yield return null;
	}

	public override void OnClick_BackButton() {
		base.OnClick_BackButton();
	}

	void OnClick_Ok() {
		// The card id is recorded for the animation data before any request is sent.
		masterDataManager.AnimationBlacksmithData.CardId = __userCard.cardId;

		APIAccessParameter apiAccessParameter = new APIAccessParameter();
		// Each branch clones the card into BeforeUserCard before sending its request, so the
		// pre-change state is kept apart from the card that the response updates.
		if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.SkillEnhance ) {
			// スキル強化

			masterDataManager.smithWork.skillUpData.BeforeUserCard = (uUserCard)__userCard.Clone();

			APIRequestCardSkillFusion cardSkillFusion = new APIRequestCardSkillFusion();
			cardSkillFusion.baseCard = __userCard.userCardId;
			cardSkillFusion.selectSkillLevel = __userCard.cardSkillLevel + 1;

			APIAgent.Instance.Access<APIResponseCardSkillFusion>(
				cardSkillFusion,
				res => {
					OnSuccess_CommandEnhance();
				},
				e => {
					OnFailed_CommandEnhance();
				} );

		} else if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak
					|| masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial ) {
			// 限界突破確認
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
			// The line above sets the process type to LimitBreak, so after confirming,
			// LimitBreakMaterial is no longer the current type. If the type is neither ByItem nor
			// ByCard, no request is sent.
			if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem) {
				masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)__userCard.Clone();
				APIRequestCardItemEvolution cardItemEvolution = new APIRequestCardItemEvolution();
				cardItemEvolution.baseCard = __userCard.userCardId;
				// The item route asks for exactly one step above the card's master-data
				// EvolutionStep.
				cardItemEvolution.selectEvolutionStep = __cardData.EvolutionStep + 1;

				APIAgent.Instance.Access<uCardItemEvolution>(
					cardItemEvolution,
					res => {
						OnSuccess_CommandEnhance();
					},
					e => {
						OnFailed_CommandEnhance();
					} );
			} else if(masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard) {

				int afterEvolutionStep;
				// The result is clamped to LastEvolutionStep: step 2 plus 3 additional steps with
				// a last step of 4 gives 4, while step 1 plus 2 gives 3.
				if (__cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep >= __cardData.LastEvolutionStep){
					afterEvolutionStep = __cardData.LastEvolutionStep;
				}
				else {
					afterEvolutionStep = __cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep;
				}

				APIRequestCardEvolution cardEvolution = new APIRequestCardEvolution();
				cardEvolution.baseCard = __userCard.userCardId;
				// Material user card ids are copied in list order into an object list for the
				// request.
				cardEvolution.useCardIds = new System.Collections.Generic.List<object>();
				foreach( int materialId in masterDataManager.smithWork.limitBreakData.materialUserCardIdList ) {
					cardEvolution.useCardIds.Add(materialId);
				}

				// Login休息で帰還後画面遷移させるために限界突破の対象となるカードユーザーIDを保持する
				masterDataManager.smithWork.CurrentUserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
				masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)__userCard.Clone();
				APIAgent.Instance.Access<APIResponseRequestCardEvolution>(
					cardEvolution,
					res => {
						OnSuccess_CommandEnhance();
					},
					e => {
						OnFailed_CommandEnhance();
					} );
			}

		}
	}
	
	/// <summary>
	/// The effect screen is requested only after the fade-out completes, and its callback does
	/// nothing.
	/// </summary>
	void OnSuccess_CommandEnhance() {
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () => {

			System.Action<UIScreenSmithCommonEnhanceEffect> callback = ( screen ) => { };
			
			RsGUIManager.ReqScreen<UIScreenSmithCommonEnhanceEffect>("UIScreenSmithCommonEnhanceEffect", true, false, false, callback);
		});
		
	}
	void OnFailed_CommandEnhance() {
		// 失敗時は演出画面へ遷移しない
		LogHelper.Log("============強化リクエスト失敗");
	}
}
