/*
 * Shows an AP or BP recovery item with its owned count and lets the player choose how many to use.
 * Setting ItemId reads the item's master and user data and takes the current point value from the
 * matching bar. When the player owns the item it fills the use-count popup and the before and
 * after points; when none are owned it shows the not-owned text and the shop button. UseNumChanged
 * recomputes useNum from the popup, OnClick_Recovery sends the recovery and invokes mCallBack on
 * success, and OnClick_Shop re-reads the bar and reapplies when its dialog closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewItemRecoverySummary : MonoBehaviour {
	[SerializeField]
	protected UITexture textureIcon;
	[SerializeField]
	protected UILabel labelName;
	[SerializeField]
	protected UILabel labelDescription;
	[SerializeField]
	protected UILabel labelOwnedNum;
	[SerializeField]
	protected UIPopupList popupListUseNum;
	[SerializeField]
	protected GameObject objectPointGroup;
	[SerializeField]
	protected UILabel labelRecoveryText;
	[SerializeField]
	protected UILabel labelBeforePointNum;
	[SerializeField]
	protected UILabel labelAfterPointNum;
	[SerializeField]
	protected GameObject objectNotOwnedText;
	[SerializeField]
	protected GameObject objectUseButton;
	[SerializeField]
	protected GameObject objectShopButton;
	public UIPartsAPBar APBar;
	public UIPartsBPBar BPBar;

	public delegate void RecoveryClick();

	private int itemId;
	public int ItemId
	{
		get {
			return itemId;
		}
		set{
			itemId = value;
			ApplyParam();
		}
	}
	
	private int nowPoint;

	private int useNum = 1;

	/// <summary>
	/// Invoked after a successful recovery request; it may be left null.
	/// </summary>
	public RecoveryClick mCallBack;

	private void ApplyParam()
	{
		ItemData data = masterDataManager.Instance.GetItemData(ItemId);
		uUserItemListData dataList = masterDataManager.Instance.GetUserItem(ItemId);
		// EffectTarget 1 selects the AP bar, and any other value selects the BP bar.
		if(data.EffectTarget == 1)
		{
			if(APBar)
			{
				APBar.gameObject.SetActive(true);
			}
			nowPoint = (int)APBar.APBar.Value;
		}
		else
		{
			if(BPBar)
			{
				BPBar.gameObject.SetActive(true);
			}
			nowPoint = (int)BPBar.BPBar.Value;
		}

		// アイコン
		if (textureIcon) {
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync (ItemId, delegate(Texture2D x) {
				textureIcon.mainTexture = x;
			});
		}
		// アイテム名
		if (labelName) {
			labelName.text = data.ItemTitle;
		}
		// アイテム説明
		if (labelDescription) {
			labelDescription.text = data.ItemDescription;
		}
		// 所持数
		if (labelOwnedNum) {
			labelOwnedNum.text = (dataList != null ? dataList.itemLife : 0).ToString();
		}
		if(dataList != null && dataList.itemLife>0)
		{
			if(objectPointGroup)
			{
				objectPointGroup.SetActive(true);
			}
			if(objectNotOwnedText)
			{
				objectNotOwnedText.SetActive(false);
			}
			if(popupListUseNum)
			{
				popupListUseNum.Clear();

				popupListUseNum.AddItem("1つ使用します");
				// Entries run from 1 up to the owned count and stop at the first count whose total
				// would pass 100. With nowPoint 70, EffectValue 10 and 5 owned, 2 gives 90, 3
				// gives 100, and 4 gives 110 and stops, so the list holds 1 to 3. One use is
				// always offered.
				for(int i = 2 ; i<= dataList.itemLife;i++)
				{
					if(nowPoint + (i * data.EffectValue) > 100)
					{
						break;
					}
					popupListUseNum.AddItem(i + "つ使用します");
				}
				popupListUseNum.value = "1つ使用します";
				useNum = 1;
			}
			if(labelRecoveryText)
			{
				labelRecoveryText.text = data.EffectTarget == 1 ? "AP":"BP";
			}
			if(labelBeforePointNum)
			{
				labelBeforePointNum.text = nowPoint.ToString();
			}
			if(labelAfterPointNum)
			{	
				// The shown result is capped at 100.
				labelAfterPointNum.text = Mathf.Min(nowPoint + (useNum * data.EffectValue) ,100).ToString();
			}
			if(objectUseButton)
			{
				objectUseButton.SetActive(true);
			}
			if(objectShopButton)
			{
				objectShopButton.SetActive(false);
			}
		}
		else
		{
			if(objectPointGroup)
			{
				objectPointGroup.SetActive(false);
			}
			if(objectNotOwnedText)
			{
				objectNotOwnedText.SetActive(true);
			}
			if(objectUseButton)
			{
				objectUseButton.SetActive(false);
			}
			if(objectShopButton)
			{
				objectShopButton.SetActive(true);
			}
		}
	}

	private void UseNumChanged()
	{
		// Reads UIPopupList.current, so it must run from the popup's change notification. The
		// entry's position plus one is the count, which relies on entries being added in order
		// from 1.
		useNum = UIPopupList.current.items.IndexOf(UIPopupList.current.value) + 1;
		LogHelper.Log("itemIndex = " + useNum);

		if(labelAfterPointNum)
		{	
			labelAfterPointNum.text = Mathf.Min(nowPoint + (useNum * masterDataManager.Instance.GetItemData(ItemId).EffectValue) ,100).ToString();
		}
	}

	private void OnClick_Recovery()
	{
		LogHelper.Log("OnClick_BPRecovery");
		
		List<APIRequestBase> list = new List<APIRequestBase>();
		
		APIRequestItemRecovery apiRequest = new APIRequestItemRecovery();
		apiRequest.itemId = itemId;
		apiRequest.itemNum = useNum;
		list.Add(apiRequest);
		
		// The user status request is sent in the same batch as the recovery request.
		APIRequestUserStatus apiRequest2 = new APIRequestUserStatus();
		list.Add(apiRequest2);
		
		APIAgent.Instance.Access<APIResponseItemRecovery>(
			list,
			delegate(APIResponseItemRecovery res){ SuccessRecovery(); },
			delegate(APIError error){ ErrorRecovery(); });
	}
	
	private void SuccessRecovery()
	{
		if(mCallBack != null)
		{
			mCallBack();
		}
	}
	
	private void ErrorRecovery()
	{
		
	}

	// 「ショップへ行く」ボタン
	private void OnClick_Shop()
	{
		LogHelper.Log("OnClick_Shop");

		UIDialogMsg.ShowDialog( string.Empty , "ショップ出来ていたら後で繋げます", UIDialog.CommandType.OK,delegate(int x) { 
			if(masterDataManager.Instance.GetItemData(ItemId).EffectTarget == 1)
			{
				APBar.ReRead();
			}
			else
			{
				BPBar.ReRead();
			}
		    // Re-reading the bar first makes ApplyParam pick up a fresh point value.
		    ApplyParam (); 
		});
	}
}
