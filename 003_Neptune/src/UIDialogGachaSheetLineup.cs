/*
 * Shows the lineup behind one gacha sheet reward and sizes the dialog frame to fit it. OnShown
 * starts SetView, which reparents the list pieces and lets CreateItem build one detail part chosen
 * by the reward's asset category. SetView then waits for the table layout and resizes the frame
 * and clip area from the measured list height. CreateItem also records in indexHeader which header
 * the toggle should show. It keeps the avatar part, if it makes one, so SetView can start
 * ShowAvatar once layout is done. For ticket items it searches the exchange shop lists to find the
 * cards the ticket can buy.
 */
using UnityEngine;
using System.Collections;
public class UIDialogGachaSheetLineup : UIDialog {
	
	/// <summary>
	/// Header indexes passed to toggleHeader.SetIndexValue. indexHeader starts at 0, so HEADER_ITEM
	/// is shown when CreateItem creates nothing.
	/// </summary>
	public const int HEADER_ITEM = 0;
	public const int HEADER_CARD = 1;
	public const int HEADER_AVATAR = 2;
	public const int HEADER_TICKET = 3;
	public const int HEADER_TICKET_KIRA = 4;
	
	public APIResponseGachaSheetItem item;
	public int gachaThemeId;
	
	public int bonusAvatarId;
	/// <summary>
	/// Set only when CreateItem builds the avatar part, which happens for a card reward with a
	/// nonzero bonusAvatarId.
	/// </summary>
	private UIPartsGachaSheetAvatarDetail bonusAvatarDetail;
	
	
	public float adjustHeight = 8f;
	public float adjustTitleHeight = 120f;
	
	[SerializeField]
	private UICanvasWidgetBase Canvas;
	[SerializeField]
	private GameObject DialogFrameObject;
	[SerializeField]
	private GameObject InnerFrameObject;
	[SerializeField]
	private GameObject ListBoxOriginal;
	[SerializeField]
	private GameObject ListBoxParent;
	[SerializeField]
	private GameObject ListTop;
	[SerializeField]
	private GameObject ListBottom;
	[SerializeField]
	private UICompositeToggle toggleHeader;
	
	
	private GameObject ListBox;
	
	/// <summary>
	/// Added to the clip centre y and to the list's y position in ChangeFrameSize.
	/// </summary>
	public float adjustRangeY;
	
	private int indexHeader;
	
