using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#if RS_DEBUG
using RsDebug;
#endif

public class UIScreenSubjugationRainbowOrb : UIScreen
{
	private UIPartsPocoSystem pocoSys;
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UICanvasWidgetBase canvas2;
	[SerializeField]
	private UIPanel MainPanel;
	[SerializeField]
	private UIPartsPocoSystem poco;
	[SerializeField]
	private UICompositeToggle Toggle_OrbMax;
	[SerializeField]
	private UICompositeToggle Toggle_OrbNow;
	[SerializeField]
	private UILabel Label_HaveOrb;
	[SerializeField]
	private UILabel Label_HaveOrbMax;
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	private UIPartsCommonBack commonBack;
	[SerializeField]
	private UIPanel footer_panel;
	[SerializeField]
	private GameObject Footer;
	[SerializeField]
	private UITexture bgTexture;
	[SerializeField]
	private UICompositeToggle orgToggle;
	[SerializeField]
	private UICompositeToggle buttonToggle;
	[SerializeField]
	private GameObject AnimPanel;

	[SerializeField]
	private GameObject Go_SR_New;
	[SerializeField]
	private GameObject Go_SSR_New;

	private int num = 0;

	private bool m_isClick = false;

	protected override IEnumerator Init()
	{
		if (RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk == false){
			RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop", true);
			InitFailed();
			yield break;
		}

		pocoSys = UIPartsPocoSystem.Create(Footer.gameObject);
		commonBack = UIPartsCommonBack.Create(Footer.gameObject, false);
		commonBack.ForceSetButton("Town/UIScreenMonsterSubjugationTop", 11);
		m_isClick = false;

		bool isBusy = true;
		
		List<APIRequestBase> reqList = new List<APIRequestBase>();
		List<object> shopIds = new List<object>(){
			16,
			17,
		};
		APIRequestShopList req1 = new APIRequestShopList();
		req1.shopType = 2;
		req1.shopIdList = shopIds;
		reqList.Add(req1);
		
		APIRequestShopNewInformation req2 = new APIRequestShopNewInformation();
		req2.placeIds = new List<object>();
		req2.placeIds.Add(5);
		req2.placeIds.Add(6);
		reqList.Add(req2);
		
		APIAgent.Instance.Access<uShopList>(reqList, delegate(uShopList res) {
			RsSingleton<UISupporter>.Instance.RaibowOrbSR = res.exchange.Find(x=>x.shopId == 16);
			RsSingleton<UISupporter>.Instance.RaibowOrbSSR = res.exchange.Find(x=>x.shopId == 17);
			isBusy = false;
		}, delegate(APIError e) {
			isBusy = false;
		});

		RsUtil.StartCoroutineSafe(this, SetOrbNum());

		while(isBusy){
			yield return null;
		}

		int _isSR = 0;
		int _isSSR = 0;
		if (RsSingleton<UISupporter>.Instance.RaibowOrbSR != null
			&& RsSingleton<UISupporter>.Instance.RaibowOrbSR.productList.Count > 0)
		{
			foreach (var product in RsSingleton<UISupporter>.Instance.RaibowOrbSR.productList)
			{

				_isSR = product.isNew;

				if (_isSR == 1)
				{
					break;
				}
			}
		}

		if (RsSingleton<UISupporter>.Instance.RaibowOrbSSR != null
			&& RsSingleton<UISupporter>.Instance.RaibowOrbSSR.productList.Count > 0)
		{
			foreach (var product in RsSingleton<UISupporter>.Instance.RaibowOrbSSR.productList)
			{

				_isSSR = product.isNew;

				if (_isSSR == 1)
				{
					break;
				}
			}
		}

		if (Go_SR_New != null)
		{
			Go_SR_New.SetActive(_isSR == 1);
		}

		if (Go_SSR_New != null)
		{
			Go_SSR_New.SetActive(_isSSR == 1);
		}

		yield return null;

		canvas.CanvasIn();
		canvas2.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		checkSubTutorial();

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}

	private void cb_UpdateOrbNum()
	{
		RsUtil.StartCoroutineSafe(this, SetOrbNum());
	}

