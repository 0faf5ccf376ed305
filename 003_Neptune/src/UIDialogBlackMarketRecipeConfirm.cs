/*
 * Asks for confirmation before spending recipes and then plays the recipe gacha. The opening
 * dialog sets RecipeType, paramCount and m_HaveNum, which ChangeViewRecipe turns into the recipe
 * name, the prompt and the before and after counts. OK maps the type to a gacha theme id and an
 * animation rarity, then sends the play request together with card, item and user status
 * refreshes. On success it starts the recipe screen's animation and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIDialogBlackMarketRecipeConfirm : UIDialog {
	//レシピが何枚あったか
	[SerializeField]private UILabel labelRecipeNumBefore = null;
	//レシピを使用した後はいくつ残るか
	[SerializeField]private UILabel labelRecipeNumAfter = null;
	//レシピ名
	[SerializeField]private UILabel labelRecipeName = null;

	//フリー交換か有料交換か
	[SerializeField] private	UICompositeToggle			ToggleFree	= null;
	//資料版か製品版料金か
	[SerializeField] private	UICompositeToggle			ToggleCBT	= null;

	[SerializeField] private	UILabel		LabelConfirmText	= null;

	//ガチャタイプ
	public UIDialogBlackMarketRecipeSelect.eRecipeType RecipeType;
	//ガチャ回数
	public int GachaNum;
	//フリー交換か通常交換か
	public bool bFree;
	//トークン交換時に交換可能か
	public bool isCanDo;

	/// <summary>
	/// Recipe count owned when the dialog opened, copied in by the opening dialog and used only for
	/// the labels.
	/// </summary>
	public int m_HaveNum = 0;

	[SerializeField] private UICanvasWidgetBase canvas;

	[HideInInspector]
	public int paramCount = 0;

	/// <summary>
	/// ToggleCBT is true when IS_CBT is false. The one-frame wait comes before the fields set by
	/// the opener are read.
	/// </summary>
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
	/// A type that matches no case leaves the name and prompt labels unchanged, but the counts are
	/// still written.
	/// </summary>
	private void ChangeViewRecipe()
	{
		switch(RecipeType)
		{
		case UIDialogBlackMarketRecipeSelect.eRecipeType.R:
			labelRecipeName.text = "Rレシピ";
			LabelConfirmText.text = "Rレシピを"+paramCount.ToString()+"枚使用します"+"\n"+"よろしいですか？";
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.RR:
			labelRecipeName.text = "RRレシピ";
			LabelConfirmText.text = "RRレシピを"+paramCount.ToString()+"枚使用します"+"\n"+"よろしいですか？";
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.SR:
			labelRecipeName.text = "SRレシピ";
			LabelConfirmText.text = "SRレシピを"+paramCount.ToString()+"枚使用します"+"\n"+"よろしいですか？";
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.SSR:
			labelRecipeName.text = "SSRレシピ";
			LabelConfirmText.text = "SSRレシピを"+paramCount.ToString()+"枚使用します"+"\n"+"よろしいですか？";
			break;
		default:
			break;
		}
		labelRecipeNumBefore.text = m_HaveNum.ToString("N0");
		// With 12 owned and paramCount 10, the labels read 12 and 2. N0 formats with no decimals
		// and with group separators.
		labelRecipeNumAfter.text = (m_HaveNum - paramCount).ToString("N0");
	}

	//OKを押したらガチャ実行
	void OnClick_OkButton()
	{
		APIAccessParameter param = new APIAccessParameter();

		// Each type has its own theme id, and its animator rarity is stored on masterDataManager
		// for the later animation.
		switch(RecipeType)
		{
		case UIDialogBlackMarketRecipeSelect.eRecipeType.R:
			param.m_nGachaThemeId = 2;
			masterDataManager.AnimatorBlackMarketRecipeData.Rarity = AnimatorBlackMarketRecipe.RarityType.R;
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.RR:
			param.m_nGachaThemeId = 3;
			masterDataManager.AnimatorBlackMarketRecipeData.Rarity = AnimatorBlackMarketRecipe.RarityType.RR;
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.SR:
			param.m_nGachaThemeId = 4;
			masterDataManager.AnimatorBlackMarketRecipeData.Rarity = AnimatorBlackMarketRecipe.RarityType.SR;
			break;
		case UIDialogBlackMarketRecipeSelect.eRecipeType.SSR:
			param.m_nGachaThemeId = 5;
			masterDataManager.AnimatorBlackMarketRecipeData.Rarity = AnimatorBlackMarketRecipe.RarityType.SSR;
			break;
		}
		masterDataManager.AnimationGachaData.Times = paramCount;
		// The indicator is shown at once rather than waiting for the API call's own timing.
		APIAgent.Instance.ForceShowConnectingIndicator(1f, 0f);

		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(
			new APIRequestGachaPlay()
			{
				gachaThemeId = param.m_nGachaThemeId,
				priceType = 1,
				assetValue = 0,
				playCount = paramCount
			}
		);
		requestList.Add(new APIRequestCardList());
		requestList.Add(new APIRequestItemList());
		requestList.Add(new APIRequestUserStatus());

		// Access is used here, not AccessHidden; only the success path continues, and an error
		// leaves this dialog open.
		APIAgent.Instance.Access<uGachaPlay>(requestList, (uGachaPlay res) => cbSuccessForRecipe(), (APIError e) => cbErrorForRecipe());
	}

	private void cbSuccessForRecipe()
	{
		// The animation starts only if the current secondary screen carries a UIScreenGachaRecipe;
		// the dialog closes either way.
		UIScreenGachaRecipe RecipeScreen = RsGUIManager.currentScreen2.GetComponent<UIScreenGachaRecipe>();

		if(null!=RecipeScreen)
		{
			RsUtil.StartCoroutineSafe(RecipeScreen, RecipeScreen.StartAnime());
		}

		OnClick_BackButton();
	}

	private void cbErrorForRecipe()
	{
	}
}
