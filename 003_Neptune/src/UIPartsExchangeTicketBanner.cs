/*
 * Builds one exchange ticket banner and an optional foldable list of ticket shops beneath it. Boot
 * waits for ExchangeBannerData and loads the banner material. When isList is 1, it creates a list
 * item for each positive shop id and routes that item's click to OnClick_BannerButton. It then
 * grows the inner sprite, repositions the table and sets panel depths relative to Panel_Parent.
 * Clicking the banner either folds or unfolds the list with scale and alpha tweens, or opens the
 * ticket item dialog straight away for the first shop. m_isClick blocks a second opening until the
 * dialog closes; the new icon follows the isNew flags in UISupporter.ExchangeTicketShopList.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIPartsExchangeTicketBanner : MonoBehaviour
{
	[SerializeField]
	private UITexture Tex_Banner;

	[SerializeField]
	private GameObject Go_NewIcon;

	[SerializeField]
	private UILabel Label_Month;

	[SerializeField]
	private GameObject Go_LimitBadge;

	[SerializeField]
	private UILabel Label_LimitBadge;

	[SerializeField]
	private UIPanel Panel_LargeList;

	[SerializeField]
	private GameObject Go_SmallList;

	[SerializeField]
	private UIPanel Panel_SmallList;

	[SerializeField]
	private UISprite Sprite_Inner;

	[SerializeField]
	private UITable Table_InnerList;

	/// <summary>
	/// Flipped only after the fold tween's wait has ended.
	/// </summary>
	private bool m_isOpen;

	/// <summary>
	/// True while an exchange dialog opened from this banner is open, and false again once Boot
	/// completes.
	/// </summary>
	private bool m_isClick;

	[HideInInspector]
	public APIExchangeTicketShopData ExchangeBannerData;

	[HideInInspector]
	public UITable Table_Parent;

	/// <summary>
	/// Must be assigned before Boot reaches the depth step whenever either list panel exists.
	/// </summary>
	[HideInInspector]
	public UIPanel Panel_Parent;

	public IEnumerator Boot()
	{
		// Polls once per frame until the creator assigns the data.
		while (this.ExchangeBannerData == null)
		{
			yield return null;
		}
		yield return RsSingleton<RsAssetManager>.Instance.LoadExchangeTicketBannerAsync(this.ExchangeBannerData.bannerId, delegate(Material x)
		{
			this.Tex_Banner.material = x;
		});
		// With no shops or no cost types, Boot stops here: no items are created and the icon,
		// month, badge and depths are left as they are.
		if (this.ExchangeBannerData.shopIdList == null || this.ExchangeBannerData.shopIdList.Count <= 0 || this.ExchangeBannerData.costTypeList == null || this.ExchangeBannerData.costTypeList.Count <= 0)
		{
			this.m_isClick = false;
			yield break;
		}
		int addHeight = 0;
		bool isNew = false;
		for (int i = 0; i < this.ExchangeBannerData.shopIdList.Count; i++)
		{
			// costTypeList and newPlaceIdList are read with the same index as shopIdList, so they
			// must be at least as long. The new-mark check below runs for every index, including
			// skipped ones.
			if (this.ExchangeBannerData.shopIdList[i] > 0 && this.ExchangeBannerData.isList == 1)
			{
				UIPartsExchangeTicketListItem item = RsGUIManager.CreateUI<UIPartsExchangeTicketListItem>("BlackMarket/UIPartsExchangeTicketListItem", this.Table_InnerList.gameObject, true);
				item.Boot(this.ExchangeBannerData.bannerId, this.ExchangeBannerData.shopIdList[i], this.ExchangeBannerData.costTypeList[i], this.ExchangeBannerData.newPlaceIdList[i], this.ExchangeBannerData.isKira == 1, this.ExchangeBannerData.isSpJob == 1);
				item.Button_Banner.CallbackOnClick.Add(new EventDelegate(this, "OnClick_BannerButton", new object[]
				{
					item,
					this.ExchangeBannerData.shopIdList[i],
					this.ExchangeBannerData.costTypeList[i]
				}));
				// The index counts skipped entries too: indexes 0, 1 and 2 add 104, 107 and 110,
				// for a total of 321.
				addHeight += 104 + i * 3;
			}
			// Stops searching at the first new product found in any listed shop.
			if (!isNew)
			{
				foreach (uShopListData current in RsSingleton<UISupporter>.Instance.ExchangeTicketShopList)
				{
					if (current.shopId == this.ExchangeBannerData.shopIdList[i])
					{
						foreach (uShopListProductList current2 in current.productList)
						{
							if (current2.isNew == 1)
							{
								isNew = true;
								break;
							}
						}
					}
					if (isNew)
					{
						break;
					}
				}
			}
		}
		yield return null;
		if (this.Go_NewIcon != null)
		{
			this.Go_NewIcon.SetActive(isNew);
		}
		if (this.Label_Month != null)
		{
			// A month number of 0 hides the label.
			if (this.ExchangeBannerData.monthNum == 0)
			{
				this.Label_Month.gameObject.SetActive(false);
			}
			else
			{
				this.Label_Month.gameObject.SetActive(true);
				this.Label_Month.text = string.Format("{0}", this.ExchangeBannerData.monthNum);
			}
		}
		if (this.Go_LimitBadge != null && this.Label_LimitBadge != null)
		{
			if (RsUtil.IsNullOrEmpty(this.ExchangeBannerData.limitText))
			{
				this.Go_LimitBadge.SetActive(false);
			}
			else
			{
				this.Go_LimitBadge.SetActive(true);
				this.Label_LimitBadge.text = this.ExchangeBannerData.limitText;
			}
		}
		if (this.Sprite_Inner != null)
		{
			this.Sprite_Inner.height += addHeight;
		}
		yield return null;
		if (this.Table_InnerList != null)
		{
			// Runs one frame after the items were created and the sprite was resized.
			this.Table_InnerList.Reposition();
		}
		if (this.Panel_LargeList != null)
		{
			// With a parent depth of 10, the large list gets 10 and the small list 9.
			this.Panel_LargeList.depth = this.Panel_Parent.depth;
		}
		if (this.Panel_SmallList != null)
		{
			this.Panel_SmallList.depth = this.Panel_Parent.depth - 1;
		}
		this.m_isClick = false;
	}

	/// <summary>
	/// The arguments come from the object array bound in Boot: the item, its shop id and its cost
	/// type.
	/// </summary>
	private void OnClick_BannerButton(UIPartsExchangeTicketListItem _parts, int _shopId, int _costNum)
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		RsSingleton<UISupporter>.Instance.ExchangeTicketId = _parts.BannerId;
		RsSingleton<UISupporter>.Instance.ExchangeTicketShopId = _shopId;
		RsSingleton<UISupporter>.Instance.ExchangeTicketCostType = _costNum;
		RsSingleton<UISupporter>.Instance.IsExchangeKira = _parts.IsKira;
		RsSingleton<UISupporter>.Instance.IsExchangeJob = _parts.IsSpJob;
		RsSingleton<UISupporter>.Instance.ExchangeTicketItemId = _parts.ItemId;
		RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum = _parts.TicketNum;
		// Closing the dialog clears the click guard and refreshes the banner's new icon; the
		// dialog's Callback is set to the item's UpdateTicketNum so the row can refresh its own
		// count.
		UIDialogExchangeTicketItemList uIDialogExchangeTicketItemList = RsGUIManager.ReqDialog<UIDialogExchangeTicketItemList>("BlackMarket/UIDialogExchangeTicketItemList", true, delegate(int x)
		{
			this.m_isClick = false;
			this.UpdateNewIcon();
		}, null);
		uIDialogExchangeTicketItemList.Callback = new Action(_parts.UpdateTicketNum);
	}

	private void UpdateNewIcon()
	{
		// Runs only while the icon is visible, so this can turn the icon off but never back on.
		if (this.Go_NewIcon != null && this.Go_NewIcon.activeSelf)
		{
			bool active = false;
			for (int i = 0; i < this.ExchangeBannerData.shopIdList.Count; i++)
			{
				if (!active)
				{
					foreach (uShopListData current in RsSingleton<UISupporter>.Instance.ExchangeTicketShopList)
					{
						if (current.shopId == this.ExchangeBannerData.shopIdList[i])
						{
							foreach (uShopListProductList current2 in current.productList)
							{
								if (current2.isNew == 1)
								{
									active = true;
									break;
								}
							}
						}
						if (active)
						{
							break;
						}
					}
				}
			}
			this.Go_NewIcon.SetActive(active);
		}
	}

	private void OnClick_ButtonScaleFolder()
	{
		if (this.m_isClick)
		{
			return;
		}
		// A list banner folds or unfolds; any other banner opens the dialog directly for the shop
		// and cost type at index 0.
		if (this.ExchangeBannerData.isList == 1)
		{
			if (!this.m_isOpen)
			{
				this.StartScaleTween(0.01f, 1f);
				this.StartAlphaTween(0.01f, 1f);
			}
			else
			{
				this.StartScaleTween(1f, 0.01f);
				this.StartAlphaTween(1f, 0.01f);
			}
			RsUtil.StartCoroutineSafe(this, this.co_WaitTween());
		}
		else
		{
			this.m_isClick = true;
			RsSingleton<UISupporter>.Instance.ExchangeTicketId = this.ExchangeBannerData.bannerId;
			RsSingleton<UISupporter>.Instance.ExchangeTicketShopId = this.ExchangeBannerData.shopIdList[0];
			RsSingleton<UISupporter>.Instance.ExchangeTicketCostType = this.ExchangeBannerData.costTypeList[0];
			RsSingleton<UISupporter>.Instance.IsExchangeKira = (this.ExchangeBannerData.isKira == 1);
			RsSingleton<UISupporter>.Instance.IsExchangeJob = (this.ExchangeBannerData.isSpJob == 1);
			int ticketItemId = 0;
			// Only the first shop with a matching id is searched, and later products overwrite
			// earlier ones; if products need items 5 and then 7, the id is 7.
			foreach (uShopListData shop in RsSingleton<UISupporter>.Instance.ExchangeTicketShopList)
			{
				if (shop.shopId == RsSingleton<UISupporter>.Instance.ExchangeTicketShopId)
				{
					foreach (uShopListProductList product in shop.productList)
					{
						if (product.needList != null && product.needList.Count > 0)
						{
							ticketItemId = product.needList[0].assetValue;
						}
					}
					break;
				}
			}
			RsSingleton<UISupporter>.Instance.ExchangeTicketItemId = ticketItemId;
			int ticketCount = 0;
			if (ticketItemId != 0)
			{
				// The count stays 0 when no ticket item is found or the user holds none.
				uUserItemListData userItem = masterDataManager.Instance.GetUserItem(ticketItemId);
				if (userItem != null)
				{
					ticketCount = userItem.itemLife;
				}
			}
			RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum = ticketCount;
			UIDialogExchangeTicketItemList uIDialogExchangeTicketItemList = RsGUIManager.ReqDialog<UIDialogExchangeTicketItemList>("BlackMarket/UIDialogExchangeTicketItemList", true, delegate(int x)
			{
				this.m_isClick = false;
				this.UpdateNewIcon();
			}, null);
		}
	}

	/// <summary>
	/// Keeps Table_Parent enabled for 0.31 seconds, just past the 0.3-second tweens, plus one more
	/// frame so it lays out throughout; it then disables the table and records the new open state.
	/// </summary>
	private IEnumerator co_WaitTween()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		if (this.Table_Parent != null)
		{
			this.Table_Parent.enabled = true;
		}
		yield return new WaitForSeconds(0.31f);
		yield return null;
		if (this.Table_Parent != null)
		{
			this.Table_Parent.enabled = false;
		}
		this.m_isOpen = !this.m_isOpen;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	private void StartScaleTween(float _from, float _to)
	{
		// Only the Y scale changes, and folding targets 0.01 rather than 0.
		this.Go_SmallList.transform.localScale = new Vector3(1f, _from, 1f);
		string tweenName = "ScaleTo__" + this.Go_SmallList.name;
		// Stopping the named tween first lets a new click restart the animation from _from.
		iTween.StopByName(this.Go_SmallList, tweenName);
		iTween.ScaleTo(this.Go_SmallList, iTween.Hash(new object[]
		{
			"name",
			tweenName,
			"y",
			_to,
			"time",
			0.3f
		}));
	}

	private void StartAlphaTween(float _from, float _to)
	{
		this.Panel_SmallList.alpha = _from;
		string tweenName = "ValueTo__" + this.Panel_SmallList.name;
		// The value tween runs on this object, so iTween's onupdate message reaches OnUpdateAlpha
		// below.
		iTween.StopByName(base.gameObject, tweenName);
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"name",
			tweenName,
			"from",
			_from,
			"to",
			_to,
			"time",
			0.3f,
			"onupdate",
			"OnUpdateAlpha"
		}));
	}

	/// <summary>
	/// Each alpha step also repositions the parent table so the banners below follow the list's
	/// changing height.
	/// </summary>
	private void OnUpdateAlpha(float _a)
	{
		this.Panel_SmallList.alpha = _a;
		if (this.Table_Parent != null)
		{
			this.Table_Parent.Reposition();
		}
	}
}
