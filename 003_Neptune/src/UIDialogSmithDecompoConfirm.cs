/*
 * Shows a confirmation dialog that previews a decomposition and then sends it. Init builds the
 * preview from masterDataManager.smithWork.decompositionData. For items it sums count times
 * EffectValue into mana. For cards it fetches each card's divide assets, appends them to
 * resultAssetDataList, groups them by rarity and totals mana, item 67 and the other items. Layout
 * steps are spread over frames with yields between repositions. CommandDecomposition runs the
 * mana-full, kira and rarity checks before CommandEnhance sends the request. Success fades out,
 * removes all dialogs and opens the decomposition effect screen, and the back button clears
 * resultAssetDataList because Init appends to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSmithDecompoConfirm : UIDialog {

	[SerializeField]
	List<UILabel> labelLimitList;
	[SerializeField]
	UICompositeToggle toggleLimit;
	[SerializeField]
	UILabel labelManaAlert;
	[SerializeField]
	UIScrollView scrollView;
	[SerializeField]
	UIWidget widgetItem;
	[SerializeField]
	UILabel labelGenerateMana;
	[SerializeField]
	UILabel labelGenerateRareCoin;
	[SerializeField]
	UIGrid gridItem;
	[SerializeField]
	UIGrid gridWepon;
	[SerializeField]
	UILabel haveMana;
	[SerializeField]
	UILabel haveRareCoin;
	[SerializeField]
	UILabel labelDecompoNum;
	/// <summary>
	/// Only the item branch of Init adds to this mana total.
	/// </summary>
	int __obtainMoney = 0;
	[SerializeField]
	UITable tableMain;
	[SerializeField]
	UISprite spriteHeadBg;
	[SerializeField]
	UIWidget spriteGenerateMedal;
	[SerializeField]
	GameObject spriteItemList;
	[SerializeField]
	UITable tableFoot;
	[SerializeField]
	UILabel labelTitle;
	[SerializeField]
	UILabel labelUseItemTitle;
	[SerializeField]
	UILabel labelCardUseAlert;
	/// <summary>
	/// In the shown code, only BootAsEquip sets this flag.
	/// </summary>
	bool isEquip = false;
	[SerializeField]
	UISprite spriteFirstLineMedal;
	[SerializeField]
	UISprite spriteFirstLineMana;
	[SerializeField]
	UICanvasWidgetBase canvasAnim;

	/// <summary>
	/// This is set when IsLimitMana holds for the player's game money, and CommandDecomposition
	/// then stops with the DIVIDE_MANA_FULL message.
	/// </summary>
	bool isManaFull = false;

	public void BootAsEquip(){
		isEquip = true;
	}

	protected override IEnumerator Init()
	{
		// By default the card alert is shown and the limit labels are hidden, and the mana-limit
		// branch below swaps them.
		labelCardUseAlert.gameObject.SetActive(true);
		foreach(UILabel elm in labelLimitList)
		{
			elm.gameObject.SetActive(false);
		}
		bool isLimit = false;
		if (UISupporter.IsLimitMana(masterDataManager.Instance.UserStatus.playerInfo.gamemoney)) {
			isManaFull = true;
			foreach(UILabel elm in labelLimitList)
			{
				elm.gameObject.SetActive(true);
			}
			labelCardUseAlert.gameObject.SetActive(false);
			isLimit = true;
		}
		// The toggle is true only when mana is below the limit.
		toggleLimit.booleanValue = !isLimit;
		canvasAnim.CanvasIn();

		//合金数を代入
		labelDecompoNum.text = string.Format("{0}/{1}" , masterDataManager.smithWork.decompositionData.materialUserCardIdList.Count, CardData.MAX_CARD_DECOMPO_NUMBER);

		uUserStatusData status = (masterDataManager.Instance.UserStatus==null)? null:masterDataManager.Instance.UserStatus.playerInfo;
		if(status != null){
			haveMana.text = NumberDisp.Instance.ConvNum(status.gamemoney, 7, true);
		}
		// The count of item 67 (itemLife) goes into haveRareCoin with thousands separators, for
		// example 12345 becomes "12,345". If the user has no such item, the label is left
		// unchanged.
		uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(67);
		if (userItemData != null) {
			haveRareCoin.text = string.Format("{0:#,0}",userItemData.itemLife);
		}

		// The item route lays the grid out 3 per line in 130 by 180 cells and hides the card-only
		// labels.
		if (masterDataManager.smithWork.decompositionData.type == DecompositionData.Type.ForItem) {
			gridWepon.cellWidth = 130;
			gridWepon.cellHeight = 180;
			gridWepon.maxPerLine = 3;
			spriteFirstLineMana.gameObject.SetActive(false);
			labelTitle.text = "分解する合金を確認";
			labelUseItemTitle.gameObject.SetActive(false);
			labelDecompoNum.gameObject.SetActive(false);
			labelCardUseAlert.gameObject.SetActive(false);
			//Itemで分解
			int _checkItemCnt = 0;
			Dictionary<int, int> __tmpDict = new Dictionary<int, int>();
			foreach (KeyValuePair<int, int> pair in masterDataManager.smithWork.decompositionData.materialUserItemMap) {
				uUserItemListData userItemDataForItem = masterDataManager.Instance.GetUserItemByUserItemId(pair.Key);
				ItemData itemData = masterDataManager.Instance.GetItemData(userItemDataForItem.itemId);
				// Mana is count times EffectValue summed over entries: 5 items at 100 plus 2 at
				// 300 give 1100. Entries with a count of 0 add nothing and get no icon.
				__obtainMoney += pair.Value * itemData.EffectValue;
				if (pair.Value > 0) {
					UIPartsItemIconBlockSummary _icon = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockSummary" ,this.gridWepon.gameObject);
					_icon.isOwnedLabel = true;
					_icon.ItemId = userItemDataForItem.itemId;
					_icon.GetItemNum = pair.Value;
					_checkItemCnt++;
				}
			}

			// These fixed anchor offsets reposition the scroll panel and grid for the item layout.
			scrollView.gameObject.GetComponent<UIPanel>().topAnchor.absolute = -24;
			scrollView.gameObject.GetComponent<UIPanel>().bottomAnchor.absolute = 0;
			gridWepon.gameObject.GetComponent<UIWidget>().topAnchor.absolute = -50;
			gridWepon.gameObject.GetComponent<UIWidget>().bottomAnchor.absolute = -52;

			// With up to 3 icons (one row of 3), the header is kept short.
			if (_checkItemCnt < 4) {
				spriteHeadBg.height = 190;
			} else {
				spriteHeadBg.height = 370;
			}
			labelGenerateMana.text = string.Format("{0:N0}", __obtainMoney);
			spriteGenerateMedal.gameObject.SetActive(false);
			spriteItemList.gameObject.SetActive(false);
			// One frame passes between creating icons, repositioning the grid and resetting the
			// scroll view, so each step works on the layout left by the step before.
			yield return null;
			gridWepon.Reposition();
			tableFoot.repositionNow = true;
			yield return null;
			scrollView.ResetPosition();
		} else {
			// The card route lays the grid out 5 per line in 92 by 110 cells.
			gridWepon.cellWidth = 92;
			gridWepon.cellHeight = 110;
			gridWepon.maxPerLine = 5;
			labelTitle.text = "分解する武具を確認";
			//Cardで分解
			Dictionary<int, List<uAssetData>> __tmpDictRare = new Dictionary<int, List<uAssetData>>();
			// Fewer than 6 cards fit one row of 5, so the short header height of 180 is used;
			// otherwise it is 330.
			if (masterDataManager.smithWork.decompositionData.materialUserCardIdList.Count < 6) {
				spriteHeadBg.height = 180;
			} else {
				spriteHeadBg.height = 330;
			}
			tableMain.repositionNow = true;
			yield return null;
			// Each material card's divide assets come from GetCardDivideList using its card id,
			// skill level and level. They are appended to resultAssetDataList and grouped by
			// rarity index.
			foreach (int userCardId in masterDataManager.smithWork.decompositionData.materialUserCardIdList) {
				uUserCard __userCard = masterDataManager.Instance.GetUserCard(userCardId);
				CardData __cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
				uAssetData __assetData = new uAssetData();
				if (__userCard != null) {
					__assetData = masterDataManager.Instance.GetCardDivideList(__userCard.cardId, __userCard.cardSkillLevel, __userCard.level);
				}
				if (__assetData != null) {
					masterDataManager.smithWork.decompositionData.resultAssetDataList.Add (__assetData);
					int rareInt = (int)(__cardData.Rare )-1; //stars to 0~7
					// Each rarity index collects its own list, created on first use, so a card
					// whose Rare casts to 4 lands under key 3.
					if (__tmpDictRare.ContainsKey(rareInt)) {
						__tmpDictRare[rareInt].Add(__assetData);
					} else {
						__tmpDictRare[rareInt] = new List<uAssetData>();
						__tmpDictRare[rareInt].Add (__assetData);
					}
				}
			}
			// かく合金のレアリティ数を数える
			//加算用
			int __geneMana = 0;
			// __coin totals every item 67 entry across all assets, and __itemIdDict totals each
			// other item id.
			int __coin = 0;
			// The loop below visits rarity keys 7 down to 0 in that order, so a key outside that
			// range is never summed.
			Dictionary<int, int> __itemIdDict = new Dictionary<int, int>();
			//レアごとに足す処理
			for (int i = 7; i >= 0; --i) {
				//lareで見てるカードがあったら
				if (__tmpDictRare.ContainsKey(i)) {

					KeyValuePair<int, List<uAssetData>> dataList = new KeyValuePair<int, List<uAssetData>>(i, __tmpDictRare[i]);
					//加算用　スプリケータ単位
					Dictionary<int, int> __tmpDictRareLocal = new Dictionary<int, int>();
					int ___mana = 0;
					//武具リストのループ処理
					foreach(uAssetData __assetData in dataList.Value)
					{
						//個別加算
						___mana += __assetData.money;
						__geneMana += __assetData.money;
						//itemIdで回す
						for (int j = 0; j<__assetData.itemList.Count; j++)
						{
							// Each item entry's id and num are read from the asset's itemList in
							// order.
							int __itemId = __assetData.itemList[j].data.ItemId;
							ItemData __itemData = masterDataManager.Instance.GetItemData(__assetData.itemList[j].data.ItemId);
							//加算
							__tmpDictRareLocal[__itemId] = __tmpDictRareLocal.ContainsKey(__itemId) ?
								__tmpDictRareLocal[__itemId] + __assetData.itemList[j].num: __assetData.itemList[j].num;
							// resultGetRareCoinNum is set to the running total each time, so after
							// the loop it holds the final sum; assets with 2 and 3 give 2 and then
							// 5.
							if (__itemData.ItemId == 67)	{
								__coin += __assetData.itemList[j].num;
								masterDataManager.smithWork.decompositionData.resultGetRareCoinNum = __coin;
							} else
							{
								// Other items add up per id: two entries of the same id with nums
								// 1 and 4 give 5.
								__itemIdDict[__itemId] = __itemIdDict.ContainsKey(__itemId)?
									__itemIdDict[__itemId] + __assetData.itemList[j].num: __assetData.itemList[j].num;
							}
						}
					}

				}
			}
			// The mana label shows the total over all rarities with thousands separators.
			labelGenerateMana.text = string.Format("{0:N0}", __geneMana);

			// If neither coins nor other items are produced, spriteFirstLineMana is hidden below.
			bool isCoin = true;
			bool isFullmoon = true;
			//合金
			if (__coin == 0) {
				spriteGenerateMedal.gameObject.SetActive(false);
				isCoin = false;
			} else {
				labelGenerateRareCoin.text = string.Format("{0:N0}",__coin);
			}
			//魂の結晶
			if (__itemIdDict.Count < 1) {
				spriteItemList.gameObject.SetActive(false);
				isFullmoon = false;
			} else {
				foreach (KeyValuePair<int, int> pair in __itemIdDict) {
					// Each item id gets one icon at 0.76 scale, with its display maximum taken
					// from itemLifeMaxView.
					UIPartsItemIconBlockSummary _icon = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockSummary" ,this.gridItem.gameObject);
					_icon.transform.localScale = new Vector3(0.76f,0.76f,0.76f);
					_icon.isOwnedLabel = true;
					_icon.ItemId = pair.Key;
					_icon.DispNumMax = masterDataManager.Instance.GetItemData(pair.Key).itemLifeMaxView;
					_icon.GetItemNum = pair.Value;
				}
				gridItem.repositionNow = true;
			}

			if (!isCoin && !isFullmoon) {
				spriteFirstLineMana.gameObject.SetActive(false);
			}

			//リスト生成
			foreach (int userCardId in masterDataManager.smithWork.decompositionData.materialUserCardIdList) {
				uUserCard __userCard = masterDataManager.Instance.GetUserCard(userCardId);
				CardData __cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
				UIPartsCardIcon icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", this.gridWepon.gameObject);
				icon.iconType = SelectedSortType.TypeMana;
				icon.transform.localScale = new Vector3(0.76f,0.76f,0.76f);
				icon.UserCardId = userCardId;
				icon.gameObject.SetActive(true);
				icon.FrameSelected = false;
				icon.Actived = true;
			}
			gridWepon.repositionNow = true;
			gridItem.repositionNow = true;
			// Frames are yielded so that the grid repositions run before the scroll reset, and the
			// scroll reset runs before the foot table reposition.
			yield return null;
			scrollView.ResetPosition();
			yield return null;
			tableFoot.repositionNow = true;
			yield return null;
		}
		// Both branches end with a main table reposition and one more frame.
		tableMain.repositionNow = true;
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim() {
		checkSubTutorial();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		// The coroutine waits 0.4 seconds after the fade-in completes.
		yield return new WaitForSeconds(0.4f);
	}

	void checkSubTutorial () {
	}

	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Init appends to resultAssetDataList, so clearing it here keeps a later Init from adding
		// a second copy.
		masterDataManager.smithWork.decompositionData.resultAssetDataList.Clear ();
		base.OnClick_BackButton();
	}

	void CommandDecomposition()
	{
		// At the mana limit, decomposition stops here before any request is sent.
		if (isManaFull) {
			UISupporter.ReqValidateMsg("DIVIDE_MANA_FULL",null,null);
			return;
		}


		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Decomposition;

		if( masterDataManager.smithWork.decompositionData.type == DecompositionData.Type.ForCard ){


			// Any card at STAR4 or above triggers the rarity prompt, but any kira card takes
			// precedence. A list holding one STAR4 kira card shows only the DIVIDE_KIRA message.
			bool isRareOk = true;
			bool isKiraUse = false;
			foreach (int userCardId in masterDataManager.smithWork.decompositionData.materialUserCardIdList) {
				uUserCard __userCard = masterDataManager.Instance.GetUserCard(userCardId);
				CardData cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
					if (cardData.Rare >= CardData.eCardRare.STAR4 )
					{
						isRareOk = false;
					}
				if( cardData.KiraFlg){
					isKiraUse = true;
				}
					
			}
			string rareAlert = null;
			string rareAlert2 = null;
				if (!isRareOk) {
					rareAlert = "SR以上の武具が含まれています。\n分解してもよろしいですか？";
				}

			if (isKiraUse)
			{
				UISupporter.ReqValidateMsg("DIVIDE_KIRA",()=>{
					CommandEnhance();
				},null);
			}else{
				if (rareAlert != null) {
					// Only an OK answer goes on to CommandEnhance.
					UIDialogMsg.ShowDialog("", (rareAlert != null ? rareAlert : "")+(rareAlert2 != null ? rareAlert2 : ""), UIDialog.CommandType.YesNo, (index) => {
						if (index == RsCommandValue.OK) {
							CommandEnhance();
						}
					});

				}else{
					CommandEnhance();
				}
			}
		}else{
			// The item route goes straight to the request with no checks.
			CommandEnhance();
		}
	}

	void CommandEnhance()
	{
		// Auto-play started here is finished on success after the fade, or on failure.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Decomposition;
		
		APIAccessParameter apiAccessParameter = new APIAccessParameter();
		DecompositionData decompositionData = masterDataManager.smithWork.decompositionData;
		if( decompositionData.type == DecompositionData.Type.ForCard ) {

			// The divide request is sent together with card list and item list requests in one
			// Access call.
			List<APIRequestBase> requestList = new List<APIRequestBase>();

			APIRequestCardDivide cardDivide = new APIRequestCardDivide();
			cardDivide.useCardIds = new System.Collections.Generic.List<object>();
			foreach (int materialId in decompositionData.materialUserCardIdList) {
				uUserCard userCard = masterDataManager.Instance.GetUserCard(materialId);
				// The master card id of each material is appended to materialCardIdList, and this
				// method does not clear that list.
				masterDataManager.smithWork.decompositionData.materialCardIdList.Add(userCard.cardId);
				cardDivide.useCardIds.Add(materialId);
			}
			requestList.Add(cardDivide);
			requestList.Add(new APIRequestCardList());
			requestList.Add(new APIRequestItemList());

			APIAgent.Instance.Access<uRewardList>(
				requestList,
				res => {
					OnSuccess_CommandDecomposition();
				},
				e => {
					OnFailed_CommandDecomposition();
				} );
		}
		else {
			// Keys in materialUserItemMap are user item ids, and they are converted to item ids.
			// Each entry becomes a dictionary with itemId and itemNum, for example a count of 3
			// gives itemNum 3. The whole list is assigned to useItemList afterwards.
			APIRequestItemDivide itemDevide = new APIRequestItemDivide();
			itemDevide.useItemList = new System.Collections.Generic.List<object>();
			List<object> useItemList = new System.Collections.Generic.List<object>();

			//分解に使用する魂を保存する
			foreach (KeyValuePair<int, int> pair in decompositionData.materialUserItemMap) {
				int _userItemId = pair.Key;
				int _num = pair.Value;
				uUserItemListData userItemListDataitem = masterDataManager.Instance.GetUserItemByUserItemId(_userItemId);
				//使用したアイテムを保存
				Dictionary<string, System.Object> useItem = new Dictionary<string, System.Object>();
				useItem["itemId"] = userItemListDataitem.itemId;
				useItem["itemNum"] = _num;
				useItemList.Add(useItem);
			}
			itemDevide.useItemList = useItemList;

			APIAgent.Instance.Access<uRewardList>(
				itemDevide,
				res => {
					OnSuccess_CommandDecomposition();
				},
				e => {
					OnFailed_CommandDecomposition();
				} );
		}
	}

	/// <summary>
	/// After the fade, auto-play is finished and all dialogs are removed, and the effect screen
	/// starts its animation through the callback.
	/// </summary>
	void OnSuccess_CommandDecomposition() {
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () => {
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			RsGUIManager.RemoveDialogAll(true);
			System.Action<UIScreenSmithDecompoEffect> callback = ( screenSkill ) => { screenSkill.StartAnim();};
			RsGUIManager.ReqScreen<UIScreenSmithDecompoEffect>("UIScreenSmithDecompoEffect", true, false, false, callback);
			
		});
	}

	/// <summary>
	/// On failure, only auto-play is finished and this dialog stays open.
	/// </summary>
	void OnFailed_CommandDecomposition() {
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
}
