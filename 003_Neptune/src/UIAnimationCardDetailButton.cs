/*
 * Opens a detail popup for a card or item when clicked and records the choice in
 * masterDataManager.AnimationGachaData. The popup is UIPartsCardDetailStatus10 or
 * UIPartsItemDetailStatus, created under the "Camera" object at panel depth 100. When the popup
 * calls back, BootOut runs, and its completion destroys the popup object. isDestroy keeps that
 * callback from touching the popup after this component is gone.
 */
using System;
using UnityEngine;
using Neptune.Common;

/// <summary>
/// カードIDが設定されているモノ用の拡大ボタン(ガチャ演出用実装込み)
/// </summary>
public class UIAnimationCardDetailButton : AnimatorBase
{
	public int CardId;
	public masterDataManager.eAssetCategory AssetCategory;
	public bool IsCard;

	public int cardIndex;
	public bool IsCardNew;
	// NEWアイコンのゲームオブジェクト
	public GameObject newIconGacha;

	private GameObject _UIPartsObj;

	private bool isDestroy = false;

	private void OnDestroy(){
		isDestroy = true;
	}

	private void OnClick_DetailButton()
	{
		LogHelper.Log("GachaResult : " + CardId);
		// A CardId of zero or less does nothing and records nothing.
		if (CardId <= 0)
		{
			return;
		}

		// The shared animation data is filled before the popup is created.
		masterDataManager.AnimationGachaData.IsAnimationNow = true;
		masterDataManager.AnimationGachaData.newCardId = CardId;
		masterDataManager.AnimationGachaData.isCard = IsCard;
		masterDataManager.AnimationGachaData.useNewIcon = IsCardNew;

		GameObject parent = GameObject.Find("Camera");

		Debug.LogWarning("OnClick_DetailButton isCard = " + IsCard + " cat = " + AssetCategory + " id = " + CardId);

		if ( IsCard == true )
		{
			// The card path passes cardIndex, while the item path passes AssetCategory and CardId.
			_UIPartsObj = RsGUIManager.CreateUI<UIPartsCardDetailStatus10>("UIPartsCardDetailStatus10", parent).gameObject;
			_UIPartsObj.GetComponent<UIPanel>().depth = 100;
			UIPartsCardDetailStatus10 obj = _UIPartsObj.GetComponent<UIPartsCardDetailStatus10>();

			obj.BootAsNormal(CallBack, cardIndex);
		}
		else
		{
			// カード以外のアイコンを表示する
			_UIPartsObj = RsGUIManager.CreateUI<UIPartsItemDetailStatus>("UIPartsItemDetailStatus", parent).gameObject;
			_UIPartsObj.GetComponent<UIPanel>().depth = 100;
			UIPartsItemDetailStatus obj = _UIPartsObj.GetComponent<UIPartsItemDetailStatus>();

			obj.BootAsNormal( CallBack, AssetCategory, CardId );
		}
	}

	private void CallBack()
	{
		LogHelper.Log("AnimationGachaData CallBack 2:" + masterDataManager.AnimationGachaData.newCardId);
		
		if(isDestroy){
			return;
		}

		if ( IsCard == true )
		{
			var obj = _UIPartsObj.GetComponent<UIPartsCardDetailStatus10>();
			if(obj){
				obj.BootOut(CallBackStartAnimation);
			}
		}
		else
		{
			var obj = _UIPartsObj.GetComponent<UIPartsItemDetailStatus>();
			if(obj){
				obj.BootOut(CallBackStartAnimation);
			}
		}

		LogHelper.Log("AnimationGachaData CallBack:" + CardId);
	}

	private void CallBackStartAnimation()
	{
		// _UIPartsObj holds only the latest popup, so this destroys the one created by the most
		// recent click.
		UnityEngine.Object.Destroy(_UIPartsObj);
	}

	private void OnClick_CloseCardDetail()
	{
	}
}