	private IEnumerator SetOrbNum()
	{
		if (Label_HaveOrb != null) {
			Label_HaveOrb.text = "0/" + 999;
		}
		uUserItemListData uItemData = masterDataManager.Instance.GetUserItem (30);
				if (uItemData != null) {
			ItemData itemData = masterDataManager.Instance.GetItemData (uItemData.itemId);
						if (itemData != null && Label_HaveOrb != null) {
				Label_HaveOrb.text = string.Format ("{0:#,0}", uItemData.itemLife) + "/" + itemData.ItemLifeMax;
			}
				}

		int _isSR = 0;
		int _isSSR = 0;
		if (RsSingleton<UISupporter>.Instance.RaibowOrbSR != null
			&& RsSingleton<UISupporter>.Instance.RaibowOrbSR.productList.Count > 0)
		{
			foreach (var product in RsSingleton<UISupporter>.Instance.RaibowOrbSR.productList)
			{
				_isSR = product.isNew;

				if (_isSR == 1)
				{
					break;
				}
			}
		}

		if (RsSingleton<UISupporter>.Instance.RaibowOrbSSR != null
			&& RsSingleton<UISupporter>.Instance.RaibowOrbSSR.productList.Count > 0)
		{
			foreach (var product in RsSingleton<UISupporter>.Instance.RaibowOrbSSR.productList)
			{
				_isSSR = product.isNew;

				if (_isSSR == 1)
				{
					break;
				}
			}
		}

		if (Go_SR_New != null)
		{
			Go_SR_New.SetActive(_isSR == 1);
		}

		if (Go_SSR_New != null)
		{
			Go_SSR_New.SetActive(_isSSR == 1);
		}

		yield return null;
	}



	private void checkSubTutorial()
	{
	}

