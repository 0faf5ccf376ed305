/*
 * Recipe gacha screen that shows the counts of three user items on the R, SR and SSR labels and
 * opens a recipe select dialog for each rarity. Init starts the BGM, adds the shared parts and a
 * back button, fills the labels through SetViwa and starts a marquee after a delay. SetViwa runs
 * again on reload, whenever a recipe dialog closes, and when the recipe animation ends. StartAnime
 * fills the shared AnimationGachaData from the GachaPlay hit cards, loading one card image at a
 * time. It then preloads and plays the recipe take, and cbFinishAnime exits the stage and brings
 * the panel back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using NGUI.Meter;

using Master;

public class UIScreenGachaRecipe : UIScreen
{

	[SerializeField]
	UILabel RLabel;
	[SerializeField]
	UILabel SRLabel;
	[SerializeField]
	UILabel SSRLabel;

	[SerializeField]
	UILabel labelmsgMarquee;		// マーキーテキスト

	[SerializeField]
	UIScrollStringFont scrollString;

	/// <summary>
	/// Back-button parts created in Init.
	/// </summary>
	private UIPartsCommonBack commonBack;

	protected override System.Collections.IEnumerator Init()
	{
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM015, 2.0f, true, 1.0f);

		UIPartsPocoSystem.Create(this);

		SetViwa ();

		// 戻るボタン
		commonBack = UIPartsCommonBack.Create (this);

		RsUtil.StartCoroutineSafe(this, StartMarquee());

		yield break;
	}

	private IEnumerator StartMarquee()
	{
		// The marquee waits 1.5 seconds. The label text changes only when the message exists, but
		// the scroll restarts either way.
		yield return new WaitForSeconds (1.5f);

		// マーキー設定
		SimpleMessageData msgdata = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_GACHA_RACIPE");
		if (msgdata != null) {
			labelmsgMarquee.text = msgdata.Message;
		}
		scrollString.ReStart ();
	}
	//----------------------------------------------------------------------------	 
	protected override void OnShown()
	{
		base.OnShown();

		// The tutorial talk runs only when TutorialManager reports that the recipe sub-tutorial
		// should start.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GACHA_RECIPE))
		{
			SubTutorialTalk();
		}
	}
	//----------------------------------------------------------------------------	
	protected override void OnReload()
	{
		SetViwa ();
		// Labels are refreshed before the screen fades in from black.
		RsGUIManager.CameraFadeBlackIn (0.8f,null,false);
		base.OnReload ();
	}
	//----------------------------------------------------------------------------	
	// 表示更新
	private void SetViwa()
	{
		uUserItemListData data = null;
		// Labels show items 60, 62 and 63. A missing item shows "0" instead of a formatted count.
		data = masterDataManager.Instance.GetUserItem (60);
		if( data != null ){
			RLabel.text = NumberDisp.Instance.ConvNumItem (data.itemLife, data.itemId);
		}else{
			RLabel.text = "0";
		}

		data = masterDataManager.Instance.GetUserItem (62);
		if( data != null ){
			SRLabel.text = NumberDisp.Instance.ConvNumItem (data.itemLife, data.itemId)   ;
		}else{
			SRLabel.text = "0";
		}

		data = masterDataManager.Instance.GetUserItem (63);
		if( data != null ){
			SSRLabel.text = NumberDisp.Instance.ConvNumItem (data.itemLife, data.itemId);
		}else{
			SSRLabel.text= "0";
		}		
	}
	/// <summary>
	/// レアレシピガチャダイアログ表示
	/// </summary>
	void OnClick_RecipeSelectButton (){
		// Closing the dialog refreshes the counts. The recipe type is set on the returned dialog
		// right after the request.
		UIDialogBlackMarketRecipeSelect recipe_dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect", true, (int _v) => { SetViwa(); });
		recipe_dialog.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.R; 
	}
	/// <summary>
	/// 超レアレシピガチャダイアログ表示
	/// </summary>
	void OnClick_SRRecipeSelectButton (){
		UIDialogBlackMarketRecipeSelect recipe_dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect", true, (int _v) => { SetViwa(); });
		recipe_dialog.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.SR; 
	}
	/// <summary>
	/// 高レアレシピガチャダイアログ表示
	/// </summary>
	void OnClick_SSRRecipeSelectButton (){
		UIDialogBlackMarketRecipeSelect recipe_dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketRecipeSelect>("BlackMarket/UIDialogBlackMarketRecipeSelect", true, (int _v) => { SetViwa(); });
		recipe_dialog.m_RecipeType = UIDialogBlackMarketRecipeSelect.eRecipeType.SSR;
	}
	/// <summary>
	/// ヘルプボタン
	/// </summary>
	void OnClick_Help()
	{
		UIDialogWebView.ShowDialog( "レアガチャ", "simpleView/Index?page=RecipeGachaDetail&isWebViewLaunch=1" , UIDialog.CommandType.OK , null , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE );
	}
	/// <summary>
	/// 詳細ボタン
	/// </summary>
	void OnClick_Detail()
	{
		// Same page as the help button, under a different title.
		UIDialogWebView.ShowDialog( "詳細", "simpleView/Index?page=RecipeGachaDetail&isWebViewLaunch=1" , UIDialog.CommandType.OK , null , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE );
	}
	/// <summary>
	/// ガチャトップ
	/// </summary>
	void OnClick_GachaTop()
	{
		RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false, null);
	}
	// チュートリアル専用
	private void SubTutorialTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);
		
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform,"evt_talk_tutorial_001");
		
		RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_RECIPE_GACHA_001",(x) => {
			
			// チュートリアル終了
			TutorialManager.SUB_TUTORIAL_ID key = TutorialManager.SUB_TUTORIAL_ID.GACHA_RECIPE;
			// Reports the sub-tutorial as finished when the talk closes, with an empty completion
			// callback.
			RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(key, ()=> { });
			
		}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true,false);	
	}
	/// <summary>
	/// カードアニメーション
	/// </summary>
	/// <returns>The anime.</returns>
	public IEnumerator StartAnime()
	{
		bool isBlack = false;
		int cnt = 0;

		CardData.eCardRare MaxCardRare = CardData.eCardRare.NONE;
		// Covers at most ten cards, and fewer when the server returned fewer.
		for (int i = 0; i < 10 && i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++) {
			//実際は外部連動やサーバースクリプトの時間調整ミス等で,hitCardの数がずれてくることもたまにある
			
			int CardId = UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[i].extendRewardId).AssetValue;
			CardData cardData = masterDataManager.Instance.GetCardData(CardId);

			// Slot i of the shared animation arrays receives this card's id, new flag, presence
			// flag and rarity.
			masterDataManager.AnimationGachaData.OutCardID [i] = CardId;
			masterDataManager.AnimationGachaData.IsOutCardNew [i] = (masterDataManager.Instance.GachaPlay.hitCard [i].newGetFlg > 0) ? true : false;
			masterDataManager.AnimationGachaData.IsCardArray [i] = true;
			masterDataManager.AnimationGachaData.CardRarelityType [i] = cardData.Rare;

			// Tracks the highest rarity by enum order, starting from NONE.
			if(MaxCardRare < cardData.Rare){
				MaxCardRare = cardData.Rare;
			}

			bool isLoaded = false;
			// The loop waits for isLoaded before advancing, so the captured i still equals this
			// card's slot when the callback stores the material.
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(CardId, null,  (Material x) => {
				masterDataManager.AnimationGachaData.OutCardMaterial [i] = x; 
				cnt++;
				isLoaded = true;
			}, true);
			while (!isLoaded) {
				yield return null;
			}
		}
		// 全部読み込まれてから
		while (cnt < Mathf.Min(10, masterDataManager.Instance.GachaPlay.hitCard.Count)) {
			yield return null;
		}

		masterDataManager.AnimationGachaData.MaxCardRare = MaxCardRare;

		// The recipe take must finish preloading before the stage is initialized.
		AnimatorManager.PreLoadInit (AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE)) {
			yield return null;
		}
		
		
		// 最初のアニメ切り替え
		AnimatorManager.InitializeStage (AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE, 0);
		// The connecting indicator is hidden before the animation starts.
		APIAgent.Instance.ForceHideConnectingIndicator ();
		
		// アニメ
		AnimatorManager.ExecuteTake (AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE, cbFinishAnime);
		
		RsGUIManager.CameraFadeBlackOut (0.8f, () => {
			//今のままでは, 一瞬見えてしまう箇所があるため, 見えない箇所から始める.(アビス参照)
			GetComponent<UIPanel> ().alpha = 0.000001f;
			isBlack = true;
		});
		
		// StartAnime returns only after the fade to black, with the panel nearly transparent.
		while(!isBlack)
		{ 
			yield return null;
		}
	}
	/// <summary>
	/// Refreshes the counts and exits the stage, then fades to black, restores panel alpha and
	/// fades back in.
	/// </summary>
	void cbFinishAnime()
	{
		SetViwa(); 
		AnimatorManager.ExitStage (AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE);
		
		RsGUIManager.CameraFadeBlackOut (0.8f, () => {
			GetComponent<UIPanel> ().alpha = 1.0f;
			RsGUIManager.CameraFadeBlackIn (0.8f,null,false); 
		});
	}
}
