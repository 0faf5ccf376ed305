/*
 * Shows a scrollable list of abilities that can fill one slot of an ability deck, tracks which one
 * the player picks, and sends the edited deck to the server. SetView must run first. It works out
 * the deck number from the ability type and deck category, copies the deck's unlocked ability ids
 * into a working list, and builds one context per row in CreateList. The table view pulls its
 * cells through the listener methods, which read those contexts, so OnClick_Icon updates both the
 * visible cells and the contexts. A tap writes the pick into the working list at EditIndex, and
 * OnClick_Edit (also reached through OnClick_Remove) submits that list, reloads ability, deck and
 * status data, and then fires BackCallback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPartsMaterialDeckEdit : MonoBehaviour, UITableViewListener {
	/// <summary>
	/// Table that asks this class for its row count and cells through the UITableViewListener
	/// methods below.
	/// </summary>
	[SerializeField] private UITableViewWrapper TableView;
	/// <summary>
	/// Per-row state in display order. Cells are built from it, so it must match what the player
	/// has picked, including rows that are scrolled off screen.
	/// </summary>
	private List<ItemBootCntx> ListForTableView;
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UICanvasWidgetBase canvas2;
	private List<UIPartsMaterialListItem> partslist = new List<UIPartsMaterialListItem>();
	[SerializeField] private UIViewMaterialSummary matSummaryBefore;
	[SerializeField] private UIViewMaterialSummary matSummaryAfter;
	[SerializeField] private UICompositeToggle Toggle_HeaderTitle;
	[SerializeField] private GameObject Label_EmptyMaterial;
	[SerializeField] private UICompositeToggle Button_Edit;
	[SerializeField] private UICompositeToggle Button_Remove;
	public int BeforeMaterialId;
	public int EditIndex;
	/// <summary>
	/// First visible cell widgets (at most six) handed to canvas2 so they take part in its intro
	/// animation.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();
	public Action BackCallback;
	private AbilityData.eType m_SelectType;
	private int m_DeckNum;
	/// <summary>
	/// Per-row context. iconSelectedOnly marks the row tapped on this screen as the replacement, so
	/// a second tap on it clears the pick.
	/// </summary>
	public class ItemBootCntx {
		public int abilityId;
		public int deckIndex;
		public bool iconEquipped;
		public bool iconSelected;
		public bool iconSelectedOnly;
	}
	/// <summary>
	/// Ability ids of the edited deck's unlocked slots, in deck order. EditIndex indexes this list,
	/// and it is the list sent to the server.
	/// </summary>
	private List<int> m_workDeck = new List<int>();
	private void Awake() {
		// Registers before any Rebuild so the table's cell requests reach this class.
		TableView.Listener = this;
	}
	/// <summary>
	/// Returns the slot count from player info: the command count for Action, the support count
	/// otherwise. Returns 0 when user status or player info is missing.
	/// </summary>
	private int GetEnableEquipMaterialMax() {
		uUserStatus m = masterDataManager.Instance.UserStatus;
		if (m == null) {
			return 0;
		}
		uUserStatusData data = m.playerInfo;
		if (data == null) {
			return 0;
		}
		if (masterDataManager.statusWork.abilityEditData.editAbilityType == AbilityData.eType.Action) {
			return data.commandAbilityNum;
		}
		return data.supportAbilityNum;
	}
	public IEnumerator SetView() {
		// Action always uses the main action deck. Support uses the colosseum deck when that
		// category is selected, and the main support deck otherwise.
		m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		if (m_SelectType == AbilityData.eType.Action) {
			m_DeckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
		} else {
			if (m_SelectType == AbilityData.eType.Support) {
				if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum) {
					m_DeckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
				} else {
					m_DeckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
				}
			}
		}
		m_workDeck.Clear();
		foreach (var deck in masterDataManager.Instance.UserAbilityDeck.userAbilityDeckList) {
			if (deck.deckNum == m_DeckNum) {
				foreach (var typelist in deck.abilityTypeList) {
					if (m_SelectType == typelist.abilityType) {
						foreach (var ability in typelist.abilityList) {
							// Locked slots are skipped, so m_workDeck holds only the slots that
							// can be edited and its positions can differ from the raw slot order.
							if (ability.lockFlg == 0) {
								m_workDeck.Add( ability.abilityId );
							}
						}
					}
				}
			}
		}
		LogHelper.Log("dev_log @@@@@ BeforeMaterialId : " + BeforeMaterialId);
		if (matSummaryBefore != null) {
			matSummaryBefore.SelectType = m_SelectType;
			matSummaryBefore.MaterialId = BeforeMaterialId;
		}
		if (matSummaryAfter != null) {
			matSummaryAfter.SelectType = m_SelectType;
			// The "after" summary starts empty until an icon is tapped.
			matSummaryAfter.MaterialId = 0;
		}
		if (Toggle_HeaderTitle != null) {
			if (m_SelectType == AbilityData.eType.Action) {
				Toggle_HeaderTitle.booleanValue = true;
			} else {
				Toggle_HeaderTitle.booleanValue = false;
			}
		}
		if (Button_Edit.gameObject.activeSelf) {
			Button_Edit.booleanValue = false;
		}
		// The list must be built before canvas2 gets its targets, because m_targetList is filled
		// during CreateList.
		yield return (StartCoroutine(CreateList()));
		canvas.CanvasIn();
		canvas2.ClearTargetList(0, false);
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();
		yield break;
	}
	public IEnumerator StartCanvasAnim() {
		// Waits for the first canvas to fade in, then starts the second fade without waiting for
		// it.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}
	public void ResetList() {
		RsUtil.StartCoroutineSafe(this, co_ResetList());
	}
	/// <summary>
	/// Rebuilds rows from current data and re-registers the new visible widgets with canvas2 before
	/// fading it in again.
	/// </summary>
	private IEnumerator co_ResetList() {
		yield return RsUtil.StartCoroutineSafe(this, CreateList());
		canvas2.ClearTargetList(0, false);
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}
	private IEnumerator CreateList() {
		partslist.Clear();
		List<AbilityData> ability_list = masterDataManager.statusWork.abilityEditData.GetAbilityFilterCheck(m_SelectType);
		m_targetList.Clear();
		int index = 0;
		ListForTableView = new List<ItemBootCntx>();
		if (ability_list != null && ability_list.Count > 0) {
			foreach (var data in ability_list) {
				if (data == null) {
					continue;
				}
				// In colosseum mode, only abilities with the ColosseumDeck bit in ModeTypeBit are
				// listed.
				if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM) {
					if ((data.ModeTypeBit & (int)AbilityData.eAbilityModeType.ColosseumDeck) == 0) {
						continue;
					}
				}
				bool add = true;
				if (add) {
					ItemBootCntx param = new ItemBootCntx ();
					param.abilityId = data.AbilityId;
					// deckIndex counts only rows actually added, so it stays dense after filtered
					// rows are skipped.
					param.deckIndex = index;
					if (masterDataManager.statusWork.abilityEditData.UserAbility.IsEquipAbility(m_SelectType, data.AbilityId)) {
						param.iconEquipped = true;
					} else {
						param.iconEquipped = false;
					}
					// An equipped ability counts as selected only when it is the slot being
					// replaced. An unequipped one that is BeforeMaterialId or in the working deck
					// shows as selected. For example, ability 7 in the deck and equipped, but not
					// BeforeMaterialId, gets iconSelected false.
					if (BeforeMaterialId == data.AbilityId || m_workDeck.IndexOf( data.AbilityId ) >= 0) {
						
						if (param.iconEquipped) {
							if (BeforeMaterialId == data.AbilityId) {
								param.iconSelected = true;
							} else {
								param.iconSelected = false;
							}
						} else {
							param.iconSelected = true;
						}
					} else {
						param.iconSelected = false;
					}
					index++;
					ListForTableView.Add(param);
				}
			}
		}
		yield return (TableView.Rebuild(0, true));
		List<UIWidget> widgetIDList = TableView.GetWidgetList();
		// Collects widgets 0 through 5: the break comes after the sixth is added.
		for (int i = 0; i < widgetIDList.Count; i++) {
			m_targetList.Add(widgetIDList[i]);
			if (i >= 5) {
				break;
			}
		}
		// index counts added rows, so the empty label appears when every ability was filtered out
		// or none exist.
		if (index == 0) {
			if (Label_EmptyMaterial != null) {
				Label_EmptyMaterial.SetActive(true);
			}
		} else {
			if (Label_EmptyMaterial != null) {
				Label_EmptyMaterial.SetActive(false);
			}
		}
		yield break;
	}
	/// <summary>
	/// The tap needs both a context row and a live cell for abilityId. A cell that has been
	/// scrolled away is not among the children, so the tap is ignored with a warning.
	/// </summary>
	public void OnClick_Icon(int abilityId) {
		UIPartsMaterialListItem tapUIPartsMaterialListItem = null;
		ItemBootCntx aa = ListForTableView.Find( (ItemBootCntx x) => {
			return x.abilityId == abilityId;
		});
		foreach (Transform child in TableView.GetChildList()) {
			UIPartsMaterialListItem item = child.GetComponent<UIPartsMaterialListItem>();
			if (item != null && item.abilityId == abilityId) {
				tapUIPartsMaterialListItem = item;
				break;
			}
		}
		if ( tapUIPartsMaterialListItem == null || aa == null ) {
			Debug.LogWarning("@@@ illigal abilityId = " + abilityId );
			return;
		}
		// A second tap on this screen's own pick clears it. The context is replaced with an
		// unselected copy and the edited slot becomes 0.
		if ( aa.iconSelectedOnly == true ) {
			tapUIPartsMaterialListItem.iconSelected = false;
			if ( ListForTableView != null && ListForTableView.Count > 0 ) {
				for ( int i = 0; i < ListForTableView.Count; i++ ) {
					if ( ListForTableView[i].abilityId == tapUIPartsMaterialListItem.abilityId ) {
						ItemBootCntx a = new ItemBootCntx();
						a.abilityId = ListForTableView[i].abilityId;
						a.deckIndex = ListForTableView[i].deckIndex;
						a.iconEquipped = ListForTableView[i].iconEquipped;
						a.iconSelected = false;
						a.iconSelectedOnly = false;
						ListForTableView[i] = a;
						break;
					}
				}
			}
			matSummaryAfter.MaterialId = 0;
			m_workDeck[EditIndex] = 0;
		} else {
			// Abilities already selected or already in the working deck cannot be picked again.
			if (tapUIPartsMaterialListItem.iconSelected || m_workDeck.Contains(abilityId)) {
				return;
			}
			foreach (Transform child in TableView.GetChildList()) {
				UIPartsMaterialListItem item = child.GetComponent<UIPartsMaterialListItem>();
				if (item != null && item.abilityId != tapUIPartsMaterialListItem.abilityId) {
					// The BeforeMaterialId cell is cleared through iconSelectedSingle, while other
					// cells have iconSelected reset.
					if (item.abilityId == BeforeMaterialId) {
						item.iconSelectedSingle = false;
					} else {
						item.iconSelected = false;
					}
				}
			}
			tapUIPartsMaterialListItem.iconSelected = true;
			if ( ListForTableView != null && ListForTableView.Count > 0 ) {
				for ( int i = 0; i < ListForTableView.Count; i++ ) {
					ItemBootCntx a = new ItemBootCntx();
					a.abilityId = ListForTableView[i].abilityId;
					a.deckIndex = ListForTableView[i].deckIndex;
					a.iconEquipped = ListForTableView[i].iconEquipped;
					a.iconSelected = ListForTableView[i].iconSelected;
					if ( ListForTableView[i].abilityId == tapUIPartsMaterialListItem.abilityId ) {
						a.iconSelected = true;
						a.iconSelectedOnly = true;
					} else if ( ListForTableView[i].abilityId == BeforeMaterialId) {
						// Leaves the BeforeMaterialId row's context unchanged.
						continue;
					} else {
						a.iconSelected = false;
						a.iconSelectedOnly = false;
					}
					ListForTableView[i] = a;
				}
			}
			matSummaryAfter.MaterialId = tapUIPartsMaterialListItem.abilityId;
			// Requires EditIndex to be a valid position in m_workDeck.
			m_workDeck[EditIndex] = tapUIPartsMaterialListItem.abilityId;
		}
		// Button state. For an empty slot, Edit is always shown and is enabled only once something
		// is picked. For a filled slot, Edit is shown when there is a pick, and Remove is shown
		// when there is none.
		if ( BeforeMaterialId ==0 ) {
			Button_Remove.gameObject.SetActive( false );
			if ( matSummaryAfter.MaterialId == 0 ) {
				Button_Edit.gameObject.SetActive( true );
				Button_Edit.booleanValue = false;
			} else {
				Button_Edit.gameObject.SetActive( true );
				Button_Edit.booleanValue = true;
			}
		} else {
			if ( matSummaryAfter.MaterialId == 0 ) {
				Button_Remove.gameObject.SetActive( true );
				Button_Edit.gameObject.SetActive( false );
			} else {
				Button_Remove.gameObject.SetActive( false );
				Button_Edit.gameObject.SetActive( true );
				Button_Edit.booleanValue = true;
			}
		}
	}
	public void OnClick_Remove() {
		// Drops the slot and appends 0, so later abilities shift forward and the length is
		// unchanged. For example, [3,5,8] with EditIndex 1 becomes [3,8,0]. The result is then
		// submitted.
		m_workDeck.RemoveAt( EditIndex );
		m_workDeck.Add( 0 );
		OnClick_Edit();
	}
	private List<int> GetDeckList() {
		List<int> list = new List<int>();
		foreach (var item in ListForTableView) {
			// Keeps ids where exactly one of equipped and selected is true. The cap is checked
			// after each row, and the list is then padded with zeros up to the slot count. For
			// example, a count of 4 with two ids gives [a,b,0,0].
			if (item.iconEquipped || item.iconSelected) {
				if (item.iconEquipped != item.iconSelected) {
					list.Add(item.abilityId);
				}
			}
			if (list.Count >= GetEnableEquipMaterialMax()) {
				break;
			}
		}
		for (int i = list.Count; i < GetEnableEquipMaterialMax(); ++i) {
			list.Add(0);
		}
		return list;
	}
	public void OnClick_Edit() {
		APIAccessParameter apiAccessParam = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter(false, false);
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		// The batch is a time request, then the deck edit, then a request to use that deck. The
		// deck number is chosen by the same rules as in SetView.
		requestList.Add(new APIRequestSystemGetTime());
		APIRequestAbilityDeckEdit req = new APIRequestAbilityDeckEdit();
		req.deckList = m_workDeck;
		if (m_SelectType == AbilityData.eType.Action) {
			req.deckType = (int)m_SelectType;
			req.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
		} else if (m_SelectType == AbilityData.eType.Support) {
			req.deckType = (int)m_SelectType;
			if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum) {
				req.deckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
			} else {
				req.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
			}
		}
		requestList.Add(req);

		// The colosseum category sends the PvP change request; any other category sends the normal
		// one.
		if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum) {
			var changePvpReq = new APIRequestUseAbilityDeckChangePvP();
			if (m_SelectType == AbilityData.eType.Action) {
				changePvpReq.deckType = (int)m_SelectType;
				changePvpReq.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
			} else if (m_SelectType == AbilityData.eType.Support) {
				changePvpReq.deckType = (int)m_SelectType;
				changePvpReq.deckNum = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;
			}
			requestList.Add(changePvpReq);
		} else {
			var changeReq = new APIRequestUseAbilityDeckChangeNormal();
			if (m_SelectType == AbilityData.eType.Action) {
				changeReq.deckType = (int)m_SelectType;
				changeReq.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
			} else if (m_SelectType == AbilityData.eType.Support) {
				changeReq.deckType = (int)m_SelectType;
				changeReq.deckNum = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
			}
			requestList.Add(changeReq);
		}

		APIAgent.Instance.Access<uTime>(requestList,
			(uTime res) => {
				// Only a response with no errorListKey triggers the reload of abilities, decks,
				// user status and mission clear count. The back callback runs after that reload
				// succeeds.
				if (res.errorListKey == null) {
	                List<APIRequestBase> requestList2 = new List<APIRequestBase>();
                 	requestList2.Add(new APIRequestAbilityList());
					requestList2.Add(new APIRequestAbilityDeckList());
					requestList2.Add(new APIRequestUserStatus());
                    requestList2.Add(new APIRequestMissionNormalClearCount());
                    APIAgent.Instance.Access<uAbilityList>(requestList2,
						(uAbilityList res2) => {
                            SuccessCommandDeckEdit();
                        },
                        (APIError e2) => {
                        }
                    );
				}
				else {
					LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			(APIError e) => {
			}
		);
	}
	private void SuccessCommandDeckEdit() {
		// Cleared after it is called, so a repeated success does not run the callback twice.
		if (BackCallback != null) {
			BackCallback();
			BackCallback = null;
		}
	}
	public int NumberOfCell() {
		if (ListForTableView == null) {
			return 0;
		}
		
		return ListForTableView.Count;
	}
	/// <summary>
	/// Returns null for out-of-range indexes. Otherwise it reuses a pooled cell if one exists, else
	/// creates one, and fills it from the row's context.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index) {
		if (ListForTableView == null) {
			return null;
		}
		if (ListForTableView.Count <= index) {
			return null;
		}
		if (index < 0) {
			return null;
		}
		UIPartsMaterialListItem item = null;
		if (TableView.HasPooledObj()) {
			GameObject obj = TableView.GetPooledObj();
			obj.SetActive(true);
			item = obj.GetComponent<UIPartsMaterialListItem>();
		} else {
			item = RsGUIManager.CreateUI<UIPartsMaterialListItem>("UIPartsMaterialListItem");
		}
		item.name = "UIPartsMaterialListItem" + index;
		ItemBootCntx param = ListForTableView[index];
		
		item.abilityId = param.abilityId;
		item.deckIndex = param.deckIndex;
		item.iconEquipped = param.iconEquipped;
		item.iconSelected = param.iconSelected;
		// Gives the cell this instance as its rootObj.
		item.rootObj = this;
		item.SetView();
		return item.gameObject;
	}
	public void CellRemove(int index, GameObject obj) {
		// Returns the cell to the pool for reuse by CellForRowAtIndexPath, and clears its image.
		TableView.AddObjToPool(obj);
		UIPartsMaterialListItem item = obj.GetComponent<UIPartsMaterialListItem>();
		item.ResetImage();
	}
}
