/*
 * Totals the presents passed in by type, shows one summary row per type with a positive total,
 * then grows the window to fit the rows. The caller assigns presentList and then calls SetPresent
 * once. The totals live in fields that nothing resets, so a second call adds onto the first sums.
 * Back simply defers to the base dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPresentBoxReceiveBulkConfirm : UIDialog
{
	[SerializeField]
	public UIGrid uiGrid;

	private int chara;

	private int weapon;

	private int item;

	private int money;

	private int friendPoint;

	[SerializeField]
	public List<UIPartsPresent> presentList = new List<UIPartsPresent>();

	public UIDialogPresentBoxReceiveBulkConfirm()
	{
	}

	/// <summary>
	/// Sums each present's Num into the matching per-type field, and types outside the five cases
	/// are ignored. For example, two CHARA presents of 1 and 3 give chara 4 and one row showing 4
	/// with its unit suffix.
	/// </summary>
	public void SetPresent()
	{
		foreach (UIPartsPresent uIPartsPresent in this.presentList)
		{
			switch (uIPartsPresent.Type)
			{
			case UIPartsPresent.eType.CHARA:
				this.chara += uIPartsPresent.Num;
				break;
			case UIPartsPresent.eType.WEAPON:
				this.weapon += uIPartsPresent.Num;
				break;
			case UIPartsPresent.eType.ITEM:
				this.item += uIPartsPresent.Num;
				break;
			case UIPartsPresent.eType.MONEY:
				this.money += uIPartsPresent.Num;
				break;
			case UIPartsPresent.eType.FRIEND_POINT:
				this.friendPoint += uIPartsPresent.Num;
				break;
			}
		}
		// Types whose total is zero or less get no row.
		if (this.chara > 0)
		{
			UIPartsPresentReceiveBulkConfirm uIPartsPresentReceiveBulkConfirm = RsGUIManager.CreateUI<UIPartsPresentReceiveBulkConfirm>("UIPartsPresentReceiveBulkConfirm", this.uiGrid.gameObject, true);
			uIPartsPresentReceiveBulkConfirm.label.text = "キャラ";
			uIPartsPresentReceiveBulkConfirm.num.text = this.chara + "体";
		}
		if (this.weapon > 0)
		{
			UIPartsPresentReceiveBulkConfirm uIPartsPresentReceiveBulkConfirm2 = RsGUIManager.CreateUI<UIPartsPresentReceiveBulkConfirm>("UIPartsPresentReceiveBulkConfirm", this.uiGrid.gameObject, true);
			uIPartsPresentReceiveBulkConfirm2.label.text = "武具";
			uIPartsPresentReceiveBulkConfirm2.num.text = this.weapon + "個";
		}
		if (this.item > 0)
		{
			UIPartsPresentReceiveBulkConfirm uIPartsPresentReceiveBulkConfirm3 = RsGUIManager.CreateUI<UIPartsPresentReceiveBulkConfirm>("UIPartsPresentReceiveBulkConfirm", this.uiGrid.gameObject, true);
			uIPartsPresentReceiveBulkConfirm3.label.text = "アイテム";
			uIPartsPresentReceiveBulkConfirm3.num.text = this.item + "個";
		}
		if (this.money > 0)
		{
			UIPartsPresentReceiveBulkConfirm uIPartsPresentReceiveBulkConfirm4 = RsGUIManager.CreateUI<UIPartsPresentReceiveBulkConfirm>("UIPartsPresentReceiveBulkConfirm", this.uiGrid.gameObject, true);
			uIPartsPresentReceiveBulkConfirm4.label.text = "マナ";
			uIPartsPresentReceiveBulkConfirm4.num.text = this.money + "G";
		}
		if (this.friendPoint > 0)
		{
			UIPartsPresentReceiveBulkConfirm uIPartsPresentReceiveBulkConfirm5 = RsGUIManager.CreateUI<UIPartsPresentReceiveBulkConfirm>("UIPartsPresentReceiveBulkConfirm", this.uiGrid.gameObject, true);
			uIPartsPresentReceiveBulkConfirm5.label.text = "フレンドポイント";
			uIPartsPresentReceiveBulkConfirm5.num.text = this.friendPoint + "p";
		}
		// Reposition lays out the new rows before their count is read. The window sprite grows by
		// cellHeight times the grid's child count, so three rows at a cell height of 60 add 180.
		this.uiGrid.Reposition();
		base.transform.FindChild("Window").GetComponent<UISprite>().height += (int)(this.uiGrid.cellHeight * this.uiGrid.transform.childCount);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