	private void cbSuccessForOrbExchangeInfo()
	{
		UIViewAssetSummary ua = this.gameObject.AddComponent<UIViewAssetSummary>();
		if (masterDataManager.Instance.UserOrbExchangeInfo.rewardList != null && masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0] != null)
		{
			ua.AssetCategoryId = masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0].assetCategoryId;
			ua.AssetValue = masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0].assetValue;
		}
		orgToggle.countValue = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.saveCount;
		int userAssetNum = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.userAssetNum;
		buttonToggle.booleanValue = userAssetNum > 0;
		if (userAssetNum > 0)
		{
			num = masterDataManager.Instance.UserOrbExchangeInfo.exchangeData.needAssetNumLast;
			if (masterDataManager.Instance.UserOrbExchangeInfo.exchangeData.needAssetNumLast > userAssetNum)
			{
				num = userAssetNum;
			}
		}
	}

	private void OnClick_Exchange()
	{
        APIRequestItemOrbExchange request = new APIRequestItemOrbExchange();
		request.saveNum = num;
		APIAgent.Instance.Access<uOrbExchange>(request, delegate(uOrbExchange res)
		{
			cbSuccessForOrbExchange();
		}, delegate(APIError e) {
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForOrbExchange()
	{
		masterDataManager.AnimationExchangeAUBEData.AlreadyAubeQuantity = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.saveCount;
		masterDataManager.AnimationExchangeAUBEData.SetAubeQuantity = num;
		if (masterDataManager.Instance.UserOrbExchange.rewardList != null && masterDataManager.Instance.UserOrbExchange.rewardList.Count > 0)
		{
			UIViewAssetSummary enti = this.gameObject.GetComponent<UIViewAssetSummary>();
			int cnt = 0;
			foreach (uOrbExchangeRewardData one2 in masterDataManager.Instance.UserOrbExchange.rewardList)
			{
				enti.AssetCategoryId = one2.assetCategoryId;
				enti.AssetValue = one2.assetValue;
				masterDataManager.AnimationExchangeAUBEData.OutItemMaterials[cnt] = enti.TextureMaterial;
				masterDataManager.AnimationExchangeAUBEData.IsOutItemNews[cnt] = false;
				cnt++;
			}
		}
		else
		{
			LogHelper.Log("===こちら2");
			masterDataManager.AnimationExchangeAUBEData.OutItemMaterial = null;
		}
		RsGUIManager.CameraFadeBlackOut(0.8f, delegate
		{
			RsGUIManager.HideBarrier(false);
			MainPanel.alpha = 0f;
			RsGUIManager.uiCamera.useMouse = false;
			RsGUIManager.uiCamera.useTouch = false;
			AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.EXCHANGE_AUBE, 0);
			AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.EXCHANGE_AUBE, cbFinishAnime);
		});
	}

	private void cbFinishAnime()
	{
		RsGUIManager.uiCamera.useMouse = true;
		RsGUIManager.uiCamera.useTouch = true;
		if (masterDataManager.Instance.UserOrbExchange.rewardList != null && masterDataManager.Instance.UserOrbExchange.rewardList.Count > 0)
		{
			UIViewAssetSummary ua = this.gameObject.GetComponent<UIViewAssetSummary>();
			ua.AssetCategoryId = masterDataManager.Instance.UserOrbExchange.rewardList[0].assetCategoryId;
			ua.AssetValue = masterDataManager.Instance.UserOrbExchange.rewardList[0].assetValue;
			UIAnimationGetItem animGetItem = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItemRecipe", AnimPanel, true);
			animGetItem.TMPro_TopText.text = ua.AssetName + "獲得!";
			animGetItem.TextureMaterial = ua.TextureMaterial;
			animGetItem.Texture = ua.TextureImage;
			animGetItem.AnimType = UIAnimationGetItem.eAnimType.AUBE;
			animGetItem.Callback = OnFinishAnimation;
			animGetItem.StartAnimation();
		}
		else
		{
			UIAnimationGetItem animGetItem2 = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItemRecipe", AnimPanel, true);
			animGetItem2.TMPro_TopText.text = string.Empty;
			animGetItem2.Label_CenterText.text = string.Empty;
			animGetItem2.Label_UnderText.text = string.Empty;
			animGetItem2.TextureMaterial = null;
			animGetItem2.PlaySound = false;
			animGetItem2.PlayParticle = false;
			animGetItem2.AnimType = UIAnimationGetItem.eAnimType.AUBE;
			animGetItem2.Callback = OnFinishAnimation;
			animGetItem2.StartAnimation();
		}
	}

	private void OnClick_Castle()
	{
		UIMonsterSubjugation.OnClick_Castle();
	}

	private void OnClick_HelpButton()
	{
		// ヘルプ説明
			UIDialogWebView.ShowDialog(string.Empty, "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section09", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}

	private void OnClick_NotesButton()
	{
		// ヘルプ説明
	    UIDialogWebView.ShowDialog(string.Empty, "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section09", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}

	private void OnClick_RainbowOrbHelp()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage");
		var sprites = new List<string>() { "UIParts/MonsSubjugation_Window_TowaRainbowOrb_01" };
		var isFinish = false;
		dialog.Boot(() => isFinish = true, sprites, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
	}

	private void OnFinishAnimation()
	{
		APIRequestItemOrbExchangeInfo request = new APIRequestItemOrbExchangeInfo();
		APIAgent.Instance.Access<uOrbExchangeInfo>(request, delegate(uOrbExchangeInfo res)
		{
			MainPanel.alpha = 1f;
			RsGUIManager.CameraFadeBlackIn(0.8f, delegate
			{
			});
			cbSuccessForOrbExchangeInfo();
		}, delegate(APIError e) {
			MainPanel.alpha = 1f;
			RsGUIManager.CameraFadeBlackIn(0.8f, delegate
			{
			});
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnClick_OrbExchangeSR()
	{
		if (m_isClick){
			return;
		}
		m_isClick = true;

		UIDilaogOrbExchangeArmorList dialog = RsGUIManager.ReqDialog<UIDilaogOrbExchangeArmorList>("MonsterSubjugation/UIDilaogOrbExchangeArmorList",true,(int x) =>
			{
				m_isClick = false;
			});

		dialog.ExchangeType = UIDilaogOrbExchangeArmorList.ORB_EXCHANGE_TYPE.SR;
		dialog.Callback = cb_UpdateOrbNum;
	}

	private void OnClick_OrbExchangeSSR()
	{
		if (m_isClick){
			return;
		}
		m_isClick = true;

		UIDilaogOrbExchangeArmorList dialog = RsGUIManager.ReqDialog<UIDilaogOrbExchangeArmorList>("MonsterSubjugation/UIDilaogOrbExchangeArmorList",true,(int x) =>
			{
				m_isClick = false;
			});

		dialog.ExchangeType = UIDilaogOrbExchangeArmorList.ORB_EXCHANGE_TYPE.SSR;
		dialog.Callback = cb_UpdateOrbNum;
	}
}