	//---------------------------------------------------------------------------------------------
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}
	
	//---------------------------------------------------------------------------------------------
	protected override void OnShown()
	{
		
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, SetView());
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
		
	}
	
	//---------------------------------------------------------------------------------------------
	private IEnumerator SetView()
	{
		SetListObject();
		
		// Waits for ChangeFrameSize, so the header index and the avatar display are applied only
		// after the frame has been resized.
		yield return RsUtil.StartCoroutineSafe(this, ChangeFrameSize());
		
		toggleHeader.SetIndexValue(indexHeader);
				
		if(bonusAvatarId != 0 && bonusAvatarDetail != null){
			RsUtil.StartCoroutineSafe(this, bonusAvatarDetail.ShowAvatar());			
		}

		yield break;
	}
	
	private void SetListObject(){
		//Box parent transform
		ListBoxOriginal.transform.parent = ListBoxParent.transform;
		ListBoxOriginal.transform.localPosition = new Vector3(0,0,0);
		ListBoxOriginal.transform.localScale = Vector3.one;
		
		ListTop.transform.parent = ListBoxOriginal.transform;
		// CreateItem contains no waiting yield, so its whole body runs in its first step.
		RsUtil.StartCoroutineSafe(this, CreateItem(ListBoxOriginal));		
		ListBottom.transform.parent = ListBoxOriginal.transform;
		
		// repositionNow asks the UITable to lay out its children on its next update, which is why
		// ChangeFrameSize waits a frame before measuring.
		ListBoxOriginal.GetComponent<UITable>().repositionNow = true;
		
	}
	
	private IEnumerator ChangeFrameSize()
	{
		yield return null;
		
		//Rows size
		float listHeight = System.Math.Abs(ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y);
		int frameHeight = (int)listHeight;
		
		
		//Frame size
		InnerFrameObject.GetComponent<UIWidget>().SetDimensions(598, frameHeight);
		DialogFrameObject.GetComponent<UISprite>().SetDimensions(598, frameHeight + 50);
		
		//Clip range
		float clipRangeX = ListBoxParent.GetComponent<UIPanel>().clipRange.x;	
		float clipRangeY = ListBoxParent.GetComponent<UIPanel>().clipRange.y;	
		float clipRangeZ = ListBoxParent.GetComponent<UIPanel>().clipRange.z;	
		// The clip rectangle keeps its x centre and width, shifts its y centre by adjustRangeY and
		// takes frameHeight + adjustHeight as its height. That is 308 for the example above with
		// the default adjustHeight of 8.
		ListBoxParent.GetComponent<UIPanel>().clipRange = new Vector4(clipRangeX, clipRangeY + adjustRangeY, clipRangeZ, frameHeight + adjustHeight);
		
		// frameHeight / 2 is integer division, so 301 gives 150. With 300, the list is placed at
		// 150 + clip y + adjustRangeY and the header at 150 + 120.
		RsUtil.SetLocalY(ListBoxOriginal.transform, (frameHeight / 2) + clipRangeY + adjustRangeY);
		RsUtil.SetLocalPosY(toggleHeader.transform, (frameHeight / 2) + adjustTitleHeight);
	}
	
	private IEnumerator CreateItem(GameObject parent)
	{
		// Returning early creates no part and leaves indexHeader unchanged, so only the two
		// markers remain to be measured.
		if(item == null){
			yield break;
		}
		
		ExtendRewardData	extendRewardData	= UISupporter.GetExtendRewardGachaData(item.extendRewardId);
		if(extendRewardData == null){
			yield break;
		}
		
		masterDataManager.eAssetCategory	assetCategoryId	= extendRewardData.AssetCategoryId;
		switch(assetCategoryId){
		case masterDataManager.eAssetCategory.CARD:
			// Without a bonus avatar, a card reward gets the plain detail row. With one it gets
			// the avatar part, which receives the negated result of CheckIsFirstAvatar as its last
			// argument.
			if(bonusAvatarId == 0){
				UIPartsGachaLimitDetailItem detailItem = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem", parent.transform, true);
				detailItem.transform.localScale = Vector3.one;
				detailItem.transform.localPosition = Vector3.zero;
				detailItem.SetView(item.extendRewardId);
				detailItem.spriteLine.alpha = 0;
				indexHeader = HEADER_CARD;
				
			}else{
				bonusAvatarDetail = RsGUIManager.CreateUI<UIPartsGachaSheetAvatarDetail>("Gacha/UIPartsGachaSheetAvatarDetail", parent.transform, true);
				bonusAvatarDetail.transform.localScale = Vector3.one;
				bonusAvatarDetail.transform.localPosition = Vector3.zero;
				bonusAvatarDetail.SetView(gachaThemeId,  bonusAvatarId, extendRewardData.AssetValue, !UIScreenGachaAvatar.CheckIsFirstAvatar(bonusAvatarId));	
				indexHeader = HEADER_AVATAR;
			}
			break;
		case masterDataManager.eAssetCategory.ITEM:
			ItemData itemData = masterDataManager.Instance.GetItemData(extendRewardData.AssetValue);
			if(itemData == null){
				// An unknown item id breaks out without creating a part, and the header stays as
				// it was.
				break;
			}
			if(itemData.ViewItemCategory == ItemData.eItemViewCategory.TICKET){
				
				//どのシートから来たチケットか調べる
				//SSR
				//キラ
				
				//シートチケットかどうか確認
				System.Collections.Generic.List<int> cardIds = new System.Collections.Generic.List<int>();
				
				// The shops are searched in this order, and headerIdx pairs with them by position.
				uShopList.SHOP_ID[]	shopIds = { 
					uShopList.SHOP_ID.EXCHANGE_TICKET_SHEET_SSR, 
					uShopList.SHOP_ID.EXCHANGE_TICKET_SHEET_KIRA_SSR
				};
				int[] headerIdx = { HEADER_TICKET, HEADER_TICKET_KIRA };
				
				int header = HEADER_TICKET;
				for(int i=0; i<shopIds.Length; ++i){
					// Each shop is looked up by id in the exchange list, and a missing shop is
					// skipped.
					uShopListData shopList = masterDataManager.Instance.ShopList.exchange.Find(x =>  {
						return x.shopId == (int)shopIds[i];
					});
					
					if(shopList != null){
						foreach(uShopListProductList product in shopList.productList){
							bool add = false;
							foreach(uShopListAssetData need in product.needList){
								// A product matches when any entry in its needList is this item.
								// All of that product's card acquisitions are then collected.
								if(need.assetCategoryId == (int)masterDataManager.eAssetCategory.ITEM && 
								   need.assetValue == itemData.ItemId){
									add = true;
								}
							}
							if(add){
								foreach(uShopListAssetData acquire in product.acquireList){
									if(acquire.assetCategoryId == (int)masterDataManager.eAssetCategory.CARD){
										cardIds.Add(acquire.assetValue);
									}
								}
								// A later match overrides header, so a ticket used in both shops
								// ends on HEADER_TICKET_KIRA. Card ids are gathered from every
								// matching product in both shops, duplicates included.
								header = headerIdx[i];
							}
						}
					}
				}
					
				
				// If no matching product yields a card, the ticket is shown as a plain item row
				// under HEADER_ITEM, whatever header the search found.
				if(cardIds.Count > 0){
					UIPartsGachaSheetDetail detailItem = RsGUIManager.CreateUI<UIPartsGachaSheetDetail>("Gacha/UIPartsGachaSheetDetail", parent.transform, true);
					detailItem.transform.localScale = Vector3.one;
					detailItem.transform.localPosition = Vector3.zero;
					detailItem.SetView(cardIds);	
					indexHeader = header;
				}else{
					UIPartsGachaLimitDetailItem detailItem = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem2", parent.transform, true);
					detailItem.transform.localScale = Vector3.one;
					detailItem.transform.localPosition = Vector3.zero;
					detailItem.SetView(item.extendRewardId);
					detailItem.spriteLine.alpha = 0;
					indexHeader = HEADER_ITEM;
				}
				
			}else{
				UIPartsGachaLimitDetailItem detailItem = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem2", parent.transform, true);
				detailItem.transform.localScale = Vector3.one;
				detailItem.transform.localPosition = Vector3.zero;
				detailItem.SetView(item.extendRewardId);
				detailItem.spriteLine.alpha = 0;
				indexHeader = HEADER_ITEM;
			}
			break;
		// Star pieces use the same plain item row. Categories with no case here create nothing.
		case masterDataManager.eAssetCategory.STAR_PIECE:
			{
				UIPartsGachaLimitDetailItem detailItem = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem2", parent.transform, true);
				detailItem.transform.localScale = Vector3.one;
				detailItem.transform.localPosition = Vector3.zero;
				detailItem.SetView(item.extendRewardId);
				detailItem.spriteLine.alpha = 0;
			}
			indexHeader = HEADER_ITEM;
			
			break;
		}
		
		yield break;
		
	}
	
	//---------------------------------------------------------------------------------------------
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	
	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
