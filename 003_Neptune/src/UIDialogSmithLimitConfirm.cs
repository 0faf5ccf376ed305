/*
 * Confirms a limit break using smithWork.limitBreakData. Init points the before and after card
 * views at the base card and places one icon per material card in a grid. The confirm button sends
 * a card evolution request with the base card id and the material ids. On success it requests the
 * effect screen and then removes all dialogs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UIDialogSmithLimitConfirm
/// </summary>
public class UIDialogSmithLimitConfirm : UIDialog
{
	[SerializeField]
	private UIGrid gridUseCardList;
	[SerializeField]
	private Object iconprefab;
	[SerializeField]
	private GameObject Obj_LimitConfViewArea;

	[SerializeField]
	private UIViewCardSummary LimitViewCardBefore;
	[SerializeField]
	private UIViewCardEnhanceSummary LimitViewCardAfter ;

	[SerializeField]
	private UILabel Label_UseItemNum;

	[SerializeField]
	private UILabel Label_OwnedMana;
	[SerializeField]
	private UILabel Label_RequiredMana;

	[SerializeField]
	private UILabel Label_ResultLvMax;
	[SerializeField]
	private UIToggleGroup Toggle_ResultLimitStatus;

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override IEnumerator Init()
	{
			LimitBreakData limitBreakData = masterDataManager.smithWork.limitBreakData;
			uUserCard userCard = masterDataManager.Instance.GetUserCard(limitBreakData.userCardId);
			CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
			LimitViewCardBefore.UserCardId = limitBreakData.userCardId;
			LimitViewCardAfter.UserCardId = limitBreakData.userCardId;

			foreach (int _id in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
			{
				// The "as" cast gives null when iconprefab is not a GameObject. Each icon is
				// attached under the grid and bound to one material's user card id.
				GameObject go = Object.Instantiate(iconprefab) as GameObject;
				RsUtil.Attach(go, gridUseCardList.gameObject);
				UIPartsCardIcon icon = go.GetComponent<UIPartsCardIcon>();
				icon.UserCardId = _id;
			}
			// Asks the grid to lay out the icons that were just attached.
			gridUseCardList.repositionNow = true;
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// "OnClick_DoLimitButton" - callback
	/// </summary>
	private void OnClick_DoLimitButton(UIButtonTween _v)
	{
		CommandLimitBreak();
	}

	private void CommandLimitBreak()
	{
		APIRequestCardEvolution req = new APIRequestCardEvolution();
		req.baseCard = masterDataManager.smithWork.limitBreakData.userCardId;
		req.useCardIds = new List<object>();
		// The ints are boxed into the request's List<object> in the same order as the material
		// list.
		foreach (int c in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
		{
			req.useCardIds.Add(c);
		}


		APIAgent.Instance.Access(
			req,
			(APIResponseRequestCardEvolution res) => {
				this.OnSuccess_CommandLimitBreak();
			},
			(APIError e) => {
				this.OnFailed_CommandLimitBreak();
			});
	
	}

	private void OnSuccess_CommandLimitBreak()
	{
		// The effect screen is requested first, and then every open dialog, this one included, is
		// removed.
		RsGUIManager.ReqScreen("UIScreenSmithLimitBreakEffect", true, false, false, null);
		RsGUIManager.RemoveDialogAll();
	}

	private void OnFailed_CommandLimitBreak()
	{
	}

}
