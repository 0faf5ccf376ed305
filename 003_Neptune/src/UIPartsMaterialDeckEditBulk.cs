/*
 * Lets the player choose, in order, which abilities of one type fill the slots of a single ability
 * deck, then sends that choice to the server. SetView reads the deck number and the current slots
 * from the shared status work into m_workDeck, and builds a table view whose rows come from a pool
 * through the UITableViewListener callbacks. Each click updates both the live row components and
 * the ItemBootCntx list, so a row made again later by CellForRowAtIndexPath shows the same order
 * number. OnClick_Edit pads the picks with zeros to the slot limit, sends the edit and deck-switch
 * requests, reloads ability, deck and status data, and then calls BackCallback once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIPartsMaterialDeckEditBulk : MonoBehaviour, UITableViewListener {
	[SerializeField]
	private UITableViewWrapper TableView = null;
	/// <summary>
	/// Per-row data for the table view, rebuilt by CreateList and kept in step with m_workDeck, so
	/// that a row recreated from it shows the current selection number.
	/// </summary>
	private List<ItemBootCntx> ListForTableView = null;

	[SerializeField]
	private UICanvasWidgetBase canvas = null;
	[SerializeField]
	private UICanvasWidgetBase canvas2 = null;

	[SerializeField]
	private UICompositeToggle Toggle_HeaderTitle = null;
	[SerializeField]
	private UICompositeToggle Toggle_BorderTitle = null;

	[SerializeField]
	private UILabel Label_SlotNum = null;

	[SerializeField]
	private GameObject Label_EmptyMaterial = null;

	[SerializeField]
	private UICompositeToggle Button_Edit = null;

	public Action BackCallback;

	private List<UIPartsMaterialListItem> partslist = new List<UIPartsMaterialListItem>();
	/// <summary>
	/// Holds up to the first nine row widgets after a rebuild; canvas2 is given these as its
	/// animation targets.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	private AbilityData.eType m_SelectType = AbilityData.eType.Action;
	/// <summary>
	/// m_selectCnt tracks m_workDeck.Count; m_firstSelectCnt is that count as it was at SetView,
	/// and OnClick_AllClear reads it.
	/// </summary>
	private int m_selectCnt = 0;
	private int m_firstSelectCnt = 0;
	private int m_DeckNum = 0;
	/// <summary>
	/// Chosen ability ids in the order they were picked; an id's position plus one is the number
	/// shown on its row.
	/// </summary>
	private List<int> m_workDeck = new List<int>();


	void Start() {
		TableView.Listener = this;
	}

	/// <summary>
	/// Slot limit for the type being edited. It reads editAbilityType from status work, not
	/// m_SelectType. It returns 0 when user status or player info is missing, and then OnClick_Icon
	/// refuses every new pick.
	/// </summary>
	private int GetEnableEquipMaterialMax() {

		uUserStatus userStatus = masterDataManager.Instance.UserStatus;
		if (userStatus == null) {
			return 0;
		}
		uUserStatusData statusData = userStatus.playerInfo;
		if (statusData == null) {
			return 0;
		}

		if (masterDataManager.statusWork.abilityEditData.editAbilityType == AbilityData.eType.Action) {
			return statusData.commandAbilityNum;
		} else {
			return statusData.supportAbilityNum;
		}
	}

	/// <summary>
	/// Action decks use MainDeckNumAction. Support decks use the colosseum deck or the main support
	/// deck, depending on SelectingDeckCategory. Any other type keeps the m_DeckNum from the
	/// previous call.
	/// </summary>
	public IEnumerator SetView() {
		m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		if (m_SelectType == AbilityData.eType.Action)
		{
			m_DeckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
		}
		else if (m_SelectType == AbilityData.eType.Support)
		{
			if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
			{
				m_DeckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
			}
			else
			{
				m_DeckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
			}
		}

		// Reloads the work deck from the stored deck data, keeping only slots that are unlocked
		// (lockFlg 0) and hold an ability (id above 0), in stored order; e.g. slots [12, 0, 7]
		// give [12, 7] and a count of 2.
		m_workDeck.Clear();
		m_selectCnt = 0 ;
		foreach (uAbilityDeckList deckData in masterDataManager.Instance.UserAbilityDeck.userAbilityDeckList)
		{
			//指定のデッキ
			if (deckData.deckNum == m_DeckNum)
			{
				foreach (uAbilityTypeList deckType in deckData.abilityTypeList)
				{
					//主（装備スキル）か支
					if (m_SelectType == deckType.abilityType)
					{
						foreach (uAbilityListSingle deck in deckType.abilityList)
						{
							//普通のスキルがあるときだけセットする
							if (deck.lockFlg == 0 && deck.abilityId > 0)
							{
								m_selectCnt++;
								m_workDeck.Add(deck.abilityId);
							}
						}
					}
				}
			}
		}
		m_firstSelectCnt = m_selectCnt;

		if (Toggle_HeaderTitle != null)
		{
			Toggle_HeaderTitle.booleanValue = (m_SelectType == AbilityData.eType.Action) ? true : false;
		}
		if (Toggle_BorderTitle != null)
		{
			Toggle_BorderTitle.booleanValue = (m_SelectType == AbilityData.eType.Action) ? true : false;
		}
		if (Label_SlotNum != null)
		{
			// Shows picks against the limit, e.g. "2/5".
			Label_SlotNum.text = m_selectCnt.ToString() + "/" + GetEnableEquipMaterialMax();
		}
		// The edit button starts off and is turned on only by a click that changes the selection.
		Button_Edit.booleanValue = false;


		// CreateList must finish first, because it fills m_targetList from the rebuilt table that
		// canvas2 then animates.
		yield return RsUtil.StartCoroutineSafe(this, CreateList());

		canvas.CanvasIn();
		canvas2.ClearTargetList ();
		canvas2.AddTargetList(0, m_targetList, null, null);
		canvas2.CanvasIn();

		yield break;
	}


	/// <summary>
	/// Fades the main canvas fully in before canvas2 starts.
	/// </summary>
	public IEnumerator StartCanvasAnim() {
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		yield break;
	}

	/// <summary>
	/// Rebuilds the rows without reloading m_workDeck, so unsent picks keep their numbers.
	/// </summary>
	public void ResetList() {
		RsUtil.StartCoroutineSafe(this, co_ResetList());
	}

	IEnumerator co_ResetList() {
		yield return RsUtil.StartCoroutineSafe(this, CreateList());

		canvas2.ClearTargetList ();
		canvas2.AddTargetList(0, m_targetList, null, null);
		canvas2.CanvasIn();

		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	/// <summary>
	/// Returns the 1-based position in m_workDeck, or 0 when the id is not chosen; with [12, 7], id
	/// 7 gives 2 and id 30 gives 0.
	/// </summary>
	private int GetSelectIndex(int abilityId) {
		int idx = m_workDeck.IndexOf(abilityId);
		if (idx < 0) {
			return 0;
		}
		return idx + 1;
	}

	/// <summary>
	/// Skips null entries. In colosseum mode it also skips abilities whose ModeTypeBit lacks bit
	/// value 2. deckIndex counts only the rows added, so it can differ from the position in
	/// ability_list.
	/// </summary>
	private IEnumerator CreateList() {
		partslist.Clear();

		List<AbilityData> ability_list = masterDataManager.statusWork.abilityEditData.GetAbilityFilterCheck(m_SelectType);

		m_targetList.Clear();

		ListForTableView = new List<ItemBootCntx>();

		int index = 0;

		if (ability_list != null && ability_list.Count > 0) {
			foreach (AbilityData data in ability_list) {
				if (data == null) { continue; }
				// モードでビット外していたらスキップ
				if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM)
				{
					if ((data.ModeTypeBit & 2) == 0) { continue; }
				}
				LogHelper.Log("dev_log @@@@@ data.AbilityId : " + data.AbilityId);
				bool add = true;
				{
					if (add) {
						ItemBootCntx cntx = new ItemBootCntx();
						cntx.abilityId = data.AbilityId;
						cntx.deckIndex = index;
						if (masterDataManager.statusWork.abilityEditData.UserAbility.IsEquipAbility(m_SelectType, data.AbilityId)) {
							cntx.iconEquippedOnly = true;
						}
						else
						{
							cntx.iconEquippedOnly = false;
						}
						cntx.iconSelectedBulk = GetSelectIndex(data.AbilityId);
						ListForTableView.Add(cntx);
						index++;
					}
				}
			}
		}

		//リストのビュー作ってから、widgetを検索で
		yield return TableView.Rebuild();

		// The break comes after the add, so widgets 0 to 8 are taken: nine at most.
		List<UIWidget> widgetList = TableView.GetWidgetList();
		for (int i = 0; i < widgetList.Count; i++) {
			m_targetList.Add(widgetList[i]);
			if (i >= 8) {
				break;
			}
		}

		// The empty label shows when no row was added, including when the colosseum filter removed
		// everything.
		if (index == 0) {
			if (Label_EmptyMaterial != null) {
				Label_EmptyMaterial.SetActive (true);
			}
		} else {
			if (Label_EmptyMaterial != null) {
				Label_EmptyMaterial.SetActive(false);
			}
		}

	}

	/// <summary>
	/// A selected row is removed, and every later pick moves down one place; e.g. with [12, 7, 30],
	/// removing 7 renumbers 30 from 3 to 2 on visible rows and in every context. An unselected row
	/// is added as count + 1 only while below the limit; otherwise the click returns before the
	/// label or button change.
	/// </summary>
	private void OnClick_Icon(UIPartsMaterialListItem _v) {
		//外したとき
		if (_v.iconSelectedBulk > 0)
		{
			_v.iconSelectedBulk = 0;
			m_selectCnt--;
			m_workDeck.Remove(_v.abilityId);

			//外れたやつ以外から探す
			foreach (Transform _trans in TableView.GetChildList())
			{
				UIPartsMaterialListItem item = _trans.GetComponent<UIPartsMaterialListItem>();
				if (item != null) {
					if (item.iconSelectedBulk > 0) {
						item.iconSelectedBulk = GetSelectIndex(item.abilityId);
					}
				}
			}

			//データもずれるので全部直す
			if (ListForTableView != null && ListForTableView.Count > 0)
			{
				for (int i = 0 ; i < ListForTableView.Count ; i++)
				{
					// Each entry is replaced by a new context instead of being edited in place.
					ItemBootCntx cntx = new ItemBootCntx();
					cntx.abilityId = ListForTableView[i].abilityId;
					cntx.deckIndex = ListForTableView[i].deckIndex;
					cntx.iconEquippedOnly = ListForTableView[i].iconEquippedOnly;
					cntx.iconSelectedBulk = GetSelectIndex(cntx.abilityId);

					ListForTableView[i] = cntx;
				}
			}
		}
		else if ( m_selectCnt < GetEnableEquipMaterialMax())
		{
			//現在表示されている物もつける
			_v.iconSelectedBulk = m_selectCnt + 1;
			//データも直す
			if (ListForTableView != null && ListForTableView.Count > 0)
			{
				for (int i = 0; i < ListForTableView.Count; i++)
				{
					if (ListForTableView[i].abilityId == _v.abilityId)
					{
						ItemBootCntx cntx = new ItemBootCntx();
						cntx.abilityId = ListForTableView[i].abilityId;
						cntx.deckIndex = ListForTableView[i].deckIndex;
						cntx.iconEquippedOnly = ListForTableView[i].iconEquippedOnly;
						cntx.iconSelectedBulk = m_selectCnt + 1;

						ListForTableView[i] = cntx;
					}
				}
			}

			m_workDeck.Add(_v.abilityId);
			m_selectCnt++;
		}
		else
		{
			return ;
		}

		if (Label_SlotNum != null) {
			Label_SlotNum.text = m_selectCnt.ToString() + "/" + GetEnableEquipMaterialMax();
		}
		// Any accepted click turns the button on, even if the picks end up the same as they
		// started.
		Button_Edit.booleanValue = true;
	}

	/// <summary>
	/// Copies the picks and pads them with 0 up to the limit; [12, 7] with a limit of 4 gives [12,
	/// 7, 0, 0]. Picks already at or above the limit are sent unpadded.
	/// </summary>
	private List<int> GetDeckList() {

		List<int> lst = new List<int>();
		for (int i = 0 ; i < m_workDeck.Count ; i++) {
			lst.Add(m_workDeck[i]);
		}
		for (int i = lst.Count ; i < GetEnableEquipMaterialMax() ; i++) {
			lst.Add(0);
		}
		return lst;
	}


	//編集ボタン
	public void OnClick_Edit() {

		APIAccessParameter accessParameter = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter();
		List<APIRequestBase> reqList = new List<APIRequestBase>();
		reqList.Add(new APIRequestSystemGetTime());

		//装備変更依頼
		APIRequestAbilityDeckEdit req2 = new APIRequestAbilityDeckEdit();
		LogHelper.Log("dev_log @@@@@ m_selectCnt : "+m_selectCnt);
		// The batch is sent in order: a time request, the deck edit, then a deck-switch request,
		// which is the PvP one for the colosseum category and the normal one otherwise. The deck
		// numbers follow the same choice as SetView.
		req2.deckList = GetDeckList();
		if (m_SelectType == AbilityData.eType.Action)
		{
			req2.deckType = (int)m_SelectType;
			req2.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
		}
		else if (m_SelectType == AbilityData.eType.Support)
		{
			req2.deckType = (int)m_SelectType;
			if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
			{
				req2.deckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
			}
			else
			{
				req2.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
			}
		}
		reqList.Add(req2);

		if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
		{
			//使用アビリティデッキ切り替え通信：ＰＶＰ
			APIRequestUseAbilityDeckChangePvP req3 = new APIRequestUseAbilityDeckChangePvP();
			if (m_SelectType == AbilityData.eType.Action)
			{
				req3.deckType = (int)m_SelectType;
				req3.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
			}
			else if (m_SelectType == AbilityData.eType.Support)
			{
				req3.deckType = (int)m_SelectType;
				req3.deckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
			}
			reqList.Add(req3);
		}
		else
		{
			//使用アビリティデッキ切り替え通信：通常
			APIRequestUseAbilityDeckChangeNormal req3 = new APIRequestUseAbilityDeckChangeNormal();
			if (m_SelectType == AbilityData.eType.Action)
			{
				req3.deckType = (int)m_SelectType;
				req3.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
			}
			else if (m_SelectType == AbilityData.eType.Support)
			{
				req3.deckType = (int)m_SelectType;
				req3.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
			}
			reqList.Add(req3);
		}

        // The reload of abilities, decks, status and mission clear count runs only when the first
        // response has no errorListKey. A key is only logged, and both error callbacks are empty,
        // so on failure BackCallback is not called.
        APIAgent.Instance.Access<uTime>(reqList, delegate(uTime res) {
			if (res.errorListKey == null) {
				List<APIRequestBase> reqList2 = new List<APIRequestBase>();
				reqList2.Add(new APIRequestAbilityList());
				reqList2.Add(new APIRequestAbilityDeckList());
				reqList2.Add(new APIRequestUserStatus());
				reqList2.Add(new APIRequestMissionNormalClearCount());
		        APIAgent.Instance.Access<uAbilityList>(reqList2, delegate(uAbilityList res2) {
					SuccessCommandDeckEdit();
		        },delegate(APIError e2) {
		        }, false, false, false, false);
			}
			else 
			{
				LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
			}
        },delegate(APIError e) {
        }, false, false, false, false);
	}

	/// <summary>
	/// Clears the callback after calling it, so a repeated success does not run it twice.
	/// </summary>
	private void SuccessCommandDeckEdit() {
		if (BackCallback != null) {
			BackCallback();
			BackCallback = null;
		}
	}


	//全て解除
	private void OnClick_AllClear(){
		// Drops every pick from the data, the visible rows and the stored contexts. The edit
		// button is turned on only if the deck had picks at SetView, so clearing a deck that
		// started empty leaves nothing to send.
		m_selectCnt = 0;
		m_workDeck.Clear();
		bool enabled = true;
		if (m_firstSelectCnt == 0)
		{
			enabled = false;
		}
		else
		{
			enabled = true;
		}
		foreach (Transform _trans in TableView.GetChildList())
		{
			UIPartsMaterialListItem item = _trans.GetComponent<UIPartsMaterialListItem>();
			if (item != null) {
				if (item.iconSelectedBulk > 0) {
					item.iconSelectedBulk = 0;
				}
			}
		}

		//データも直す
		if (ListForTableView != null && ListForTableView.Count > 0)
		{
			for (int i = 0 ; i < ListForTableView.Count ; i++)
			{
				if (ListForTableView[i].iconSelectedBulk > 0)
				{
					ItemBootCntx cntx = new ItemBootCntx();
					cntx.abilityId = ListForTableView[i].abilityId;
					cntx.deckIndex = ListForTableView[i].deckIndex;
					cntx.iconEquippedOnly = ListForTableView[i].iconEquippedOnly;
					cntx.iconSelectedBulk = 0;

					ListForTableView[i] = cntx;
				}
			}
		}

		if (Label_SlotNum != null) {
			Label_SlotNum.text = m_selectCnt.ToString() + "/" + GetEnableEquipMaterialMax();
		}

		Button_Edit.booleanValue = enabled;
	}
	//-------------------------------------------------------------------------------
	// UITableViewListener
	//-------------------------------------------------------------------------------
	/// <summary>
	/// リストオブジェクトの数をTableViewに教える
	/// </summary>
	/// <returns>The of cell.</returns>
	public int NumberOfCell() {
		// Row count for the table view; 0 before CreateList has run.
		return (ListForTableView == null) ? 0 : ListForTableView.Count;
	}
	
	/// <summary>
	/// 指定indexの表示したいオブジェクトを生成して渡す
	/// </summary>
	/// <returns>The for row at index path.</returns>
	/// <param name="index">Index.</param>
	public GameObject CellForRowAtIndexPath(int index) {
		// Returns null for a missing list or an index outside 0 to Count - 1.
		if (ListForTableView == null) {
			return null;
		}
		if (ListForTableView.Count <= index) {
			return null;
		}
		if (index < 0 ) {
			return null;
		}
		UIPartsMaterialListItem obj = null;

		// Reuses a pooled row when one exists; otherwise a new one is made.
		if (TableView.HasPooledObj()) {
			// プール取り出し
			GameObject retObj = TableView.GetPooledObj();
			retObj.SetActive(true);
			obj = retObj.GetComponent<UIPartsMaterialListItem>();
		} else {
			// 無かったら新規作成
			obj = RsGUIManager.CreateUI<UIPartsMaterialListItem>("UIPartsMaterialListItem");
		}
		obj.name = "UIPartsMaterialListItem" + index;

		// Copies this index's stored context onto the component, so a reused row shows its own
		// ability and number, not the previous one.
		ItemBootCntx cntx = ListForTableView[index];
		obj.abilityId = cntx.abilityId;
		obj.deckIndex = cntx.deckIndex;
		obj.iconEquippedOnly = cntx.iconEquippedOnly;
		obj.iconSelectedBulk = cntx.iconSelectedBulk;
		// The click handler is registered with NGUI EventDelegate by method name, with the row
		// component as its argument, so OnClick_Icon receives the clicked row. Renaming that
		// method breaks the link.
		obj.SetView();

		//イベントを渡してあげる
		EventDelegate.Add(obj.itemButton.CallbackOnClick, new EventDelegate(this, "OnClick_Icon", obj));
		//元のゲームオブジェクトを返却
		return obj.gameObject;
	}
	
	/// <summary>
	/// 指定indexの表示オブジェクトをプールに貯めるように渡す
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="obj">Object.</param>
	public void CellRemove(int index, GameObject obj) {
		// ゲームオブジェクトをプールに貯める
		TableView.AddObjToPool(obj);

		// Returns the row to the pool and clears its image, ready for reuse.
		UIPartsMaterialListItem v = obj.GetComponent<UIPartsMaterialListItem>();
		v.ResetImage();
	}


	/// <summary>
	/// Saved state of one row: ability, row index, whether the ability is equipped, and its
	/// selection number (0 when not chosen).
	/// </summary>
	private class ItemBootCntx {
		public int abilityId = 0;
		public int deckIndex = 0;
		public bool iconEquippedOnly = false;
		public int iconSelectedBulk = 0;
	}
}
