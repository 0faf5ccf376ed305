/*
 * Recipe top dialog. It shows how many recipes of each of the four tiers the user owns and opens
 * the history, list, per-tier select and help dialogs. The counts are read again on every reload.
 */
using UnityEngine;
using System.Collections;

public class UIDialogBlackMarketRecipeTop : UIDialog {
	
	[SerializeField] private UILabel RLabel = null;
	[SerializeField] private UILabel RRLabel = null;
	[SerializeField] private UILabel SRLabel = null;
	[SerializeField] private UILabel SSRLabel = null;

	[SerializeField] private GameObject ObjInfo = null;

	protected override IEnumerator Init()
	{
		SetViwa();
		yield break;
	}
	/// <summary>
	/// Counts are refreshed before the camera fades back in from black.
	/// </summary>
	protected override void OnReload()
	{
		SetViwa();
		RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL);
		base.OnReload();
	}
	/// <summary>
	/// Each tier is read with its own item id, and a tier the user owns none of shows 0枚.
	/// </summary>
	void SetViwa()
	{
		uUserItemListData Rdata = masterDataManager.Instance.GetUserItem(60);
		if(null!=Rdata)
			RLabel.text = Rdata.itemLife.ToString()+"枚";
		else
			RLabel.text = "0枚";
		
		uUserItemListData RRdata = masterDataManager.Instance.GetUserItem(61);
		if(null!=RRdata)
			RRLabel.text = RRdata.itemLife.ToString()+"枚";
		else
			RRLabel.text = "0枚";
		
		uUserItemListData SRdata = masterDataManager.Instance.GetUserItem(62);
		if(null!=SRdata)
			SRLabel.text = SRdata.itemLife.ToString()+"枚";
		else
			SRLabel.text = "0枚";

		uUserItemListData SSRdata = masterDataManager.Instance.GetUserItem(63);
		if(null!=SSRdata)
			SSRLabel.text = SSRdata.itemLife.ToString()+"枚";
		else
			SSRLabel.text = "0枚";

	}
	
	public override void OnClick_BackButton()
	{
		// The footer face is hidden before the base back action runs.
		RsGUIManager.ShowFace(false, UIFace.FACE_TYPE.Footer);
		base.OnClick_BackButton();
	}

	//券交換履歴
	void OnClick_HistoryButton()
	{
		UIDialogBlackMarketHistory dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketHistory>
		("BlackMarket/UIDialogBlackMarketHistory");
		dlg.m_Type = UIDialogBlackMarketHistory.eBlackMarketHistoryType.RECIPE;
	}

	//武具リスト
	void OnClick_RecipeListButton()
	{
		RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketRecipeList");
	}
	//Rレシピガチャ選択画面
	void OnClick_RRecipeSelectButton()
	{
		UIDialogBlackMarketRecipeSelect dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect");
		dlg.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.R;
	}
	//RRレシピガチャ選択画面
	void OnClick_RRRecipeSelectButton()
	{
		UIDialogBlackMarketRecipeSelect dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect");
		dlg.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.RR;
	}
	//SRレシピガチャ選択画面
	void OnClick_SRRecipeSelectButton()
	{
		UIDialogBlackMarketRecipeSelect dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect");
		dlg.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.SR;
	}
	//SSRレシピガチャ選択画面
	void OnClick_SSRRecipeSelectButton()
	{
		UIDialogBlackMarketRecipeSelect dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect");
		dlg.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.SSR;
	}

	//ヘルプ開く
	void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("レシピについて","help/HelpView/?helpId=19&isWebViewLaunch=1",UIDialog.CommandType.OK);
	}

	/// <summary>
	/// The info panel is only shown and hidden, with no other state.
	/// </summary>
	void OnClick_InfoButton()
	{
		ObjInfo.SetActive(true);
	}
	void OnClick_InfoBlack()
	{
		ObjInfo.SetActive(false);
	}

}
