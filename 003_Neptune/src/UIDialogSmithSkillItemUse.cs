/*
 * Lets the player choose how many skill items to use, kept between 1 and hasNum. That count is
 * handed on to the skill enhance confirm dialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIDialogSmithSkillItemUse
/// </summary>
public class UIDialogSmithSkillItemUse : UIDialog
{
	[SerializeField]
	private UIViewItemSummary viewItemSummary;

	[SerializeField]
	private UILabel Label_ItemUseNum;

	public int useNum;
	public int hasNum;

	/// <summary>
	/// Sets the inventory type to SkillEnhance and opens the common item-use dialog; neither
	/// parameter is read.
	/// </summary>
	public static UIDialogSmithCommonItemUse ShowDialog(int _id, GameObject _current)
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.SkillEnhance;
		UIDialogSmithCommonItemUse dialog = RsGUIManager.ReqDialog<UIDialogSmithCommonItemUse>(
		"Smith/UIDialogSmithCommonItemUse", true, null);
		if (dialog)
		{
		}
		return dialog;
	}

	protected override IEnumerator Init()
	{
		viewItemSummary.ItemId = masterDataManager.smithWork.skillUpData.itemId;
		// hasNum is fixed at 10 here, so useNum stays in 1..10.
		hasNum = 10;
		useNum = 1;
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_CtrButton(UIButtonTween _v)
	{

		// commandValue 4 decreases the count and any other value increases it. At 1, a decrease
		// stays 1; at 10, an increase stays 10.
		if (_v.commandValue == 4)
		{
			useNum = (useNum - 1 < 1) ? 1 : useNum - 1;
		}
		else
		{
			useNum = (useNum + 1 > hasNum) ? hasNum : useNum + 1;
		}
		Label_ItemUseNum.text = useNum.ToString();
	}

	private void OnClick_ConfirmMove(UIButtonTween _v)
	{
		UIDialogSmithSkillEnhanceConfirm dialog = RsGUIManager.ReqDialog<UIDialogSmithSkillEnhanceConfirm>(
		"Smith/UIDialogSmithSkillEnhanceConfirm", true, null);
		// Stores the chosen count in skillUpData.itemNum, which the confirm dialog's Init shows.
		masterDataManager.smithWork.skillUpData.itemNum = useNum;
	}
}
