/*
 * Drives a confirmation dialog for a raid gacha draw. SetView fills the labels from the held item
 * count and the gacha theme, picks a free, single or multi-draw layout, and sets isCanDo by
 * comparing the held count with price times multiCount. On confirm, the dialog either hands off to
 * an injected callback or sends a batched API request that plays the gacha. On success,
 * LoadAsyncCard and StartAnim run side by side and share loadNum and loadedCnt. The loader fills
 * masterDataManager.AnimationGachaData and starts asset loads; StartAnim waits for those loads,
 * then plays the animation take that ends in finishCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMonsterSubjugationGachaConfirm : UIDialog
{
	/// <summary>
	/// The stored callback is invoked only from cbFinishAnime, once the gacha animation take has
	/// finished.
	/// </summary>
	public void SetFinishCallback(Action callback)
	{
		this.finishCallback = callback;
	}

	/// <summary>
	/// Runs as a coroutine; the canvas animates in only after one frame has passed following the
	/// label setup.
	/// </summary>
	public IEnumerator SetView()
	{
		LogHelper.Log("RaidGacha : Confirm : SetView");
		LogHelper.Log("RaidGacha : Confirm : bFree : " + this.bFree);
		if (this.labelInnterText != null)
		{
			this.labelInnterText.text = this.innerText;
		}
		uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(this.itemId);
		// A missing user item record counts as zero held; this value feeds both the label and the
		// affordability check.
		int haveSoteNum = (userItemData == null) ? 0 : userItemData.itemLife;
		ItemData _itemData = masterDataManager.Instance.GetItemData(this.itemId);
		if (_itemData != null)
		{
			this.labelDStoneNum.text = string.Format("{0:#,0}", haveSoteNum);
		}
		// themeData is read only in the paid branches, so a free draw does not depend on it.
		GachaThemeData themeData = masterDataManager.Instance.GetGachaThemeData(this.gachaThemeId);
		if (this.bFree)
		{
			LogHelper.Log("RaidGacha : Confirm : 無料ガチャ");
			// Toggle index 0 is the free layout, 1 the single paid layout and 2 the multi-draw
			// layout.
			this.toggleWindow.SetIndexValue(0);
			this.labelUseStoneNum.text = "0";
			string caption = "無料ガチャをする";
			this.labelGachaNum_Back.text = caption;
			this.labelGachaNum.text = caption;
			if (this.objUseStoneNum)
			{
				this.objUseStoneNum.SetActive(false);
			}
			this.labelGachaNum.transform.localPosition = new Vector3(1f, 1f, 0f);
		}
		else
		{
			LogHelper.Log("RaidGacha : Confirm : 有料ガチャ");
			// A multiCount of 1 or less takes the single layout, but the price and affordability
			// below still multiply by multiCount.
			if (1 < this.multiCount)
			{
				LogHelper.Log("RaidGacha : Confirm : 複数連ガチャ");
				this.labelNotFreeTitle.text = string.Empty + themeData.GachaName + " " + this.multiCount + "連";
				string caption = this.multiCount + "連ガチャをする";
				this.labelGachaNum_Back.text = caption;
				this.labelGachaNum.text = caption;
				this.toggleWindow.SetIndexValue(2);
			}
			else
			{
				LogHelper.Log("RaidGacha : Confirm : 1連ガチャ");
				this.labelNotFreeTitle.text = string.Empty + themeData.GachaName;
				string caption = "ガチャをする";
				this.labelGachaNum_Back.text = caption;
				this.labelGachaNum.text = caption;
				this.toggleWindow.SetIndexValue(1);
			}
			// This is the price of one draw, for the ITEM price type of this theme.
			int stoneNum = masterDataManager.Instance.GetGachaThemePriceTypeData(this.gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.ITEM).Price;
			this.labelUseStoneNum.text = NumberDisp.Instance.ConvNum(this.multiCount * stoneNum, 3, false, false);
			// Example: holding 250 with a price of 30 and multiCount 10 gives 250 - 300 = -50, so
			// isCanDo is false; holding exactly 300 gives 0 and keeps it true.
			this.isCanDo = ((haveSoteNum - stoneNum * this.multiCount < 0) ? false : true);
		}
		yield return null;
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	/// <summary>
	/// closeCallback runs at once, while the base close waits until the fade-out has finished.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (this.closeCallback != null)
		{
			this.closeCallback();
		}
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// Waiting on the fade keeps the dialog from being closed while it is still animating out.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	private void OnClick_YesButton()
	{
		// Only paid draws are blocked; the notice is shown and the dialog stays open.
		if (!this.isCanDo && !this.bFree)
		{
			UIDialogMsg.ShowDialog(string.Empty, this.notice);
			return;
		}
		// When callback is set, the dialog hides itself by alpha and passes multiCount and 0, and
		// no request is sent from here.
		if (this.callback != null)
		{
			base.GetComponent<UIPanel>().alpha = 0f;
			this.callback(this.multiCount, 0);
			return;
		}
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		UIDialogLoadingConnect.SetIgnoreHide(true);
		List<APIRequestBase> apiRequests = new List<APIRequestBase>();
		APIRequestRaidGachaPlay requestRaidGacha = new APIRequestRaidGachaPlay();
		requestRaidGacha.gachaThemeId = this.gachaThemeId;
		// priceType and assetValue are fixed values; only gachaThemeId and playCount vary.
		requestRaidGacha.priceType = 1;
		requestRaidGacha.assetValue = 0;
		requestRaidGacha.playCount = this.multiCount;
		apiRequests.Add(requestRaidGacha);
		apiRequests.Add(new APIRequestCardList());
		apiRequests.Add(new APIRequestItemList());
		apiRequests.Add(new APIRequestUserStatus());
		apiRequests.Add(new APIRequestGachaRaid());
		APIRequestDatabaseUnityConst requestDatabaseUnityConst = new APIRequestDatabaseUnityConst();
		requestDatabaseUnityConst.unityKey = "gachaRaidSuffixWord";
		apiRequests.Add(requestDatabaseUnityConst);
		// LoadAsyncCard reads the hits from masterDataManager.Instance.GachaPlay, not from res.
		APIAgent.Instance.Access<uGachaPlay>(apiRequests, delegate(uGachaPlay res)
		{
			this.cbSuccessForGacha();
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
		// The panels are hidden and the barrier is moved behind nodeParent right after the request
		// is issued, without waiting for the response.
		this.GetComponent<UIPanel>().alpha = 0f;
		this.nodeParent.gameObject.GetComponent<UIPanel>().alpha = 0f;
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
		RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);
	}

	private void cbSuccessForGacha()
	{
		// Both coroutines start together; StartAnim blocks until the loader's asset callbacks
		// raise loadedCnt to loadNum.
		RsUtil.StartCoroutineSafe(this, this.LoadAsyncCard());
		RsUtil.StartCoroutineSafe(this, this.StartAnim());
	}

	private IEnumerator LoadAsyncCard()
	{
		// Each hit must add exactly one to loadedCnt, or StartAnim keeps waiting.
		this.loadNum = masterDataManager.Instance.GachaPlay.hitCard.Count;
		this.loadedCnt = 0;
		// Rarity comparison relies on enum ordering; item hits never raise maxCardRare.
		CardData.eCardRare maxCardRare = CardData.eCardRare.NONE;
		// A fresh 10-entry array replaces the previous draw's flags.
		masterDataManager.AnimationGachaData.IsOutCardNew = new bool[10];
		masterDataManager.AnimationGachaData.Clear();
		LogHelper.Log("RaidGacha : masterDataManager.Instance.GachaPlay.hitCard.Count : " + masterDataManager.Instance.GachaPlay.hitCard.Count);
		for (int j = 0; j < masterDataManager.Instance.GachaPlay.hitCard.Count; j++)
		{
			LogHelper.Log("RaidGacha : i : " + j);
			int extendRewardId = masterDataManager.Instance.GachaPlay.hitCard[j].extendRewardId;
			ExtendRewardData extendRewardData = UISupporter.GetExtendRewardGachaData(extendRewardId);
			if (extendRewardData == null)
			{
				LogHelper.LogError("illigal extend_reward_m, no exist extendRewardId = " + extendRewardId);
			}
			int itemID = extendRewardData.AssetValue;
			masterDataManager.AnimationGachaData.OutCardID[j] = itemID;
			masterDataManager.AnimationGachaData.AssetCategoryArray[j] = extendRewardData.AssetCategoryId;
			switch (extendRewardData.AssetCategoryId)
			{
			case masterDataManager.eAssetCategory.CARD:
			{
				LogHelper.Log("RaidGacha : CARD");
				CardData data = masterDataManager.Instance.GetCardData(itemID);
				if (data != null)
				{
					masterDataManager.AnimationGachaData.IsCardArray[j] = true;
					masterDataManager.AnimationGachaData.CardRarelityType[j] = data.Rare;
					LogHelper.Log("RaidGacha : cardData.Rare : " + data.Rare);
					masterDataManager.AnimationGachaData.IsOutCardNew[j] = ((0 < masterDataManager.Instance.GachaPlay.hitCard[j].newGetFlg) ? true : false);
					if (maxCardRare < data.Rare)
					{
						maxCardRare = data.Rare;
					}
					this.SetImageCard(j, itemID);
				}
				else
				{
					// With no card data no load is started, so the hit is counted here.
					this.loadedCnt++;
				}
				break;
			}
			default:
			{
				LogHelper.Log("RaidGacha : ITEM");
				ItemData data = masterDataManager.Instance.GetItemData(itemID);
				LogHelper.Log("RaidGacha : itemData.ItemSubCategory : " + data.ItemSubCategory);
				masterDataManager.AnimationGachaData.IsCardArray[j] = false;
				// The item's rarity is cast into the card rarity enum so that both kinds share one
				// array.
				masterDataManager.AnimationGachaData.CardRarelityType[j] = (CardData.eCardRare)data.Rare;
				masterDataManager.AnimationGachaData.IsOutCardNew[j] = false;
				this.SetImageItem(j, extendRewardData.AssetCategoryId, itemID);
				break;
			}
			}
		}
		masterDataManager.AnimationGachaData.MaxCardRare = maxCardRare;
		yield break;
	}

	public void SetIcon(bool dStone)
	{
		// true selects index 0 and false index 1, applied to each toggle that is assigned.
		int index = (!dStone) ? 1 : 0;
		if (this.toggleInnerIcon != null)
		{
			this.toggleInnerIcon.SetIndexValue(index);
		}
		if (this.toggleButtonIcon != null)
		{
			this.toggleButtonIcon.SetIndexValue(index);
		}
	}

	public void SetImageCard(int i, int assetValue)
	{
		// Card loads use only the material callback.
		AssetSupport.LoadAsync(null, masterDataManager.eAssetCategory.CARD, assetValue, null, null, delegate(Material x)
		{
			if (x != null)
			{
				masterDataManager.AnimationGachaData.OutCardMaterial[i] = x;
			}
			// Every callback counts toward loadedCnt, even with a null material.
			this.loadedCnt++;
		}, 0, true);
	}

	public void SetImageItem(int i, masterDataManager.eAssetCategory AssetCategoryId, int assetValue)
	{
		bool counted = false;
		// Only non-null assets count, so a hit whose texture and material both arrive null never
		// adds to loadedCnt.
		AssetSupport.LoadAsync(null, AssetCategoryId, assetValue, null, delegate(Texture2D x)
		{
			if (x != null)
			{
				masterDataManager.AnimationGachaData.OutCardTexture[i] = x;
				// An item may deliver both a texture and a material, but it adds to loadedCnt
				// only once.
				if (!counted)
				{
					counted = true;
					this.loadedCnt++;
				}
			}
		}, delegate(Material x)
		{
			if (x != null)
			{
				masterDataManager.AnimationGachaData.OutCardMaterial[i] = x;
				if (!counted)
				{
					counted = true;
					this.loadedCnt++;
				}
			}
		}, 0, true);
	}

	/// <summary>
	/// Fades the camera to black, waits for the asset loads, preloads the take, then plays it.
	/// </summary>
	private IEnumerator StartAnim()
	{
		bool black = false;
		// The flag set after the 0.8 fade lets the loop below wait until the screen is fully
		// black.
		RsGUIManager.CameraFadeBlackOut(0.8f, delegate
		{
			black = true;
		}, false);
		while (!black)
		{
			yield return null;
		}
		while (this.loadedCnt < this.loadNum)
		{
			yield return null;
		}
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		// The current screen is disabled before the animation scene takes over.
		RsGUIManager.currentScreen2.gameObject.SetActive(false);
		masterDataManager.AnimationGachaData.Times = this.multiCount;
		masterDataManager.AnimationGachaData.sceneId = 19;
		// IsGoldGacha is true only for the Gold type.
		masterDataManager.AnimationGachaData.IsGoldGacha = ((this.GachaType != UIDialogMonsterSubjugationGachaSelect.eGachaType.Gold) ? false : true);
		// The loading dialog covers only the first preload.
		UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, null);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA))
		{
			yield return null;
		}
		UIDialogLoadingConnect.HideDialog(true, false);
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, 0);
		// After InitializeStage the preload is started and awaited again before the take runs.
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, null);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA))
		{
			yield return null;
		}
		// cbFinishAnime runs when the take ends, but BackDialog is called right after the take
		// starts.
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, new Action(this.cbFinishAnime));
		RsGUIManager.BackDialog();
		yield break;
	}

	private void cbFinishAnime()
	{
		if (this.finishCallback != null)
		{
			this.finishCallback();
		}
	}

	[SerializeField]
	private UICompositeToggle toggleWindow;

	[SerializeField]
	private UILabel labelNotFreeTitle;

	[SerializeField]
	private UILabel labelInnterText;

	[SerializeField]
	private UILabel labelDStoneNum;

	[SerializeField]
	private UILabel labelUseStoneNum;

	[SerializeField]
	private GameObject objUseStoneNum;

	[SerializeField]
	private UILabel labelGachaNum;

	[SerializeField]
	private UILabel labelGachaNum_Back;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICompositeToggle toggleInnerIcon;

	[SerializeField]
	private UICompositeToggle toggleButtonIcon;

	/// <summary>
	/// Defaults to Silver; it only affects IsGoldGacha.
	/// </summary>
	public UIDialogMonsterSubjugationGachaSelect.eGachaType GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;

	/// <summary>
	/// Number of draws, used for the layout, the price, the request's playCount and the animation
	/// Times.
	/// </summary>
	public int multiCount;

	public bool bFree;

	/// <summary>
	/// Recomputed only by the paid branch of SetView, and ignored when bFree is set.
	/// </summary>
	public bool isCanDo = true;

	private Action finishCallback;

	public int gachaThemeId = 6;

	public int itemId = 33;

	public string innerText = "次元石所持数";

	public string notice = "次元石が足りません";

	[HideInInspector]
	public Action closeCallback;

	/// <summary>
	/// When set, this replaces the built-in API flow in OnClick_YesButton.
	/// </summary>
	[HideInInspector]
	public Action<int, int> callback;

	/// <summary>
	/// Set from the hit count in LoadAsyncCard and compared against loadedCnt in StartAnim.
	/// </summary>
	private int loadNum;

	/// <summary>
	/// Raised from asset load callbacks, or directly for cards with no data.
	/// </summary>
	private int loadedCnt;
}
