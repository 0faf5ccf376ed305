/*
 * Confirms using items for a limit break or a skill enhancement on the smithy's current card, with
 * the branch chosen by CurrentCardInventoryType. The plus and minus buttons move useNum within the
 * owned count, capped at 5, and update the after-preview. Confirming stores useNum in
 * limitBreakData and asks yes or no. For a limit break, a yes sends an evolution request; on
 * success the effect screen opens and every dialog is removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSmithCommonItemUse : UIDialog
{
	[SerializeField] private UIViewItemSummary viewItemSummary;

	[SerializeField] private UIViewEnhanceSimulationSummary simulationSummary;

	[SerializeField] private UICompactToggle Toggle_okButton;

	[SerializeField] private GameObject Obj_LimitConfViewArea;
	[SerializeField] private UIViewCardSummary LimitViewCardBefore;
	[SerializeField] private UIViewCardEnhanceSummary LimitViewCardAfter;
	
	[SerializeField] private GameObject Obj_SkillConfViewArea;
	[SerializeField] private UIViewCardSummary SkillViewCardBefore;
	[SerializeField] private UIViewCardEnhanceSummary SkillViewCardAfter;

	int useNum = 0;
	int useMaxNum = 0;
	int hasNum = 0;
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override IEnumerator Init () 
	{
		useNum = 0;
		useMaxNum = 5;

		Obj_LimitConfViewArea.SetActive(false);
		Obj_SkillConfViewArea.SetActive(false);
		
		switch(masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.LimitBreak:
				Obj_LimitConfViewArea.SetActive(true);
				Toggle_okButton.actived = true;
				// Item 5 is set only to read OwnedNum into hasNum; ApplyParam then replaces ItemId
				// with limitBreakData.itemId.
				viewItemSummary.ItemId = 5;
				
				// hasNum stays 0 on the skill-enhance path, so the clamp in OnClick_CtrButton
				// keeps useNum at 0 there.
				hasNum = viewItemSummary.OwnedNum;
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				Obj_SkillConfViewArea.SetActive(true);
				Toggle_okButton.actived = false;
				break;
		}
		
		ApplyParam();
		
		yield break;
	}

	void ApplyParam()
	{
		viewItemSummary.ItemId = masterDataManager.smithWork.limitBreakData.itemId;
		simulationSummary.AdditonalLevel = useNum;

		switch(masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.LimitBreak:
				LimitViewCardBefore.UserCardId = masterDataManager.smithWork.CurrentUserCardId;
				LimitViewCardAfter.UserCardId = masterDataManager.smithWork.CurrentUserCardId;
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				break;
		}

	}
	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	} 

	void OnClick_CtrButton(UIButtonTween _v)
	{
		// The upper bound is the smaller of hasNum and useMaxNum: with 3 owned, pressing +1 at
		// useNum 2 gives 3, and further presses stay at 3.
		useNum = Mathf.Clamp(useNum + _v.commandValue, 0 , Mathf.Min(hasNum,useMaxNum));

		simulationSummary.AdditonalLevel = useNum;
		
		uUserCard _userCard		= masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardId);
		CardData _cardData		= masterDataManager.Instance.GetCardData(_userCard.cardId);
		
		switch(masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.LimitBreak:
				// The preview changes only while the total stays at 5 or less: an EvolutionStep of
				// 3 allows a useNum of up to 2; beyond that the after-view keeps its last values.
				if ((useNum + _cardData.EvolutionStep) <= 5)
				{
					LimitViewCardAfter.LimitPlus  = useNum + _cardData.EvolutionStep;
					CardData _cardDataAfter 	= masterDataManager.Instance.GetCardDataEvolution(_cardData.CardSeriesId,LimitViewCardAfter.LimitPlus);
					LimitViewCardAfter.LevelMax   = _cardDataAfter.MaxLevel;
					Toggle_okButton.actived		= true;
				}
				break;

			case masterDataManager.ProcessType.SkillEnhance:
				Obj_SkillConfViewArea.SetActive(true);
				Toggle_okButton.actived = false;
				break;
		}

	} 
	
	void OnClick_ConfirmMove(UIButtonTween _v)
	{
		// Written before the yes/no prompt, so the value is stored even if the user answers no.
		masterDataManager.smithWork.limitBreakData.itemNum = useNum;
		
		switch(masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.LimitBreak:
				UIDialogMsg.ShowDialog( string.Empty, "限界突破します、よろしいですか？", UIDialog.CommandType.YesNo, 
				(int x)=>
				{
					if (x == RsCommandValue.OK)
					{
						CommandEnhanceLimit();
					}
				});
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				UIDialogMsg.ShowDialog( string.Empty, "スキル強化します、よろしいですか？", UIDialog.CommandType.YesNo, 
				(int x)=>
				{
					if (x == RsCommandValue.OK)
					{
						// A yes on this path goes straight to the skill-enhance effect screen
						// without sending any request from this dialog.
						OnSuccess_CommandEnhanceSkill();
					}
				});
				break;
		}
	}

	void CommandEnhanceLimit()
	{
		LimitBreakData _EnhanceLimit	= masterDataManager.smithWork.limitBreakData;
		uUserCard _baseCard				= masterDataManager.Instance.GetUserCard(_EnhanceLimit.userCardId);
		CardData _baseCardMaster		= masterDataManager.Instance.GetCardData(_baseCard.cardId);
		APIRequestCardItemEvolution _request= new APIRequestCardItemEvolution();
		// Only the user card id is sent; how many items were used reaches the rest of the program
		// only through limitBreakData.itemNum.
		_request.baseCard = _EnhanceLimit.userCardId;
		APIAgent.Instance.Access<uCardItemEvolution>(_request, (res)=> 
		{ 
			OnSuccess_CommandEnhanceLimit(); 
		},
		(error)=> 
		{ 
			OnFailed_CommandEnhanceLimit(); 
		});
	}

	void CommandEnhanceSkill()
	{
		SkillUpData _EnhanceSkill	= masterDataManager.smithWork.skillUpData;
		uUserCard _baseCard			= masterDataManager.Instance.GetUserCard(_EnhanceSkill.userCardId);

		APIRequestCardSkillFusion _request= new APIRequestCardSkillFusion();

		_request.baseCard = _EnhanceSkill.userCardId;
		
		APIAgent.Instance.Access<APIResponseCardSkillFusion>(_request, (res)=> 
		{ 
			OnSuccess_CommandEnhanceSkill(); 
		},
		(error)=> 
		{ 
			OnFailed_CommandEnhanceSkill(); 
		});
	}

	void OnSuccess_CommandEnhanceLimit()
	{
			// The effect screen is requested first, and then every dialog, this one included, is
			// removed.
			RsGUIManager.ReqScreen("UIScreenSmithLimitBreakEffect", true);
			RsGUIManager.RemoveDialogAll();
	}

	void OnFailed_CommandEnhanceLimit()
	{
		// Failure stays on this dialog without showing the effect screen.
		LogHelper.Log("OnFailed_CommandEnhanceLimit");
	}

	void OnSuccess_CommandEnhanceSkill()
	{
		LogHelper.Log("OnSuccess_CommandEnhanceSkill");

		RsGUIManager.ReqScreen("UIScreenSmithSkillEnhanceEffect", true);
		RsGUIManager.RemoveDialogAll();
	}

	void OnFailed_CommandEnhanceSkill()
	{
		LogHelper.Log("OnFailed_CommandEnhanceSkill");
		OnSuccess_CommandEnhanceSkill();
	}

}
