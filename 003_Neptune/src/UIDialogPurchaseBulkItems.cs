/*
 * Runs a dialog for buying a chosen number of one recovery item with red or blue crystals. Boot
 * must be called with the recovery type, crystal type and an optional callback, because Init waits
 * for IsBoot and then asks the server for the shop list and picks the matching product and its
 * crystal cost. The add, subtract and max handlers change m_buyNum, and SetBuyStatus refreshes the
 * labels; m_isClick blocks a second click until that refresh or a dialog answer ends. Confirming
 * sends the exchange, shows a result, reloads status and items, runs the callback and closes the
 * dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPurchaseBulkItems : UIDialog
{
	public enum RECOVERY_STATUS_TYPE
	{
		NONE = 0,
		AP = 1,
		BP = 2
	}

	public enum CRYSTAL_TYPE
	{
		NONE = 0,
		RED = 1,
		BLUE = 2
	}

	private int num_max = 999;
	
	[SerializeField]
	private UICanvasWidgetBase canvas;
	
	[SerializeField]
	private UICompositeToggle crystalToggle;
	
	[SerializeField]
	private UICompactToggle toggleAddButton;
	
	[SerializeField]
	private UICompactToggle toggleSubButton;
	
	[SerializeField]
	private UICompactToggle toggleAllButton;
	
	[SerializeField]
	private UILabel Label_BuyItemName;
	
	[SerializeField]
	private UILabel Label_BuyNum;
	
	[SerializeField]
	private UILabel Label_MaxText;
	
	[SerializeField]
	private UILabel Label_NeedCrystal;
	
	[SerializeField]
	private UILabel Label_HaveCrystal;
	
	private UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE m_statusType;
	
	private UIDialogPurchaseBulkItems.CRYSTAL_TYPE m_crystalType;
	
	/// <summary>
	/// Reads the balance of the selected crystal: BLUE reads crystalFree, while RED and NONE both
	/// read crystal.
	/// </summary>
	private int CrystalNum
	{
		get
		{
			if (this.m_crystalType == UIDialogPurchaseBulkItems.CRYSTAL_TYPE.BLUE)
			{
				return masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
			}
			return masterDataManager.Instance.UserStatus.playerInfo.crystal;
		}
	}
	
	private int num;
	
	private uShopListProductList m_Product;
	
	private int m_buyNum;
	
	private int m_needNum;
	
	private int m_needCrystalNum;
	
	private int resultNum;
	
	private string m_itemName;
	
	private int m_pattern;
	
	private int m_exchangeId;
	
	public bool IsBoot;
	
	private Action m_callback;

	private bool m_isClick;

	public void Boot(UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE _itemType, UIDialogPurchaseBulkItems.CRYSTAL_TYPE _crystalType, Action _callback = null)
	{
		// Init reads these three fields only after IsBoot is set, so they must all be assigned
		// before it.
		this.m_statusType = _itemType;
		this.m_crystalType = _crystalType;
		this.m_callback = _callback;
		this.IsBoot = true;
	}

	/// <summary>
	/// StartAutoPlay is paired with FinishAutoPlay in StartInitAnim. If the shop list request
	/// fails or no product matches, auto-play is finished and the dialog is closed.
	/// </summary>
	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// Boot may be called after the dialog starts, so Init yields each frame until it has been
		// called.
		while (!this.IsBoot)
		{
			yield return null;
		}
		string _itemName = string.Empty;
		int _assetValue = 0;
		// Only AP selects the first asset value; BP and NONE both take the second one.
		if (this.m_statusType == UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.AP)
		{
			_assetValue = 18;
		}
		else
		{
			_assetValue = 20;
		}
		ItemData _item = masterDataManager.Instance.GetItemData(_assetValue);
		_itemName = _item.ItemTitle;
		this.m_itemName = _itemName;
		uShopListData shop_list = null;
		bool _failed = false;
		List<object> shop_ids = new List<object>();
		shop_ids.Add(3);
		APIRequestShopList request = new APIRequestShopList();
		request.shopType = 2;
		request.shopIdList = shop_ids;
		// The success callback marks _failed when no product matched, so the wait loop below can
		// end in every case.
		APIAgent.Instance.Access<uShopList>(request, delegate(uShopList res)
		{
			shop_list = masterDataManager.Instance.GetShopListDataExchange();
			SetupProduct(shop_list, _assetValue);
			if (this.m_Product == null)
			{
				_failed = true;
			}
		}, delegate(APIError e)
		{
			_failed = true;
		}, null, false, false, false, false, -1, -1, 0f, false);
		while (this.m_Product == null && !_failed)
		{
			yield return null;
		}
		if (this.m_Product == null)
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			RsGUIManager.BackDialog(true, true);
			yield break;
		}
		this.m_needNum = 0;
		// Only the first entry whose category and value match the crystal type's integer value is
		// counted, because of the break; if none match, m_needNum stays 0.
		foreach (uShopListAssetData data in this.m_Product.needList)
		{
			if (data.assetCategoryId == 11 && data.assetValue == (int)this.m_crystalType)
			{
				this.m_needNum += data.assetNum;
				this.m_pattern = data.pattern;
				this.m_exchangeId = data.shopExchangeId;
				break;
			}
		}
		this.m_buyNum = 1;
		if (this.Label_BuyItemName != null)
		{
			this.Label_BuyItemName.text = _itemName + "を[ffff00]何個購入[-]しますか？";
		}
		if (this.crystalToggle != null)
		{
			// The toggle shows true for RED and false for BLUE or NONE.
			this.crystalToggle.booleanValue = (this.m_crystalType == UIDialogPurchaseBulkItems.CRYSTAL_TYPE.RED);
		}
		this.SetBuyStatus();
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	private void SetBuyStatus()
	{
		// Cost is unit price times count, e.g. 10 × 3 = 30.
		this.m_needCrystalNum = this.m_needNum * this.m_buyNum;
		if (this.Label_BuyNum != null)
		{
			this.Label_BuyNum.text = this.m_buyNum.ToString();
		}
		if (this.Label_NeedCrystal != null)
		{
			this.Label_NeedCrystal.text = this.m_needCrystalNum.ToString();
		}
		if (this.Label_HaveCrystal != null)
		{
			this.Label_HaveCrystal.text = this.CrystalNum.ToString();
		}
		// All three buttons are activated when the balance could pay for one more item: with a
		// cost of 10 and m_buyNum 2, a balance of 31 passes (31 > 30) but 30 does not.
		if (this.CrystalNum > this.m_needNum * (this.m_buyNum + 1))
		{
			this.toggleAddButton.actived = true;
			this.toggleAllButton.actived = true;
			this.toggleSubButton.actived = true;
		}
		this.resultNum = this.CrystalNum - this.m_needCrystalNum;
		// Clearing this flag ends the click guard taken by the button handlers.
		this.m_isClick = false;
	}

	private void SetupProduct(uShopListData shop_list, int _assetValue)
	{
		// The loop does not break, so when several products give the same item, the last match is
		// kept.
		for (int i = 0; i < shop_list.productList.Count; i++)
		{
			if (shop_list.productList[i].acquireList != null)
			{
				if (shop_list.productList[i].acquireList.Count != 0)
				{
					if (shop_list.productList[i].acquireList[0].assetCategoryId == 3)
					{
						if (shop_list.productList[i].acquireList[0].assetValue == _assetValue)
						{
							this.m_Product = shop_list.productList[i];
						}
					}
				}
			}
		}
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// Auto-play brackets the fade, and base.OnClick_BackButton runs only after the canvas has
		// faded out.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		base.OnClick_BackButton();
		yield break;
	}

	private void OnClick_SubItemNumButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		this.m_buyNum--;
		// Stops the count from dropping below 1.
		if (this.m_buyNum <= 1)
		{
			this.m_buyNum = 1;
		}
		this.SetBuyStatus();
	}

	private void OnClick_AddItemNumButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// The count is capped by how many items the balance can pay for and by 99: a balance of
		// 250 at a cost of 10 caps it at 25, and 2000 at 10 caps it at 99.
		int num = this.CrystalNum / this.m_needNum;
		if (num > 99)
		{
			num = 99;
		}
		// When the balance cannot pay for even one item, the guard is released here, because
		// SetBuyStatus is not reached to release it.
		if (num == 0)
		{
			this.m_isClick = false;
			return;
		}
		this.m_buyNum++;
		if (this.m_buyNum >= num)
		{
			this.m_buyNum = num;
		}
		this.SetBuyStatus();
	}

	private void OnClick_MaxItemNumButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// Uses the same cap as the add button and jumps straight to it.
		int num = this.CrystalNum / this.m_needNum;
		if (num > 99)
		{
			num = 99;
		}
		if (num == 0)
		{
			this.m_isClick = false;
			return;
		}
		this.m_buyNum = num;
		this.SetBuyStatus();
	}

	private void OnClick_ExecButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// m_isClick stays set through the fade-out and confirmation and is cleared only when the
		// user answers.
		RsUtil.StartCoroutineSafe(this, this.ExecFadeOut());
	}

	private IEnumerator ExecFadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		string _message = string.Format("[ffe400]{0}[-]を\n[ffe400]{1:#,0}個[-]購入しますか？", this.m_itemName, this.m_buyNum);
		// Yes sends the exchange; any other answer brings the dialog back through ExecCancel.
		UIDialogMsg _dialog = UIDialogMsg.ShowDialog(string.Empty, _message, UIDialog.CommandType.YesNo, delegate(int x)
		{
			if (x == RsCommandValue.OK)
			{
				this.ExecExchange();
			}
			else
			{
				this.ExecCancel();
			}
			this.m_isClick = false;
		}, false, UIScreen.Tag.None);
		_dialog.SetButtons("購入する", "キャンセル");
	}

	private void ExecExchange()
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		// The exchange request is sent together with a user status request in one batch.
		APIRequestShopExchange request = new APIRequestShopExchange();
		request.shopExchangeId = this.m_exchangeId;
		request.pattern = this.m_pattern;
		request.exchangeCnt = this.m_buyNum;
		list.Add(request);
		list.Add(new APIRequestUserStatus());
		APIAgent.Instance.Access<uRewardList>(list, delegate(uRewardList res)
		{
			// A response that carries an errorListKey is handled like a transport error: the
			// dialog is shown again.
			if (res.errorListKey != null)
			{
				LogHelper.Log("devx_log @@@@@ errorListKey : " + res.errorListKey);
				this.ExecCancel();
			}
			else
			{
				this.cbSuccessForShopExchange();
			}
		}, delegate(APIError e)
		{
			this.ExecCancel();
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForShopExchange()
	{
		LogHelper.Log("devx_log _____ Success Exchange");
		string _message = string.Format("[ffe400]{0}[-]を\n[ffe400]{1:#,0}個[-]購入しました", this.m_itemName, this.m_buyNum);
		// After the user closes the message, user status and the item list are fetched again, and
		// the dialog closes whether or not that fetch succeeds.
		UIDialogMsg.ShowDialog(string.Empty, _message, UIDialog.CommandType.OK, delegate(int x)
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			list.Add(new APIRequestUserStatus());
			list.Add(new APIRequestItemList());
			APIAgent.Instance.Access<uUserStatus>(list, delegate(uUserStatus res2)
			{
				this.cbSuccessForItemList();
			}, delegate(APIError e2)
			{
				this.cbErrorForItemList();
			}, false, false, false, false, -1, -1, 0f, false);
		});
	}

	private void cbSuccessForItemList()
	{
		// Only a successful reload runs the callback; cbErrorForItemList closes the dialog without
		// running it.
		if (this.m_callback != null)
		{
			this.m_callback();
		}
		RsGUIManager.BackDialog(true, true);
	}

	private void cbErrorForItemList()
	{
		RsGUIManager.BackDialog(true, true);
	}

	private void ExecCancel()
	{
		// The canvas was faded out before the confirmation, so it is shown again and faded in.
		this.canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}
}
