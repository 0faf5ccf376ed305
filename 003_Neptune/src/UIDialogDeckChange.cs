/*
 * Shows the cards of the deck being edited and a list of the decks in the selected category, and
 * lets the player choose which deck is in use for the selected kind. Init builds fifteen card
 * icons in gridDeck and fills them from the selected deck through DeckRefresh. DeckChangeInit
 * builds one list row per deck number, and OnShown then slides the change canvas in. Picking a row
 * runs OnClick_SelectDeck, which updates the selection locally, sends the change request and then
 * a batch refresh; on confirmation it redraws the icons and row markers and closes the change
 * canvas. Selection state lives in masterDataManager.statusWork.deckEditData, read and written
 * through DeckCategory and DeckKind, while m_isClick blocks a second action until the current one
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogDeckChange : UIDialog
{
	[SerializeField] private UIViewDeckSummary deckSummary;
	[SerializeField] private UICompositeToggle toggleKindSkin;
	[SerializeField] private UIGrid gridDeck;
	/// <summary>
	/// Hidden by Init whenever the category is not REGULAR.
	/// </summary>
	[SerializeField] private UIButtonTween buttonChangeDeck;

	[SerializeField] private UICanvasWidgetBase CanvasTop;
	[SerializeField] private UICanvasWidgetBase CanvasChange;

	//カードリスト
	private List<UIPartsDeckListItem> listDeckListItem;
	/// <summary>
	/// Number of icon slots left visible after DeckRefresh, counted down from 15 for each empty
	/// slot past the equip limit; a value above 10 selects the taller grid layout.
	/// </summary>
	private int lastCardIndex;
	/// <summary>
	/// Set by DeckRefresh after its layout frame; Init does not finish until it is true.
	/// </summary>
	private bool initFin;
	/// <summary>
	/// Click lock shared by the edit, skill-list and deck-select handlers, each of which returns at
	/// once while it is true; it is cleared by Init and by the callbacks that end a skill-list or
	/// deck-select action.
	/// </summary>
	private bool m_isClick;

	[SerializeField] private UIGrid grid;
	[SerializeField] private UISprite spriteEquipNow;


	#region 初期化
	/// <summary>
	/// Setting the category also reloads the selecting attack and defense deck numbers from the
	/// user's deck info: the regular numbers for REGULAR, the battle tower numbers for COLOSSEUM;
	/// any other category leaves them as they were.
	/// </summary>
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory
	{
		get
		{
			return masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
		}
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value;
			if( value == uUserCardDeckSet.DECK_CATEGORY.REGULAR )
			{
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
			}
			else if( value == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM )
			{
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
			}
		}
	}

	public uUserCardDeck.DECK_KIND DeckKind
	{
		get
		{
			return masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		}
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = value;
		}
	}

	/// <summary>
	/// The fifteen card icons created by DeckInit in slot order; icon i shows deck.cards[i] in
	/// DeckRefresh.
	/// </summary>
	public List<UIPartsCardIcon> list = new List<UIPartsCardIcon>();

	/// <summary>
	/// DeckRefresh indexes list[0] to list[14], so it relies on DeckInit having created the icons
	/// before it reads them.
	/// </summary>
	protected override IEnumerator Init()
	{
		//オート開始
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Toggle is on for the attack kind and off for defense.
		toggleKindSkin.booleanValue = DeckKind == uUserCardDeck.DECK_KIND.ATTACK;

		//カードアイコン
		RsUtil.StartCoroutineSafe(this, DeckInit());

		//更新
		RsUtil.StartCoroutineSafe(this, DeckRefresh());

		//デッキ変更ボタン はレギュラー以外では表示できない、一旦邪夢にする
		if(DeckCategory != uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			buttonChangeDeck.gameObject.SetActive(false);
		}


		//デッキリスト初期化
		listDeckListItem = new List<UIPartsDeckListItem>();
		RsUtil.StartCoroutineSafe(this, DeckChangeInit());

		//完了待
		while(!initFin)yield return null;
		// Clicks are accepted only once the icon refresh has finished.
		m_isClick = false;
	}

	protected override void OnShown()
	{
		base.OnShown();

		// The deck list canvas is opened as soon as the dialog is shown.
		RsUtil.StartCoroutineSafe(this, co_ChangeDeck());
	}

	protected override void OnHidden()
	{
		// Releases each icon's loaded resources; null entries are skipped.
		foreach( UIPartsCardIcon _Icon in list )
		{
			if( _Icon == null )
			{
				continue;
			}
			_Icon.DestroyResources();
		}
		base.OnHidden();
	}

	#endregion


	#region カードリスト
	IEnumerator DeckInit()
	{
		list.Clear();
		for (int i = 0; i < 15; i++ ) {
			// Each icon is scaled to 0.9 and given its slot index before the grid lays out the
			// fifteen cells.
			var icon = RsGUIManager.CreateUI<UIPartsCardIcon> ("UIPartsCardIcon", gridDeck.gameObject, true);
			icon.gameObject.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			icon.Index = i;
			list.Add (icon);
		}
		gridDeck.repositionNow = true;
		yield return null;
	}

	IEnumerator DeckRefresh()
	{
		// Looks up the deck by SelectingDeckNum and the current kind, the same lookup
		// OnClick_SkillListView uses.
		var deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);

		//最新のデッキ情報
		deckSummary.SetDeckData(deck);

		//レギュラーデッキだと余剰分がNULLとして送られてくることがあるため、それを削る。
		lastCardIndex = 15;

		// Moves every null entry to the end while keeping card order: Remove drops the first null
		// in the list and Add appends one, so the count stays the same. Example: [A, null, null,
		// B] becomes [A, null, B, null] at i = 1 and [A, B, null, null] at i = 3.
		for (int i = 0; deck.cards.Count > i; i++) {
			if (deck.cards [i] == null) {
				deck.cards.Remove (deck.cards [i]);
				deck.cards.Add (null);
			}
		}

		// Slots at or past deck.cards.Count are left as they are.
		for (int i = 0; i < 15; i++ ) {
			var icon = list [i];

			if (deck != null) {
				if (i < deck.cards.Count) {
					if (deck.cards [i] != null) {
						// The leader flag comes from the user card; an id with no user card shows
						// as a non-leader.
						icon.UserCardId = deck.cards [i].userCardId;
						var isLeader = false;
						var card = masterDataManager.Instance.GetUserCard(icon.UserCardId);
						if(card != null)
						{
							isLeader = card.IsLeader;
						}
						icon.IsMainIcon = isLeader;
					} else {
						// Empty slots are drawn as grey icons up to the player's equip count for
						// this kind, weapons for attack and armor for defense; later slots are
						// hidden and taken off lastCardIndex. Example: defense with armorEquipNum
						// 8 and five cards gives grey slots 5 to 7, hidden slots 8 to 14, and
						// lastCardIndex 8.
						int equip_limit = 0; //デッキで制限される装備可能数 
						if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
						{
							equip_limit = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
						} else {
							equip_limit = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
						}
						if (i < equip_limit ) {
							//グレーアイコン
							icon.RefleshIcon(); //空素材からの画像作成だとオブジェクト生成で警告出るのを回避
							icon.DestroyResources();
						} else {
							list [i].gameObject.SetActive (false);
							lastCardIndex -- ;
						}
					}
				}
			}
		}
		// More than ten visible slots raise the grid to 146 with 125-high cells; otherwise it sits
		// at 75 with 140-high cells, as in the example above with 8.
		if (lastCardIndex > 10) {
			RsUtil.SetLocalPosY (gridDeck.gameObject.transform, 146f);
			gridDeck.cellHeight = 125f;
		} else {
			RsUtil.SetLocalPosY (gridDeck.gameObject.transform, 75f);
			gridDeck.cellHeight = 140f;
		}
		gridDeck.repositionNow = true;
		yield return null;
		// Set only after the reposition frame, so Init ends once the grid has been laid out.
		initFin = true;
	}
	#endregion


	#region Action
	//デッキ編成
	private void OnClick_ChangeDeck()
	{
		RsUtil.StartCoroutineSafe(this, co_ChangeDeck());
	}

	IEnumerator co_ChangeDeck()
	{
		// Auto play is stopped only after the fade-in has finished.
		CanvasChange.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, CanvasChange.FadeIn(true));
		//オートストップ
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	//現在のデッキ編成
	private void OnClick_EditCurrentDeck()
	{
		if( m_isClick ) return;
		m_isClick = true;

		//アニメーターのステージを前へスライドで戻す
		if(AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
		{
			// Only the TOP take is hidden and exited; other takes are left running.
			AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
		}
		// The current screen is made transparent and the footer hidden before the deck top screen
		// is requested; m_isClick is not cleared here, so this dialog takes no further clicks.
		RsGUIManager.currentScreen2.panel.alpha = 0f;
		UIFaceFooter.Instance.gameObject.SetActive(false);
		RsGUIManager.ReqScreen( "UIScreenDeckTop", true, false);
	}

	//特技割り振り編成
	private void OnClick_SkillListView()
	{
		if( m_isClick ) return;
		m_isClick = true;

		// The lock is released when the skill list dialog returns, whatever its result.
		var dialog = RsGUIManager.ReqDialog<UIDialogInvocationSkillList>(
			"Deck/UIDialogInvocationSkillList", true, (result) => {
				m_isClick = false;
			});

		var deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck (
					masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		// The flag tells the dialog whether the deck is an attack deck.
		dialog.SetData(deck, DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
	}
		

	#endregion Action


	#region デッキリスト
	/// <summary>
	/// Rebuilds the deck rows from scratch and appends them to listDeckListItem, whose order must
	/// match DeckNumListForCategory because ChangeDeckListForcus indexes it by position.
	/// </summary>
	IEnumerator DeckChangeInit()
	{
		int i = 0;
		int currentIndex = 0;
		//カテゴリ
		var _deckCategory = masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
		//種類
		var _deckKind = masterDataManager.statusWork.deckEditData.SelectingDeckKind;

		//デッキの削除
		foreach( Transform child in grid.GetChildList() )
		{
			// Each old row is moved out of the grid before Destroy, which Unity carries out only
			// at the end of the frame, so grid.Reposition below no longer sees it.
			child.parent = this.transform.parent.parent;
			Destroy(child.gameObject);
		}

		// Drag targets in group 0 are cleared here and added again once the new rows exist.
		CanvasChange.ClearTargetList(0, true);
		List<UIWidget> deckWidgetList = new List<UIWidget>();
		foreach( uUserCardDeckSet.DECK_NUM _deckNum in uUserCardDeckSet.DeckNumListForCategory(_deckCategory))
		{
			uUserCardDeck _userDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck( _deckNum, _deckKind );

			//列追加
			UIPartsDeckListItem deckListItem = RsGUIManager.CreateUI<UIPartsDeckListItem>("UIPartsDeckListItem", grid.gameObject, true);
			deckListItem.SetDeckData( _userDeck  );
			listDeckListItem.Add( deckListItem );

			// The row's click calls OnClick_SelectDeck by name, passing that row's own deck.
			EventDelegate.Add(deckListItem.buttonSelect.CallbackOnClick, new EventDelegate(this, "OnClick_SelectDeck", new object[] { _userDeck }));

			#region カテゴリ別の現在のデッキ確認
			// The row matching the in-use deck of the shown category gets the current marker and
			// its category icon switched on; the in-use deck of the other category only shows its
			// icon, switched off. In REGULAR that means normal icon on and PvP icon off; in
			// COLOSSEUM it is the reverse.
			if(DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
			{
				//Regularが選択されてる
				if (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) {
					//攻撃のレギュラー
					if (masterDataManager.Instance.UserCardDeckInfo.attackDeckNum == _deckNum) {		//現在のデッキ
						deckListItem.spriteCurrent.gameObject.SetActive(true);
						currentIndex = i;

						deckListItem.toggleIconNormal.gameObject.SetActive(true);
						deckListItem.toggleIconNormal.booleanValue = true;
					} else {
						deckListItem.spriteCurrent.gameObject.SetActive(false);
						deckListItem.toggleIconNormal.gameObject.SetActive(false);
					}

					if (masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum == _deckNum) {		//現在のデッキ
						deckListItem.toggleIconPvP.gameObject.SetActive(true);
						deckListItem.toggleIconPvP.booleanValue = false;	//OFF=Regular
					} else {
						deckListItem.toggleIconPvP.gameObject.SetActive(false);
					}

				} else { //防御のレギュラー
					if (masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum == _deckNum) {		//現在のデッキ
						deckListItem.spriteCurrent.gameObject.SetActive(true);
						currentIndex = i;

						deckListItem.toggleIconNormal.gameObject.SetActive(true);
						deckListItem.toggleIconNormal.booleanValue = true;
					} else {
						deckListItem.spriteCurrent.gameObject.SetActive(false);
						deckListItem.toggleIconNormal.gameObject.SetActive(false);
					}
					if (masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum == _deckNum) {		//現在のデッキ
						deckListItem.toggleIconPvP.gameObject.SetActive(true);
						deckListItem.toggleIconPvP.booleanValue = false; //OFF=Regular
					} else {
						deckListItem.toggleIconPvP.gameObject.SetActive(false);
					}
				}

			} else if(DeckCategory == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM) {//PvP
				//PvPが選択されてる
				if( masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK ) {
					//攻撃のPvP
					if( masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum == _deckNum ) {		//現在のデッキ
						deckListItem.spriteCurrent.gameObject.SetActive(true);
						currentIndex = i;

						//PvP
						deckListItem.toggleIconPvP.gameObject.SetActive(true);
						deckListItem.toggleIconPvP.booleanValue = true;
					} else {
						deckListItem.spriteCurrent.gameObject.SetActive(false);
						deckListItem.toggleIconPvP.gameObject.SetActive(false);
					}

					if( masterDataManager.Instance.UserCardDeckInfo.attackDeckNum == _deckNum ) {		//現在のデッキ
						deckListItem.toggleIconNormal.gameObject.SetActive(true);
						deckListItem.toggleIconNormal.booleanValue = false;
					} else {
						deckListItem.toggleIconNormal.gameObject.SetActive(false);
					}

				}else {
					//防御のPvP
					if( masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum == _deckNum ) {		//現在のデッキ
						deckListItem.spriteCurrent.gameObject.SetActive(true);
						currentIndex = i;

						//PvP
						deckListItem.toggleIconPvP.gameObject.SetActive(true);
						deckListItem.toggleIconPvP.booleanValue = true;
					} else {
						deckListItem.spriteCurrent.gameObject.SetActive(false);
						deckListItem.toggleIconPvP.gameObject.SetActive(false);
					}
					if( masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum == _deckNum ) {		//現在のデッキ
						deckListItem.toggleIconNormal.gameObject.SetActive(true);
						deckListItem.toggleIconNormal.booleanValue = false;
					} else {
						deckListItem.toggleIconNormal.gameObject.SetActive(false);
					}
				}
			}
			#endregion

			// Collected widgets become the drag targets registered after the loop.
			deckWidgetList.Add(deckListItem.GetComponent<UIWidget>() as UIWidget);
			i++;
		}
		LogHelper.Log("==========card int: "+listDeckListItem.Count);

		//自動整列
		grid.Reposition();
		//ドラッグ設定
		CanvasChange.AddTargetList(0, deckWidgetList, null, null);
		yield break;
	}

	//デッキ選択ボタン押下
	private void OnClick_SelectDeck(uUserCardDeck _v)
	{
		if( m_isClick ) return;
		m_isClick = true;

		//同じデッキは選択しない
		int oddNum = (int)(masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK ?
			masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum : masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum);

		if (oddNum != (int)_v.DeckNum) { //他のデッキの場合だけ
			// Previous category, kind and number are captured for onError.
			var prevCategory = masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
			var prevKind = masterDataManager.statusWork.deckEditData.SelectingDeckKind;
			var prevNum = (prevKind == uUserCardDeck.DECK_KIND.ATTACK) ? masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum : masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
			//選択デッキカテゴリに該当するデッキ更新
			if (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) {
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = _v.DeckNum;
				// The local deck info is updated before the server confirms the change. If the
				// request fails, the previous deck is restored and the click lock is reset.
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum (masterDataManager.statusWork.deckEditData.SelectingDeckCategory, uUserCardDeck.DECK_KIND.ATTACK, masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum);
			} else {
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = _v.DeckNum;
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum (masterDataManager.statusWork.deckEditData.SelectingDeckCategory, uUserCardDeck.DECK_KIND.DEFENSE, masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum);
			}

			// The connecting indicator replaces the loading dialog while both requests run.
			// SuccessStatusRefresh and the error paths restore both settings.
			APIAgent.Instance.ForceShowConnectingIndicator();
			APIAgent.Instance.ShowLoadingDialog = false;

			System.Action onError = ()=>{
				if (prevKind == uUserCardDeck.DECK_KIND.ATTACK) {
					masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = prevNum;
				} else {
					masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = prevNum;
				}
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum (prevCategory, prevKind, prevNum);
				APIAgent.Instance.ShowLoadingDialog = true;
				APIAgent.Instance.ForceHideConnectingIndicator();
				this.m_isClick = false;
			};

			//PVP準備中のデッキ情報更新
			if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL) {
				// デッキ変更APIリクエスト
				var req  = new APIRequestUseDeckChangePvP();
				// deckType is 1 for attack and 2 for defense; any mode other than TYPE_NORMAL
				// sends the PvP request instead of the normal one.
				req.deckType = (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? 1 : 2;
				req.deckNum = (int)_v.DeckNum;

				APIAgent.Instance.Access<APIResponseBase>(req, (res7)=>{
					SuccessDeckChange();
				}, (e7)=>{
					onError();
				},null,false,false,false,false);	
			} else {
				// デッキ変更APIリクエスト
				var req  = new APIRequestUseDeckChangeNormal();
				req.deckType = (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? 1 : 2;
				req.deckNum = (int)_v.DeckNum;

				APIAgent.Instance.Access<APIResponseBase>(req, (res7)=>{
					SuccessDeckChange();
				}, (e7)=>{
					onError();
				},null,false,false,false,false);	
			}


		} else {
			LogHelper.Log("=====デッキ、変更しない");
			m_isClick = false;
		}
	}


	//デッキ変更リクエストが成功
	private void SuccessDeckChange()
	{

		// Both success paths of the change request end here: user status, mission clear counts,
		// card list and deck list are fetched in one batch.
		var requests = new List<APIRequestBase>();
		requests.Add(new APIRequestUserStatus());
		//ミッション　更新
		requests.Add (new APIRequestMissionNormalClearCount ());
		requests.Add(new APIRequestCardList());		//カードリスト
		requests.Add(new APIRequestCardDeckList());		//デッキリスト更新

		//ユーザーステータス
		APIAgent.Instance.Access<uUserStatus>(requests,(res2)=>{
			SuccessStatusRefresh();
		}, (e2)=>{
			// If this batch fails, only the indicator and the lock are restored; the selection set
			// in OnClick_SelectDeck is kept, because the change request itself has already
			// succeeded.
			APIAgent.Instance.ShowLoadingDialog = true;
			APIAgent.Instance.ForceHideConnectingIndicator();
			this.m_isClick = false;
		},false,false,false,false);
	}

	private void SuccessStatusRefresh()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();

		// Everything after the OK press runs in the message callback: the icons are redrawn from
		// the new selection, the change canvas is closed through co_TopDeck, the row markers are
		// moved and the lock is released.
		UIDialogMsg.ShowDialog( string.Empty, "デッキを変更しました", UIDialog.CommandType.OK, (x7)=>
		                       {
			//強制的に更新
			RsUtil.StartCoroutineSafe(this, DeckRefresh());

			//リストリフレッシュ
			RsUtil.StartCoroutineSafe(this, co_TopDeck());

			//ボタン初期化
			ChangeDeckListForcus();

			//編集終了
			m_isClick = false;
			
		});
	}

	private IEnumerator co_TobDeck()
	{
		//更新
		yield return RsUtil.StartCoroutineSafe(this, DeckChangeInit());

		yield return null;
		yield return null;
		OnClick_TopDeck();
	}

	//種類毎にリストの変更をする
	private void ChangeDeckListForcus()
	{
		// Moves only the current marker, matching each row by position against the selecting
		// number for the current kind; the category icons set in DeckChangeInit are left as they
		// were.
		uUserCardDeckSet.DECK_CATEGORY _deckCategory = masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
		uUserCardDeck.DECK_KIND _deckKind = masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		int i = 0;
		foreach( uUserCardDeckSet.DECK_NUM _deckNum in uUserCardDeckSet.DeckNumListForCategory(_deckCategory))
		{
			if( masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK )
			{
				//攻撃のレギュラー
				if( masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum == _deckNum ){		//現在のデッキ
					listDeckListItem[i].spriteCurrent.gameObject.SetActive(true);
				}else{
					listDeckListItem[i].spriteCurrent.gameObject.SetActive(false);
				}
			} else{
				//防御のレギュラー
				if( masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum == _deckNum ){		//現在のデッキ
					listDeckListItem[i].spriteCurrent.gameObject.SetActive(true);
				}else{
					listDeckListItem[i].spriteCurrent.gameObject.SetActive(false);
				}
			}
			i++;
		}
	}
	#endregion

	//キャンバスを元のサイズに戻し、ホームデッキANDメニューに戻る
	private void OnClick_TopDeck()
	{
		RsUtil.StartCoroutineSafe(this, co_TopDeck());
	}

	IEnumerator co_TopDeck() {
		//変更画面閉じる
		//キャンバスを戻す
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		// The forefront barrier stays up through this short wait, the fade-out and the back
		// action, and is lifted only after base.OnClick_BackButton.
		yield return new WaitForSeconds(0.17f);
		yield return RsUtil.StartCoroutineSafe(this, CanvasChange.FadeOut (false, false));
		// CanvasOut runs only after the fade-out coroutine has finished.
		CanvasChange.CanvasOut();
		base.OnClick_BackButton();
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
	}
}
