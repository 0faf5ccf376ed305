/*
 * Shows one recipe tier chosen by the opener, with its text and the number owned, and offers gacha
 * runs of 1 or 10. Each run button checks the owned count, closes this dialog and opens the
 * confirm dialog with the count, the type and the owned amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIDialogBlackMarketRecipeSelect : UIDialog {
	/// <summary>
	/// NONE is 0, so R through SSR are 1 to 4; NONE matches no case in ChangeViewRecipe.
	/// </summary>
	public enum eRecipeType
	{
		NONE = 0,
		R,
		RR,
		SR,
		SSR,
	};

	[SerializeField] private UILabel LabelTitle = null;
	[SerializeField] private UILabel LabelOwnLabel = null;
	[SerializeField] private UILabel LabelDescription = null;
	[SerializeField] private UILabel LabelOwnNum = null;
	[SerializeField] private UIPanel MainPanel = null;
	[SerializeField] private UICompositeToggle ToggleCBT = null;

	[SerializeField] private UILabel LabelRecipeTitle = null;
	[SerializeField] private UILabel LabelRecipeDescription = null;
	[SerializeField] private UILabel LabelOwnRecipeNum = null;

	[SerializeField] private UICanvasWidgetBase canvas;

	/// <summary>
	/// Owned recipe count read in ChangeViewRecipe; the run buttons check it and pass it on to the
	/// confirm dialog.
	/// </summary>
	private int m_HaveNum = 0;

	//どの券か
	public eRecipeType m_RecipeType = eRecipeType.R;

	protected override IEnumerator Init()
	{
		if(masterDataManager.Instance.IS_CBT)
		{
			ToggleCBT.booleanValue = false;

		}
		else
		{
			ToggleCBT.booleanValue = true;
		}

		yield return null;
		ChangeViewRecipe();
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>
	/// Uses BackDialog instead of the base back action. The run buttons call this before opening
	/// the confirm dialog, so the confirm replaces this one.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsGUIManager.BackDialog();
	}
	void ChangeViewRecipe()
	{
		// data stays null for NONE or for a tier the user owns none of, and both cases show 0.
		uUserItemListData data = null;
		switch(m_RecipeType)
		{
		case eRecipeType.R:
			LabelTitle.text = "R";
			LabelOwnLabel.text = "R";
			LabelDescription.text = "R以上の武具が獲得できる" +"\n"+ "お得なマシンです";
			data = masterDataManager.Instance.GetUserItem(60);

			LabelRecipeTitle.text = "Rレシピガチャ";
			LabelRecipeDescription.text = "R以上の武具を" + "\n" +"1個獲得出来ます";
			break;
		case eRecipeType.RR:
			LabelTitle.text = "RR";
			LabelOwnLabel.text = "RR";
			LabelDescription.text = "RR以上の武具が獲得できる" +"\n"+ "お得なマシンです";
			data = masterDataManager.Instance.GetUserItem(61);

			LabelRecipeTitle.text = "RRレシピガチャ";
			LabelRecipeDescription.text = "RR以上の武具を" + "\n" +"1個獲得出来ます";
			break;
		case eRecipeType.SR:
			LabelTitle.text = "SR";
			LabelOwnLabel.text = "SR";
			LabelDescription.text = "SR以上の武具が獲得できる" +"\n"+ "お得なマシンです";
			data = masterDataManager.Instance.GetUserItem(62);
			LabelRecipeTitle.text = "SRレシピガチャ";
			LabelRecipeDescription.text = "SR以上の武具を" + "\n" +"1個獲得出来ます";
			break;
		case eRecipeType.SSR:
			LabelTitle.text = "SSR";
			LabelOwnLabel.text = "SSR";
			LabelDescription.text = "SSR以上の武具が獲得できる" +"\n"+ "お得なマシンです";
			data = masterDataManager.Instance.GetUserItem(63);
			LabelRecipeTitle.text = "SSRレシピガチャ";
			LabelRecipeDescription.text = "SSR以上の武具を" + "\n" +"1個獲得出来ます";
			break;
		default:
			break;
		}
		if(null!=data)
		{
			// The [ffff00] and [-] tags color the number yellow in the label.
			LabelOwnNum.text = "[ffff00]"+ NumberDisp.Instance.ConvNumItem(data.itemLife, data.itemId) +"[-]"+" 枚";
			m_HaveNum = data.itemLife;
			LabelOwnRecipeNum.text = m_HaveNum.ToString();
		}
		else
		{
			LabelOwnNum.text = "[ffff00]"+ 0 +"[-]"+" 枚";
			m_HaveNum = 0;
			LabelOwnRecipeNum.text = m_HaveNum.ToString();
		}
	}

	//1回ガチャガチャ
	void OnClick_ChangeOneButton()
	{
		// With none owned nothing opens; the message appears only when IS_CBT is set.
		if(m_HaveNum < 1)
		{
			if(masterDataManager.Instance.IS_CBT)
			{
				UIDialogMsg.ShowDialog(string.Empty,
									   "レシピが足りません",
									   UIDialog.CommandType.OK);
			}
			return ;
		}
		OnClick_BackButton();
		UIDialogBlackMarketRecipeConfirm dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeConfirm>("BlackMarket/UIDialogBlackMarketRecipeConfirm");
		dlg.paramCount = 1;
		dlg.RecipeType = m_RecipeType;
		dlg.m_HaveNum = m_HaveNum;
	}
	//10回ガチャガチャ
	void OnClick_ChangeTenButton()
	{
		// With 7 owned, this button is refused while the single run is allowed. The message uses a
		// different dialog class depending on IS_CBT.
		if(m_HaveNum < 10)
		{
			if(masterDataManager.Instance.IS_CBT)
			{
				UIDialogMsg.ShowDialog(string.Empty,
									   "レシピが足りません",
									   UIDialog.CommandType.OK);
			}
			else
			{
				UIDialogMsgGacha.ShowDialog(string.Empty,
								   "レシピが足りません");
			}
			return ;
		}
		OnClick_BackButton();
		UIDialogBlackMarketRecipeConfirm dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeConfirm>("BlackMarket/UIDialogBlackMarketRecipeConfirm");
		dlg.paramCount = 10;
		dlg.RecipeType = m_RecipeType;
		dlg.m_HaveNum = m_HaveNum;
	}
}
