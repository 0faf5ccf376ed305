/*
 * Shows the black market's top-level exchange menu, which hands off to other dialogs. Init snaps
 * the canvas in before the dialog is shown, and OnShown then starts the fade-in together with the
 * first-visit check. The full moon and skill stone buttons open the same item list dialog, each
 * setting its own exchange type. The crystal button fills an exchange dialog with fixed names,
 * rates and current crystal totals, then calls SetView. The back button waits for the canvas
 * fade-out before running the base back handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//--------------UIDialogBlackMarketItemExchange--------------

/// ブラックマーケットダイヤログ.
public class UIDialogBlackMarketItemExchange : UIDialog {

	//パーツ
	[SerializeField]
	UICanvasWidgetBase canvas;

	int shopExchangeId = -1;
	int prizeReceiveFlg;
	int oneNeedNum;
	uUserItemListData payUserData;
	ItemData getItemData;
	
	
	protected override IEnumerator Init()
	{
		//最初の見せ方
		canvas.CanvasIn();
		yield return null;
	}
	
	
	/// <summary>
	/// Shown this instance.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown ();

		// Both coroutines start in the same frame, so the first-visit check runs alongside the
		// fade-in rather than after it.
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, OpenFirstWindow());
		LogHelper.Log("FirstAction : OpenFirstWindow");

	}
	
	/// <summary>
	/// 初回起動時に開く画面
	/// </summary>
	/// <returns>The first window.</returns>
	IEnumerator OpenFirstWindow()
	{
		LogHelper.Log("FirstAction : OpenFirstWindow");

		// The save flag starts false, so this branch runs on the first opening only. The flag is
		// set and Save is called at once so that later openings skip it.
		if(!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstBlackMarketExchange)
		{
			RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstBlackMarketExchange = true;
			RsSingleton<SaveDataManager>.Instance.Save();
			yield break;

		}
		
	}
	
	/// <summary>
	/// 所持数の表示用文字列を取得
	/// </summary>
	/// <returns>The item num text.</returns>
	/// <param name="data">Data.</param>
	string GetItemNum(uUserItemListData data)
	{
		// A null data object means the item is not held, so the text stays "0". A count under 1000
		// is printed as is and 1000 or more becomes "999+". For example, 999 gives "999" and 1000
		// gives "999+".
		string countText = "0";
		if(data != null)
		{
			if(data.itemLife < 1000)
			{
				countText = data.itemLife.ToString();
			}
			else
			{
				countText = "999+";
			}
		}
		return countText;
	}
	
	/// <summary>
	/// Raises the back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}
	
	/// <summary>
	/// クローズ処理
	/// </summary>
	IEnumerator FadeOut()
	{
		// Yielding on the fade-out coroutine delays the base back handling until the animation
		// ends, so the dialog is not removed mid-fade.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 満月の欠片交換ボタンを押した時
	/// </summary>
	void OnClick_FullMoon()
	{
		UIDialogBlackMarketItemExchangeList itemExchangeList = RsGUIManager.ReqDialog<UIDialogBlackMarketItemExchangeList> ("BlackMarket/UIDialogBlackMarketItemExchangeList");

		// Only this exchange type, assigned before SetView, differs from OnClick_SkillStone. Both
		// buttons request the same list dialog.
		itemExchangeList.showItemType = UIDialogBlackMarketItemExchangeList.ExchangeType.RR_FULLMOON;
		itemExchangeList.SetView ();
	}
	
	/// <summary>
	/// スキル石交換ボタンを押した時
	/// </summary>
	void OnClick_SkillStone()
	{
		UIDialogBlackMarketItemExchangeList itemExchangeList = RsGUIManager.ReqDialog<UIDialogBlackMarketItemExchangeList> ("BlackMarket/UIDialogBlackMarketItemExchangeList");
		
		itemExchangeList.showItemType = UIDialogBlackMarketItemExchangeList.ExchangeType.RR_SKILLSTONE;
		itemExchangeList.SetView ();
	}

	/// <summary>
	/// クリスタル交換ボタンを押した時
	/// </summary>
	void OnClick_Crystal()
	{
		UIDialogBlackMarketExchange itemExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange> ("BlackMarket/UIDialogBlackMarketExchange");

		itemExchange.TitleName = "レッドクリスタルを交換する";
		itemExchange.UseItemName = "レッドクリスタル";
		itemExchange.GetItemName = "ブルークリスタル";
		itemExchange.ChangeLimitNum = 0;
		itemExchange.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
		itemExchange.shopExchangeId = 901;
		itemExchange.prizeReceiveFlg = 0;

		// If UserStatus is null, userdata is null and both totals fall back to 0.
		uUserStatusData userdata = masterDataManager.Instance.UserStatus ==  null ? null :  masterDataManager.Instance.UserStatus.playerInfo;
		// Mathf.Max keeps the displayed totals at 0 or above. For example, a crystal value of -5
		// is passed as 0.
		itemExchange.UseItemBeforeTotalNum = Mathf.Max( 0, userdata == null ? 0 : userdata.crystal );

		itemExchange.GetItemBeforeTotalNum = Mathf.Max( 0, userdata == null ? 0 : userdata.crystalFree );
		// These fixed counts hand the dialog an exchange of one spent item for three received.
		itemExchange.UseItemNum = 1;
		itemExchange.GetItemNum = 3;
		itemExchange.useItemId = 1;
		itemExchange.getItemId = 2;
		itemExchange.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;
		itemExchange.callback = null;
		itemExchange.SetView ();
	}
}
