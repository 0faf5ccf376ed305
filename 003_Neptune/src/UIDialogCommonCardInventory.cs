/*
 * Shows the player's weapon or armor cards as a table of five-card rows and lets the player pick
 * one or several of them for the mode in masterDataManager.Instance.CurrentCardInventoryType. Init
 * reads that mode once to set the title, selection type and OK toggle, pre-pools eight row
 * objects, then calls RestructCardList. That coroutine builds userCardList through CreateCardList,
 * rebuilds the table and auto-selects through pageBase_OnValueChanged. The table view pulls rows
 * back through the listener methods, which slice userCardList five cards at a time and recycle
 * rows through its pool. Icon clicks update the shared masterDataManager.smithWork state and the
 * OK toggle, and OnClick_OK copies that selection into the per-mode data before closing or opening
 * the next dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TMPro;

using UnityEngine;

using point;

public class UIDialogCommonCardInventory : UIDialog, UITableViewListener, UITableViewListener2
{
	[SerializeField]
	private GameObject objectReaction;

	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private UIPartsCardInventoryLine PartsPrefab;

	[SerializeField]
	private UIScrollView scrollView;

	private UIHeaderTitle headerTitle;

	[SerializeField]
	private TextMeshPro tmTitle;

	/// <summary>
	/// Chosen per mode in Init: SingleDirect confirms on click, SinglePoint waits for OK, and Multi
	/// toggles cards in smithWork.SelectedUserCardIdList. Modes that the Init switch does not list
	/// keep the serialized value.
	/// </summary>
	public UIDialogCommonCardInventory.SelectionType selectionType;

	[SerializeField]
	private Texture smithTexture;

	[SerializeField]
	private Texture noirTexture;

	[SerializeField]
	private UILabel labelSortType;

	[SerializeField]
	private UICompactToggle toggleOKButton;

	[SerializeField]
	private GameObject viewArea;

	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	[SerializeField]
	private UILabel labelAlert;

	[SerializeField]
	private UISprite buttonAddCard;

	[SerializeField]
	private UILabel labelCardType;

	[SerializeField]
	private UILabel labelCardCntArms;

	[SerializeField]
	private UILabel labelCardCntDeffence;

	[SerializeField]
	private UIViewUserSummary userSumamryCardCnt;

	[SerializeField]
	private UICompositeToggle cToggleTab;

	[SerializeField]
	private UICompositeToggle cToggleIsLayout;

	[SerializeField]
	private UITransition transitionUI;

	[SerializeField]
	private UIButtonTween buttonBackNormal;

	[SerializeField]
	private UICompositeToggle cToggleIsNoSkill;

	[SerializeField]
	private UITransition transitionBase;

	[SerializeField]
	private UITexture textureEmptyArms;

	[SerializeField]
	private GameObject Btn_CloseAll;

	[SerializeField]
	private UIPanel footer;

	private UIPartsCommonBack commonBack;

	/// <summary>
	/// Flat list behind the table, read five entries per row. For AllArms with no rarity filter it
	/// is the same list object as masterDataManager's sorted attack or defense list, not a copy.
	/// </summary>
	private List<uUserCard> userCardList;

	/// <summary>
	/// Backing store for CurrentUserCardId. Values of zero or less mean no card is selected.
	/// </summary>
	private int currentUserCardId;

	/// <summary>
	/// Icon last clicked in AllArms or long-pressed. OnCallbackDetailDialog reads it after the
	/// detail dialog closes.
	/// </summary>
	private UIPartsCardIcon currentUserIcon;

	/// <summary>
	/// While set, pageBase_OnValueChanged skips its automatic first-card click. It is set when an
	/// Enhance or LimitBreak base has not been chosen yet.
	/// </summary>
	private bool checkFirstCard;

	[SerializeField]
	private UILabel labelSelectArms;

	/// <summary>
	/// Row indices drained by Update, at most one per frame.
	/// </summary>
	private Queue<int> LoadPartsQueue = new Queue<int>();

	/// <summary>
	/// Gates SetSelectedCard, SetDefaultSelectedCard and pageBase_OnValueChanged. When false, Init
	/// hides viewArea.
	/// </summary>
	private bool UseCardSummaryHeader = true;

	/// <summary>
	/// Makes the rarity-one preselection in CreateCardList run only on the first list build of this
	/// dialog instance.
	/// </summary>
	private bool isFirstAccess = true;

	/// <summary>
	/// Rounds up to whole rows of five. For example, 12 cards give 12 / 5 = 2 plus 1 for the
	/// remainder, so 3 rows. 10 cards give exactly 2.
	/// </summary>
	public int NumberOfCell()
	{
		if (this.userCardList == null)
		{
			return 0;
		}
		return this.userCardList.Count / 5 + ((this.userCardList.Count % 5 <= 0) ? 0 : 1);
	}

	public int HeightForRowAtIndexPath(int index)
	{
		return 0;
	}

	private void Update()
	{
		// Hands the table view one queued row per frame, so queued cell setup is spread across
		// frames.
		if (this.LoadPartsQueue.Count > 0)
		{
			int rowIndex = this.LoadPartsQueue.Dequeue();
			this.TableView.RequestCellSetting(rowIndex);
		}
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		// Bounds checks below return null for a missing list, an index past the last row, or a
		// negative index.
		global::Debug.LogWarning("[" + Time.frameCount + "] CellForRowAtIndexPath(" + index + ") list=" + ((this.userCardList == null) ? 0 : this.userCardList.Count), false);
		if (this.userCardList == null)
		{
			return null;
		}
		if (this.NumberOfCell() <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		UIPartsCardInventoryLine uipartsCardInventoryLine = null;
		// Reuses a pooled row when there is one, such as the eight created in Init or one returned
		// by CellRemove. A new row is instantiated from PartsPrefab only when the pool is empty.
		if (this.TableView.HasPooledObj())
		{
			GameObject poolobj = this.TableView.GetPooledObj();
			poolobj.SetActive(true);
			uipartsCardInventoryLine = poolobj.GetComponent<UIPartsCardInventoryLine>();
		}
		else
		{
			uipartsCardInventoryLine = UnityEngine.Object.Instantiate<UIPartsCardInventoryLine>(this.PartsPrefab);
		}
		// A full row takes 5 cards. Only a row that would run past the end takes the remainder.
		// With 12 cards, row 2 gives 10 + 5 = 15 > 12, so 12 % 5 = 2 cards from index 10. With 10
		// cards, row 1 gives 5 + 5 = 10, which is not greater, so it still takes 5.
		int cardCount = (index * 5 + 5 > this.userCardList.Count) ? (this.userCardList.Count % 5) : 5;
		uipartsCardInventoryLine.SetCards(this.userCardList.GetRange(index * 5, cardCount));
		uipartsCardInventoryLine.Show();
		return uipartsCardInventoryLine.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		// Clears the row's cards before pooling so that CellForRowAtIndexPath can fill it again
		// with a new range.
		UIPartsCardInventoryLine line = obj.GetComponent<UIPartsCardInventoryLine>();
		line.ResetCards();
		this.TableView.AddObjToPool(obj);
	}

	private void OnDestroy()
	{
		// Empties the asset manager's card icon pool when the dialog goes away.
		RsSingleton<RsAssetManager>.Instance.CardIconPoolClear();
	}

	public int CurrentCardId
	{
		// Write-only. It only forwards the card id to the summary view when that view exists.
		set
		{
			if (this.viewCardSummary)
			{
				this.viewCardSummary.CardId = value;
			}
		}
	}

	public int CurrentUserCardId
	{
		get
		{
			return this.currentUserCardId;
		}
		// Also mirrors the id into smithWork.CurrentUserCardId. The summary panel is hidden,
		// refilled and shown again, and a value of zero or less resets it, shows the empty-arms
		// texture and turns the OK toggle off.
		set
		{
			this.currentUserCardId = value;
			masterDataManager.smithWork.CurrentUserCardId = value;
			if (this.viewCardSummary)
			{
				this.transitionBase.Hide(false);
				if (value > 0)
				{
					this.viewCardSummary.gameObject.SetActive(true);
					this.viewCardSummary.UserCardId = this.CurrentUserCardId;
				}
				else
				{
					this.viewCardSummary.ResetParam();
					if (this.textureEmptyArms)
					{
						this.textureEmptyArms.gameObject.SetActive(true);
					}
					this.toggleOKButton.gameObject.SetActive(false);
					this.toggleOKButton.GetComponent<Collider>().enabled = false;
				}
				// The no-skill indicator is set when the card is not found or has no card skill,
				// and cleared when it has one.
				uUserCard userCard = masterDataManager.Instance.GetUserCard(this.CurrentUserCardId);
				if (userCard != null && userCard.cardSkillId > 0)
				{
					if (this.cToggleIsNoSkill)
					{
						this.cToggleIsNoSkill.booleanValue = false;
					}
				}
				else if (this.cToggleIsNoSkill)
				{
					this.cToggleIsNoSkill.booleanValue = true;
				}
				this.transitionBase.Show(true);
			}
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override IEnumerator Init()
	{
		// Coroutine run when the dialog opens. It waits one frame after setting the scroll speed
		// before configuring the parts that depend on the current mode.
		UISupporter.SetScrollSpeed(this.scrollView, UISupporter.SCROLL_SPEED.FAST);
		yield return null;
		if (this.cToggleIsLayout != null)
		{
			this.cToggleIsLayout.booleanValue = false;
		}
		this.labelSelectArms.gameObject.SetActive(false);
		this.commonBack = UIPartsCommonBack.Create(this.footer, false, null);
		this.commonBack.isDialog = true;
		string title = string.Empty;
		string message = string.Empty;
		string armsCategory = string.Empty;
		// Category word spliced into the prompt messages, chosen by whether the current kind is
		// ATTACK.
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			armsCategory = "武器";
		}
		else
		{
			armsCategory = "防具";
		}
		if (this.buttonAddCard)
		{
			this.buttonAddCard.gameObject.SetActive(false);
		}
		// Each mode sets the title, prompt, selection type and starting OK toggle state.
		// Decomposition also clears the leftover smithWork selection lists, and SkillEnhance
		// clears skillUpData.
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
		case masterDataManager.ProcessType.AllArms:
			this.UseCardSummaryHeader = true;
			title = "武具一覧";
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				message = "詳細を確認したい武器を選んでくれ";
			}
			else
			{
				message = "詳細を確認したい防具を選んでくれ";
			}
			this.selectionType = UIDialogCommonCardInventory.SelectionType.SinglePoint;
			this.buttonBackNormal.gameObject.SetActive(false);
			this.toggleOKButton.gameObject.SetActive(false);
			this.commonBack.gameObject.SetActive(false);
			this.Btn_CloseAll.SetActive(true);
			this.userSumamryCardCnt.gameObject.SetActive(true);
			break;
		case masterDataManager.ProcessType.Enhance:
			title = "武具強化";
			message = "強化する" + armsCategory + "を選んでくれ";
			this.selectionType = UIDialogCommonCardInventory.SelectionType.SinglePoint;
			this.UseCardSummaryHeader = true;
			this.toggleOKButton.Active(true, true);
			this.toggleOKButton.GetComponent<Collider>().enabled = true;
			break;
		case masterDataManager.ProcessType.SkillEnhance:
			this.selectionType = UIDialogCommonCardInventory.SelectionType.SinglePoint;
			title = "スキル強化";
			message = "スキル強化する" + armsCategory + "を選んでくれ";
			this.UseCardSummaryHeader = true;
			this.toggleOKButton.Deactive(true, true);
			masterDataManager.smithWork.skillUpData.Clear();
			break;
		case masterDataManager.ProcessType.LimitBreak:
			title = "限界突破";
			message = "限界突破する" + armsCategory + "を選んでくれ";
			this.selectionType = UIDialogCommonCardInventory.SelectionType.SinglePoint;
			this.UseCardSummaryHeader = true;
			this.toggleOKButton.Active(true, true);
			this.toggleOKButton.GetComponent<Collider>().enabled = true;
			if (this.textureEmptyArms)
			{
				this.textureEmptyArms.gameObject.SetActive(true);
			}
			break;
		case masterDataManager.ProcessType.LimitBreakMaterial:
			title = "限界突破素材";
			message = "限界突破素材にする" + armsCategory + "を選んでくれ";
			this.selectionType = UIDialogCommonCardInventory.SelectionType.Multi;
			this.UseCardSummaryHeader = true;
			this.toggleOKButton.Active(true, true);
			this.toggleOKButton.GetComponent<Collider>().enabled = true;
			break;
		case masterDataManager.ProcessType.Decomposition:
			title = "分解する武具";
			// When the rarity-one filter is on, the title changes so that it shows only rarity-one
			// cards can be chosen.
			if (RsSingleton<SmithWork>.Instance.IsRareUnder1)
			{
				title = "分解 ▶ ★1のみ選択";
			}
			message = "分解する" + armsCategory + "を選んでくれ";
			this.selectionType = UIDialogCommonCardInventory.SelectionType.Multi;
			this.UseCardSummaryHeader = true;
			this.toggleOKButton.Deactive(true, true);
			masterDataManager.smithWork.decompositionUserCardIdList.Clear();
			masterDataManager.smithWork.decompositionData.Clear();
			masterDataManager.smithWork.SelectedUserCardIdList.Clear();
			masterDataManager.smithWork.decompositionData.materialUserCardIdList.Clear();
			this.labelSelectArms.gameObject.SetActive(true);
			if (this.textureEmptyArms)
			{
				this.textureEmptyArms.gameObject.SetActive(true);
			}
			break;
		}
		this.tmTitle.text = title;
		if (!this.UseCardSummaryHeader)
		{
			this.viewArea.SetActive(false);
		}
		// Copies the stored sort choice for the current kind into smithWork before the label and
		// the card list read it.
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
		}
		else
		{
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
		}
		if (this.labelSortType)
		{
			this.labelSortType.text = masterDataManager.smithWork.selectedSortTypeStr(masterDataManager.Instance.CurrentCardInventoryKind);
		}
		// The summary starts hidden for these two modes. The CurrentUserCardId setter turns it
		// back on once a positive id is selected.
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition || masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			this.viewCardSummary.gameObject.SetActive(false);
		}
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.AllArms)
		{
			if (this.toggleOKButton)
			{
				this.toggleOKButton.gameObject.SetActive(false);
			}
		}
		else
		{
			// Every mode in the switch above sets SinglePoint or Multi, so the toggle is hidden
			// here only for SingleDirect.
			bool isOKButtonVisible = this.selectionType == UIDialogCommonCardInventory.SelectionType.SinglePoint || this.selectionType == UIDialogCommonCardInventory.SelectionType.Multi;
			if (this.toggleOKButton)
			{
				this.toggleOKButton.gameObject.SetActive(isOKButtonVisible);
			}
		}
		// Re-opening material selection with cards already chosen re-enables OK, because Init's
		// LimitBreakMaterial case does not clear the list.
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial && masterDataManager.smithWork.SelectedUserCardIdList.Count > 0)
		{
			this.toggleOKButton.Active(true, true);
			this.toggleOKButton.GetComponent<Collider>().enabled = true;
		}
		// Pre-fills the table view pool with eight empty, inactive rows. CellForRowAtIndexPath
		// then takes rows from the pool before it instantiates new ones.
		for (int n = 0; n < 8; n++)
		{
			UIPartsCardInventoryLine uipartsCardInventoryLine = UnityEngine.Object.Instantiate<UIPartsCardInventoryLine>(this.PartsPrefab);
			uipartsCardInventoryLine.ResetCards();
			uipartsCardInventoryLine.gameObject.SetActive(false);
			this.TableView.AddObjToPool(uipartsCardInventoryLine.gameObject);
		}
		// Waits for the icon load of card id 0 to finish before the list is built. The load
		// callback ignores its texture.
		yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(0, null, delegate(Texture2D x)
		{
		}, true);
		// The listener must be set before RestructCardList, because the table rebuild calls back
		// into NumberOfCell and CellForRowAtIndexPath.
		this.TableView.Listener = this;
		this.RestructCardList();
		// Tab index 0 is the attack tab and 1 is the defense tab.
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			this.cToggleTab.indexValue = 0;
		}
		else
		{
			this.cToggleTab.indexValue = 1;
		}
		this.transitionUI.Show(true);
		yield break;
	}

	private void OnClick_DetailButton()
	{
		RsGUIManager.ReqDialog("UIDialogCardDetail", true, null, null, false);
	}

	/// <summary>
	/// Does nothing in Multi mode, where frames are toggled per icon instead. Otherwise every
	/// visible row marks only this id, so an earlier single selection loses its frame. A value such
	/// as -1 clears all frames and, through the setter, the summary.
	/// </summary>
	public void SetSelectedCard(int userCardId)
	{
		if (!this.UseCardSummaryHeader)
		{
			return;
		}
		if (this.selectionType == UIDialogCommonCardInventory.SelectionType.Multi)
		{
			return;
		}
		foreach (Transform child in this.TableView.GetChildList())
		{
			UIPartsCardInventoryLine line = child.GetComponent<UIPartsCardInventoryLine>();
			if (!(line == null))
			{
				line.SetSelectFrame(true, new List<int>
				{
					userCardId
				});
			}
		}
		this.CurrentUserCardId = userCardId;
	}

	/// <summary>
	/// Picks the card to show first. The search id comes from the saved enhance or limit-break
	/// base, the current id, or the first list entry. The AllArms and default paths read
	/// userCardList[0], so the list must already hold at least one card.
	/// </summary>
	public void SetDefaultSelectedCard()
	{
		if (!this.UseCardSummaryHeader)
		{
			return;
		}
		int search_user_card_id;
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
		case masterDataManager.ProcessType.Enhance:
		case masterDataManager.ProcessType.SkillEnhance:
			search_user_card_id = masterDataManager.smithWork.enhanceData.userCardId;
			break;
		case masterDataManager.ProcessType.LimitBreak:
			search_user_card_id = masterDataManager.smithWork.limitBreakData.userCardId;
			break;
		case masterDataManager.ProcessType.Decomposition:
		case masterDataManager.ProcessType.LimitBreakMaterial:
			search_user_card_id = this.CurrentUserCardId;
			break;
		case masterDataManager.ProcessType.AllArms:
			search_user_card_id = this.userCardList[0].userCardId;
			break;
		default:
			search_user_card_id = this.userCardList[0].userCardId;
			break;
		}
		uUserCard uUserCard = null;
		// Looks in the attack list first, then the defense list. If the card belongs to the other
		// kind, the dialog switches tabs, which rebuilds the list.
		List<uUserCard> matches = masterDataManager.userAttackCardListSort.FindAll((uUserCard x) => x.userCardId == search_user_card_id);
		if (matches.Count == 0)
		{
			matches = masterDataManager.userDefenseCardListSort.FindAll((uUserCard x) => x.userCardId == search_user_card_id);
		}
		if (matches.Count != 0)
		{
			uUserCard = matches[0];
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				if (uUserCard.cardData.CardKindId != CardData.eCardKind.ATTACK)
				{
					masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.DEFENSE;
					// OnCategoryChange sets the kind from category + 1. Passing 1 means DEFENSE
					// and passing 0 means ATTACK, matching the tab index of 0 for attack and 1
					// for defense.
					this.OnCategoryChange(1);
					this.cToggleTab.indexValue = 1;
				}
			}
			else if (uUserCard.cardData.CardKindId != CardData.eCardKind.DEFENSE)
			{
				masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.ATTACK;
				this.OnCategoryChange(0);
				this.cToggleTab.indexValue = 0;
			}
		}
		// Keeps the existing selection when that card is still in the rebuilt list. Otherwise the
		// default depends on the mode.
		if (this.CurrentUserCardId > 0 && this.userCardList != null && this.userCardList.Find((uUserCard x) => x.userCardId == this.CurrentUserCardId) != null)
		{
			this.SetSelectedCard(this.CurrentUserCardId);
		}
		else if (this.userCardList != null && this.userCardList.Count > 0)
		{
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition || masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
			{
				foreach (uUserCard uUserCard2 in this.userCardList)
				{
					// The first card with no status flags (not equipped, locked or leader) that does
					// not have BitConfig 1 or 3 becomes the default pick. If none qualifies,
					// CurrentUserCardId keeps its earlier value.
					if (uUserCard2.statusFlgs == uUserCard.eStatusFlgs.NONE && uUserCard2.cardData.BitConfig != 1 && uUserCard2.cardData.BitConfig != 3)
					{
						this.CurrentUserCardId = uUserCard2.userCardId;
						break;
					}
				}
				if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
				{
					// Increments once for every call in this mode, whether or not a card was
					// picked below.
					masterDataManager.smithWork.limitBreakData.additionalEvolutionStep++;
				}
				if (this.CurrentUserCardId > 0)
				{
					masterDataManager.smithWork.SelectedUserCardIdList.Add(this.CurrentUserCardId);
					this.SetSelectedCard(this.CurrentUserCardId);
					this.toggleOKButton.Active(true, true);
					this.toggleOKButton.GetComponent<Collider>().enabled = true;
				}
			}
			else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.AllArms)
			{
				this.SetSelectedCard(this.userCardList[0].userCardId);
			}
			else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
			{
				if (masterDataManager.smithWork.enhanceData.userCardId > 0)
				{
					this.SetSelectedCard(masterDataManager.smithWork.enhanceData.userCardId);
				}
				else
				{
					LogHelper.Log("=============checkFirstCard: 1");
					this.checkFirstCard = true;
				}
			}
			else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
			{
				if (masterDataManager.smithWork.limitBreakData.userCardId > 0)
				{
					this.SetSelectedCard(masterDataManager.smithWork.limitBreakData.userCardId);
					// The chosen limit-break base is added to the selection, its kind is recorded,
					// and its id is written to local save data and saved right away.
					masterDataManager.smithWork.SelectedUserCardIdList.Add(masterDataManager.smithWork.limitBreakData.userCardId);
					masterDataManager.Instance.CurrentLimitBreakCardKind = masterDataManager.Instance.CurrentCardInventoryKind;
					RsSingleton<SaveDataManager>.Instance.localSaveData.lastLimitBreakBaseUserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
				else
				{
					LogHelper.Log("=============checkFirstCard: 2");
					this.checkFirstCard = true;
				}
			}
			else
			{
				this.SetSelectedCard(this.userCardList[0].userCardId);
			}
		}
	}

	/// <summary>
	/// Guarded start of the list rebuild. It is called from Init, tab changes and sort changes.
	/// </summary>
	public void RestructCardList()
	{
		RsUtil.StartCoroutineSafe(this, this.RestructCardListCoroutine());
	}

	private IEnumerator RestructCardListCoroutine()
	{
		// objectReaction stays hidden until the table has been rebuilt, and stays hidden if an
		// empty Decomposition list ends the coroutine early.
		this.objectReaction.gameObject.SetActive(false);
		yield return null;
		this.userCardList = null;
		this.CreateCardList();
		// Only Decomposition stops on an empty list, after a message about the filter. The other
		// modes go on to rebuild an empty table, where CreateCardList has already shown
		// labelAlert.
		if (this.userCardList.Count < 1)
		{
			switch (masterDataManager.Instance.CurrentCardInventoryType)
			{
			case masterDataManager.ProcessType.Enhance:
			case masterDataManager.ProcessType.SkillEnhance:
			case masterDataManager.ProcessType.LimitBreak:
			case masterDataManager.ProcessType.LimitBreakMaterial:
				break;
			case masterDataManager.ProcessType.Decomposition:
				if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
				{
					UIDialogMsg.ShowDialog(string.Empty, "分解する武器がありません\n絞込条件を再度設定してください。", UIDialog.CommandType.OK, delegate(int x)
					{
					});
				}
				else
				{
					UIDialogMsg.ShowDialog(string.Empty, "分解する防具がありません\n絞込条件を再度設定してください。", UIDialog.CommandType.OK, delegate(int x)
					{
					});
				}
				yield break;
			}
		}
		// Rebuilds the table from row 0. After the rows exist, pageBase_OnValueChanged can search
		// them for an icon to auto-select.
		yield return this.TableView.Rebuild(0, true);
		this.objectReaction.gameObject.SetActive(true);
		this.pageBase_OnValueChanged();
		yield break;
	}

	/// <summary>
	/// Builds userCardList in four steps: pick the source list for the mode and kind, filter it,
	/// set the empty-list alert, then reorder. FindAll and the reorder steps create new lists, so
	/// the shared sorted lists are not reordered.
	/// </summary>
	public void CreateCardList()
	{
		List<uUserCard> cards = null;
		// Material candidates come from the series of the chosen limit-break base card, not from
		// the attack or defense lists.
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
		{
			uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
			cards = masterDataManager.Instance.GetUserCardListSeries(userCard);
		}
		else
		{
			CardData.eCardKind currentCardInventoryKind = masterDataManager.Instance.CurrentCardInventoryKind;
			if (currentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				cards = masterDataManager.userAttackCardListSort;
			}
			else
			{
				cards = masterDataManager.userDefenseCardListSort;
			}
		}
		if (cards != null && RsSingleton<SmithWork>.Instance.IsRareUnder1)
		{
			// The rarity filter keeps cards whose card data Rare is 1 or lower.
			cards = cards.FindAll((uUserCard x) => (int)masterDataManager.Instance.GetCardData(x.cardId).Rare <= 1);
			if (this.isFirstAccess)
			{
				List<uUserCard> starOneCards = null;
				// On the first build only, every rarity-one card with no status flags is
				// preselected. These cards come from the full user card list, not just the current
				// kind, and ids already in the list can be added again.
				starOneCards = masterDataManager.Instance.UserCardList.userCardList.FindAll((uUserCard x) => (int)masterDataManager.Instance.GetCardData(x.cardId).Rare <= 1);
				foreach (uUserCard cardData in starOneCards)
				{
					if (cardData.statusFlgs == uUserCard.eStatusFlgs.NONE)
					{
						masterDataManager.smithWork.SelectedUserCardIdList.Add(cardData.userCardId);
					}
				}
				this.isFirstAccess = false;
			}
		}
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.SkillEnhance)
		{
			cards = cards.FindAll((uUserCard x) => masterDataManager.Instance.GetCardData(x.cardId).CardSkillId != 0);
		}
		if (cards.Count < 1)
		{
			this.labelAlert.gameObject.SetActive(true);
			string noCardsText = string.Empty;
			CardData.eCardKind currentCardInventoryKind2 = masterDataManager.Instance.CurrentCardInventoryKind;
			if (currentCardInventoryKind2 == CardData.eCardKind.ATTACK)
			{
				noCardsText = "武器がありません";
			}
			else
			{
				noCardsText = "防具がありません";
			}
			// AllArms and LimitBreakMaterial leave the alert text unchanged. Only its visibility
			// is set above.
			switch (masterDataManager.Instance.CurrentCardInventoryType)
			{
			case masterDataManager.ProcessType.Enhance:
				this.labelAlert.text = "強化する" + noCardsText;
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				this.labelAlert.text = "スキル強化する" + noCardsText;
				break;
			case masterDataManager.ProcessType.LimitBreak:
				this.labelAlert.text = "限界突破する" + noCardsText;
				break;
			case masterDataManager.ProcessType.Decomposition:
				this.labelAlert.text = "分解する" + noCardsText;
				break;
			}
		}
		else
		{
			this.labelAlert.gameObject.SetActive(false);
		}
		// Decomposition lists equipped cards first, then the rest. Other modes except AllArms list
		// cards in the current deck first. FindAll keeps the order inside each group, so [A, B, C]
		// with only C in the deck becomes [C, A, B].
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
		{
			List<uUserCard> equippedFirst = new List<uUserCard>();
			equippedFirst.AddRange(cards.FindAll((uUserCard x) => RsUtil.HasFlag(x.statusFlgs, uUserCard.eStatusFlgs.equip)));
			equippedFirst.AddRange(cards.FindAll((uUserCard x) => (x.statusFlgs & uUserCard.eStatusFlgs.equip) == uUserCard.eStatusFlgs.NONE));
			cards = equippedFirst;
		}
		else if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.AllArms)
		{
			List<int> _currentDeckUserCardIds = null;
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				_currentDeckUserCardIds = masterDataManager.Instance.UserCardDeckInfo.getCurrentUserCardDeck(uUserCardDeck.DECK_KIND.ATTACK).userCardIdList;
			}
			else
			{
				_currentDeckUserCardIds = masterDataManager.Instance.UserCardDeckInfo.getCurrentUserCardDeck(uUserCardDeck.DECK_KIND.DEFENSE).userCardIdList;
			}
			List<uUserCard> deckFirst = new List<uUserCard>();
			deckFirst.AddRange(cards.FindAll((uUserCard x) => _currentDeckUserCardIds.Contains(x.userCardId)));
			deckFirst.AddRange(cards.FindAll((uUserCard x) => !_currentDeckUserCardIds.Contains(x.userCardId)));
			cards = deckFirst;
		}
		this.userCardList = cards;
	}

	/// <summary>
	/// Returns a copied slice of at most limit cards, or null when there is no list or offset is
	/// past the end. With 12 cards, offset 10 and limit 5, 15 &gt;= 12 trims limit to 2.
	/// </summary>
	public List<uUserCard> GetCardList(int offset, int limit)
	{
		if (this.userCardList == null)
		{
			return null;
		}
		if (offset >= this.userCardList.Count)
		{
			return null;
		}
		if (offset + limit >= this.userCardList.Count)
		{
			limit = this.userCardList.Count - offset;
		}
		uUserCard[] cards = new uUserCard[limit];
		this.userCardList.CopyTo(offset, cards, 0, limit);
		LogHelper.Log("=============aa: " + this.userCardList.Count);
		return new List<uUserCard>(cards);
	}

	public override void OnClick_BackButton()
	{
		// Leaving material selection switches the mode back to LimitBreak, so the previous screen
		// sees its own mode. Leaving Decomposition turns off the rarity-one filter.
		masterDataManager.ProcessType currentCardInventoryType = masterDataManager.Instance.CurrentCardInventoryType;
		if (currentCardInventoryType != masterDataManager.ProcessType.LimitBreakMaterial)
		{
			if (currentCardInventoryType == masterDataManager.ProcessType.Decomposition)
			{
				RsSingleton<SmithWork>.Instance.IsRareUnder1 = false;
			}
		}
		else
		{
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
		}
		base.OnClick_BackButton();
	}

	private void OnClick_OK()
	{
		// Each mode copies the current selection into its own smithWork data. Single-card modes
		// need a positive CurrentUserCardId, and multi-card modes need a non-empty
		// SelectedUserCardIdList.
		masterDataManager.ProcessType currentCardInventoryType = masterDataManager.Instance.CurrentCardInventoryType;
		switch (currentCardInventoryType)
		{
		case masterDataManager.ProcessType.Enhance:
		case masterDataManager.ProcessType.SkillEnhance:
			if (this.CurrentUserCardId > 0)
			{
				// The same card is written as the base of both the enhance data and the skill-up
				// data, so either follow-up screen can use it. The dialog closes first and then
				// saves.
				masterDataManager.smithWork.CurrentUserCardId = this.CurrentUserCardId;
				masterDataManager.smithWork.CurrentUserCardData = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardId);
				masterDataManager.smithWork.enhanceData.userCardId = this.CurrentUserCardId;
				masterDataManager.smithWork.skillUpData.userCardId = this.CurrentUserCardId;
				masterDataManager.smithWork.enhanceData.cardId = masterDataManager.smithWork.CurrentUserCardData.cardId;
				masterDataManager.smithWork.skillUpData.cardId = masterDataManager.smithWork.CurrentUserCardData.cardId;
				base.OnClick_BackButton();
				RsSingleton<SaveDataManager>.Instance.Save();
			}
			break;
		case masterDataManager.ProcessType.LimitBreak:
			if (this.CurrentUserCardId > 0)
			{
				masterDataManager.smithWork.CurrentUserCardId = this.CurrentUserCardId;
				masterDataManager.smithWork.CurrentUserCardData = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardId);
				masterDataManager.smithWork.limitBreakData.userCardId = this.CurrentUserCardId;
				masterDataManager.smithWork.limitBreakData.cardId = masterDataManager.smithWork.CurrentUserCardData.cardId;
				RsSingleton<SaveDataManager>.Instance.Save();
				base.OnClick_BackButton();
			}
			break;
		case masterDataManager.ProcessType.LimitBreakMaterial:
			if (0 < masterDataManager.smithWork.SelectedUserCardIdList.Count)
			{
				// Assigns the same list object, not a copy, so later changes to
				// SelectedUserCardIdList also show in materialUserCardIdList. This dialog stays
				// open under the enhance-select dialog.
				masterDataManager.smithWork.limitBreakData.materialUserCardIdList = masterDataManager.smithWork.SelectedUserCardIdList;
				RsGUIManager.ReqDialog("Smith/UIDialogSmithEnhanceSelect", true, null, null, false);
			}
			break;
		case masterDataManager.ProcessType.Decomposition:
			if (0 < masterDataManager.smithWork.SelectedUserCardIdList.Count)
			{
				// Both decomposition fields end up referring to the same SelectedUserCardIdList
				// object.
				masterDataManager.smithWork.decompositionUserCardIdList = masterDataManager.smithWork.SelectedUserCardIdList;
				masterDataManager.smithWork.decompositionData.materialUserCardIdList = masterDataManager.smithWork.SelectedUserCardIdList;
				UIDialogSmithDecompoConfirm uidialogSmithDecompoConfirm = RsGUIManager.ReqDialog<UIDialogSmithDecompoConfirm>("Smith/UIDialogSmithDecompoConfirm", true, null, null);
				uidialogSmithDecompoConfirm.BootAsEquip();
			}
			break;
		default:
			if (currentCardInventoryType == masterDataManager.ProcessType.DeckEdit)
			{
				uUserCard userCard = masterDataManager.Instance.GetUserCard(this.CurrentUserCardId);
				CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
				masterDataManager.smithWork.SelectedUserCardDataInInventory = masterDataManager.Instance.GetUserCard(this.CurrentUserCardId);
				base.OnClick_BackButton();
			}
			else if (currentCardInventoryType == masterDataManager.ProcessType.Profile)
			{
				// The profile favorite goes to the arm slot for attack cards and to the protect
				// slot for anything else.
				if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
				{
					masterDataManager.profileWork.FavoriteCardArmUid = this.CurrentUserCardId;
				}
				else
				{
					masterDataManager.profileWork.FavoriteCardProtectUid = this.CurrentUserCardId;
				}
				base.OnClick_BackButton();
			}
			break;
		}
	}

	private void OnClick_Sort()
	{
		// The sort dialog's callback re-labels and rebuilds the list through ChangeSortType.
		UIDialogCardCommonSort uidialogCardCommonSort = RsGUIManager.ReqDialog<UIDialogCardCommonSort>("UIDialogCardCommonSort", false, null, null);
		uidialogCardCommonSort.Callback = new Action<int>(this.ChangeSortType);
	}

	/// <summary>
	/// Returns only the first reason that applies, checked in the order equip flag, then favo flag,
	/// then leader. It returns an empty string when none applies.
	/// </summary>
	private string GetConditionText(uUserCard _userCard)
	{
		string reason = string.Empty;
		if (RsUtil.HasFlag(_userCard.statusFlgs, uUserCard.eStatusFlgs.equip))
		{
			reason += "装備中の武具は分解できません\n\n装備から外すことで選択可能になります";
		}
		if (reason == string.Empty && RsUtil.HasFlag(_userCard.statusFlgs, uUserCard.eStatusFlgs.favo))
		{
			reason += "ロック中の武具は\n分解できません\n\nロックを解除することで\n分解可能になります";
		}
		if (reason == string.Empty && _userCard.IsLeader)
		{
			reason += "メイン武具は選択できません\n\nメイン武具の設定を変更することで\n選択可能になります";
		}
		return reason;
	}

	/// <summary>
	/// Clicking an icon always switches to the layout with the summary and plays the cursor sound.
	/// AllArms only selects and returns. The other modes first check icon.Actived: an inactive icon
	/// explains why it cannot be used, and an active one feeds the selection logic below.
	/// </summary>
	private void OnClick_Icon(UIPartsCardIcon icon)
	{
		this.cToggleIsLayout.booleanValue = true;
		SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor, 1f, false);
		if (this.textureEmptyArms)
		{
			this.textureEmptyArms.gameObject.SetActive(false);
		}
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.AllArms)
		{
			masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;
			this.CurrentUserCardId = icon.UserCardId;
			this.currentUserIcon = icon;
			this.SetSelectedCard(icon.UserCardId);
			return;
		}
		this.SetSelectedCard(icon.UserCardId);
		LogHelper.Log("dev_log @@@@@ CurrentCardInventoryType : " + masterDataManager.Instance.CurrentCardInventoryType);
		LogHelper.Log("dev_log @@@@@ icon.Actived : " + icon.Actived);
		// Inactive icon: a message is chosen by mode. Enhance compares the current evolution step
		// with the last step, and the material and decomposition modes use GetConditionText,
		// overridden for special-evolution cards. The card is still shown in the summary.
		if (!icon.Actived)
		{
			string message = string.Empty;
			switch (masterDataManager.Instance.CurrentCardInventoryType)
			{
			case masterDataManager.ProcessType.Enhance:
			{
				CardData cardData = masterDataManager.Instance.GetCardData(icon.CardId);
				if ((int)cardData.EvolutionStep != (int)cardData.LastEvolutionStep)
				{
					if (cardData.CardSkillId > 0)
					{
						message = masterDataManager.Instance.MessageForKey("SMITH_SE_LEVEL_MAX_SKILL_MAX");
					}
					else
					{
						message = masterDataManager.Instance.MessageForKey("SMITH_SE_LEVEL_MAX");
					}
				}
				else
				{
					message = masterDataManager.Instance.MessageForKey("SMITH_SE_LEVEL_EVO_MAX_SKILL_MAX");
				}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
				{
				});
				break;
			}
			case masterDataManager.ProcessType.SkillEnhance:
				UIDialogMsg.ShowDialog(string.Empty, "これ以上スキル強化できません", UIDialog.CommandType.OK, delegate(int x)
				{
				});
				break;
			case masterDataManager.ProcessType.LimitBreak:
				if (icon.SpecialEvolutionFlg)
				{
					message = masterDataManager.Instance.MessageForKey("SMITH_EVOSE_EVO_SP");
				}
				else
				{
					message = masterDataManager.Instance.MessageForKey("SMITH_EVOSE_EVO_MAX");
				}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
				{
				});
				break;
			case masterDataManager.ProcessType.LimitBreakMaterial:
			{
				uUserCard userCard = masterDataManager.Instance.GetUserCard(icon.UserCardId);
				message = this.GetConditionText(userCard);
				if (icon.SpecialEvolutionFlg)
				{
					message = "特殊進化武具は進化の泉で\n限界突破できます";
				}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
				{
				});
				break;
			}
			case masterDataManager.ProcessType.Decomposition:
			{
				uUserCard userCard2 = masterDataManager.Instance.GetUserCard(icon.UserCardId);
				message = this.GetConditionText(userCard2);
				if (icon.SpecialEvolutionFlg)
				{
					message = "この武具は進化の泉で\n強化する特殊な武具のため\n分解することができません";
				}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
				{
				});
				break;
			}
			}
			this.CurrentUserCardId = icon.UserCardId;
			// Single-card modes disable OK for an inactive card. Decomposition keeps OK usable as
			// long as other cards are still selected.
			if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.Decomposition && masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.LimitBreakMaterial)
			{
				this.toggleOKButton.Deactive(true, true);
				this.toggleOKButton.GetComponent<Collider>().enabled = false;
			}
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
			{
				if (masterDataManager.smithWork.SelectedUserCardIdList.Count <= 0)
				{
					this.toggleOKButton.GetComponent<Collider>().enabled = false;
				}
				else
				{
					this.toggleOKButton.GetComponent<Collider>().enabled = true;
				}
			}
			return;
		}
		this.toggleOKButton.Active(true, true);
		this.toggleOKButton.GetComponent<Collider>().enabled = true;
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
		{
			uUserCard userCard3 = masterDataManager.Instance.GetUserCard(icon.UserCardId);
			// Looks up what decomposing this card at its skill level and level would yield,
			// reading each item's data.
			uAssetData cardDivideList = masterDataManager.Instance.GetCardDivideList(userCard3.cardId, userCard3.cardSkillLevel, userCard3.level);
			if (cardDivideList != null && this.viewCardSummary != null)
			{
				for (int i = 0; i < cardDivideList.itemList.Count; i++)
				{
					int itemId = cardDivideList.itemList[i].data.ItemId;
					ItemData itemData = masterDataManager.Instance.GetItemData(cardDivideList.itemList[i].data.ItemId);
				}
			}
		}
		else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			masterDataManager.Instance.CurrentLimitBreakCardKind = masterDataManager.Instance.CurrentCardInventoryKind;
			// Records the last base card in local save data. Nothing is written to disk here;
			// OnClick_OK saves.
			RsSingleton<SaveDataManager>.Instance.localSaveData.lastLimitBreakBaseUserCardId = icon.UserCardId;
		}
		else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
		{
			RsSingleton<SaveDataManager>.Instance.localSaveData.lastEnhanceBaseUserCardId = icon.UserCardId;
		}
		UIDialogCommonCardInventory.SelectionType selectionType = this.selectionType;
		if (selectionType == UIDialogCommonCardInventory.SelectionType.Multi)
		{
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
			{
				CardData cardData2 = masterDataManager.Instance.GetCardData(icon.CardId);
				uUserCard userCard4 = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
				CardData cardData3 = masterDataManager.Instance.GetCardData(userCard4.cardId);
				// FrameSelected has not been flipped yet, so false means the material is being
				// added. Adding is refused when the base is already at its last evolution step and
				// something is selected. At the cap with nothing selected, the count is clamped to
				// the last step minus the base's step. Otherwise the material's own step is added.
				// Example: base step 2, last 5, count 0, material step 1: 0 + 2 < 5, so the count
				// becomes 1.
				if (!icon.FrameSelected)
				{
					if (masterDataManager.smithWork.limitBreakData.additionalEvolutionStep + (int)cardData3.EvolutionStep >= (int)cardData3.LastEvolutionStep && masterDataManager.smithWork.SelectedUserCardIdList.Count > 0)
					{
						UIDialogMsg.ShowDialog(string.Empty, "これ以上選択することはできません。", UIDialog.CommandType.OK, delegate(int x)
						{
						});
						return;
					}
					if (masterDataManager.smithWork.limitBreakData.additionalEvolutionStep + (int)cardData3.EvolutionStep >= (int)cardData3.LastEvolutionStep)
					{
						masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = (int)(cardData3.LastEvolutionStep - cardData3.EvolutionStep);
					}
					else
					{
						masterDataManager.smithWork.limitBreakData.additionalEvolutionStep += (int)cardData2.EvolutionStep;
					}
					this.toggleOKButton.Active(true, true);
					this.toggleOKButton.GetComponent<Collider>().enabled = true;
				}
				else
				{
					// Removing a material subtracts its step again. OK is turned off only when the
					// selection list is empty.
					masterDataManager.smithWork.limitBreakData.additionalEvolutionStep -= (int)cardData2.EvolutionStep;
					if (masterDataManager.smithWork.SelectedUserCardIdList.Count <= 0)
					{
						this.toggleOKButton.Deactive(true, true);
						this.toggleOKButton.GetComponent<Collider>().enabled = false;
					}
				}
			}
			// Flips the frame and then syncs the list, so an id is added only when it is missing
			// and removed only when present. This avoids duplicates from repeated clicks.
			icon.FrameSelected = !icon.FrameSelected;
			bool flag = masterDataManager.smithWork.SelectedUserCardIdList.Contains(icon.UserCardId);
			if (icon.FrameSelected && !flag)
			{
				// At the decomposition cap the id is not added. The frame stays flipped until the
				// message is closed, when its callback flips it back.
				if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition && masterDataManager.smithWork.SelectedUserCardIdList.Count >= CardData.MAX_CARD_DECOMPO_NUMBER)
				{
					UIDialogMsg.ShowDialog(string.Empty, "一度に分解できる武具は" + CardData.MAX_CARD_DECOMPO_NUMBER + "個までです", UIDialog.CommandType.OK, delegate(int x)
					{
						icon.FrameSelected = !icon.FrameSelected;
					});
				}
				else
				{
					masterDataManager.smithWork.SelectedUserCardIdList.Add(icon.UserCardId);
				}
			}
			else if (!icon.FrameSelected && flag)
			{
				masterDataManager.smithWork.SelectedUserCardIdList.Remove(icon.UserCardId);
				if (masterDataManager.smithWork.SelectedUserCardIdList.Count <= 0)
				{
					this.toggleOKButton.GetComponent<Collider>().enabled = false;
					this.toggleOKButton.Deactive(true, true);
				}
			}
			// For Decomposition, the OK state follows whether any card remains selected.
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
			{
				if (0 < masterDataManager.smithWork.SelectedUserCardIdList.Count)
				{
					this.toggleOKButton.Active(true, true);
					this.toggleOKButton.GetComponent<Collider>().enabled = true;
				}
				else
				{
					this.toggleOKButton.Deactive(true, true);
					this.toggleOKButton.GetComponent<Collider>().enabled = false;
				}
			}
			if (this.viewCardSummary)
			{
				this.viewCardSummary.UserCardId = icon.UserCardId;
			}
		}
		masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;
		this.CurrentUserCardId = icon.UserCardId;
		UIDialogCommonCardInventory.SelectionType selectionType2 = this.selectionType;
		// SingleDirect confirms right away, so one click both selects the card and runs
		// OnClick_OK.
		if (selectionType2 == UIDialogCommonCardInventory.SelectionType.SingleDirect)
		{
			this.OnClick_OK();
		}
	}

	private void OnPress_Icon(UIPartsCardIcon icon)
	{
		LogHelper.Log("OnPress_Icon" + icon.CardId);
	}

	/// <summary>
	/// Opens the card detail dialog for the pressed icon. After a status change in that dialog,
	/// CreateCardList recomputes userCardList without rebuilding the table, and
	/// OnCallbackDetailDialog runs when it closes.
	/// </summary>
	private void OnLongPress_Icon(UIPartsCardIcon icon)
	{
		LogHelper.Log("OnLongPress_Icon" + icon.CardId);
		masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;
		this.currentUserIcon = icon;
		UIDialogCardDetail uidialogCardDetail = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, new Action<int>(this.OnCallbackDetailDialog), null);
		uidialogCardDetail.UpadateStatus = new Action(this.CreateCardList);
	}

	private void OnCategoryChange(int category)
	{
		// Sets the kind from the tab index and keeps the tab in step with it, then rebuilds the
		// list for the new kind.
		masterDataManager.Instance.CurrentCardInventoryKind = (CardData.eCardKind)(category + 1);
		this.cToggleTab.indexValue = category;
		string message = string.Empty;
		string armsCategory = string.Empty;
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			armsCategory = "武器";
		}
		else
		{
			armsCategory = "防具";
		}
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
		case masterDataManager.ProcessType.AllArms:
			message = "詳細を確認したい" + armsCategory + "を選んでくれ";
			break;
		case masterDataManager.ProcessType.Enhance:
			message = "強化する" + armsCategory + "を選んでくれ";
			break;
		case masterDataManager.ProcessType.SkillEnhance:
			message = "スキル強化する" + armsCategory + "を選んでくれ";
			break;
		case masterDataManager.ProcessType.LimitBreak:
			message = "限界突破する" + armsCategory + "を選んでくれ";
			break;
		case masterDataManager.ProcessType.LimitBreakMaterial:
			message = "限界突破素材にする" + armsCategory + "を選んでくれ";
			break;
		case masterDataManager.ProcessType.Profile:
			message = "プロフィールに表示する" + armsCategory + "を選択するデス";
			break;
		case masterDataManager.ProcessType.Decomposition:
			message = "分解する" + armsCategory + "を選んでくれ";
			break;
		}
		SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor, 1f, false);
		if (this.labelSortType)
		{
			this.labelSortType.text = masterDataManager.smithWork.selectedSortTypeStr(masterDataManager.Instance.CurrentCardInventoryKind);
		}
		this.RestructCardList();
	}

	/// <summary>
	/// The parameter is not read. The label comes from smithWork's current sort for the current
	/// kind before the rebuild.
	/// </summary>
	public void ChangeSortType(int _v)
	{
		if (this.labelSortType)
		{
			this.labelSortType.text = masterDataManager.smithWork.selectedSortTypeStr(masterDataManager.Instance.CurrentCardInventoryKind);
		}
		this.RestructCardList();
	}

	/// <summary>
	/// Runs after each rebuild. It clicks the first Actived icon found in the visible rows, in row
	/// order, through OnClick_Icon, so the click sound and OK state follow. If none is found, -1
	/// clears the selection. Decomposition and LimitBreak never auto-select here.
	/// </summary>
	private void pageBase_OnValueChanged()
	{
		// When checkFirstCard is set, this returns before the reset at the end of the method, so
		// the flag stays set.
		if (this.checkFirstCard || !this.UseCardSummaryHeader)
		{
			return;
		}
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition || masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			return;
		}
		bool flag = false;
		foreach (Transform transform in this.TableView.GetChildList())
		{
			UIPartsCardInventoryLine component = transform.GetComponent<UIPartsCardInventoryLine>();
			if (!(component == null))
			{
				foreach (UIPartsCardIcon uipartsCardIcon in component.m_list)
				{
					if (uipartsCardIcon.Actived)
					{
						this.OnClick_Icon(uipartsCardIcon);
						flag = true;
						break;
					}
				}
				if (flag)
				{
					break;
				}
			}
		}
		if (!flag)
		{
			this.SetSelectedCard(-1);
		}
		this.checkFirstCard = false;
	}

	private void OnClick_AddCardCountButton()
	{
		RsGUIManager.ReqDialog<UIDialogSmithExtendArms>("Smith/UIDialogSmithExtend", true, new Action<int>(this.CallbackCloseExtend), null);
	}

	/// <summary>
	/// After the extend dialog closes, the add button stays visible only while the player's card
	/// limit is below MAX_CARD_NUMBER, and the card count summary is marked to refresh.
	/// </summary>
	private void CallbackCloseExtend(int _v)
	{
		if (this.buttonAddCard)
		{
			if (CardData.MAX_CARD_NUMBER > masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount)
			{
				this.buttonAddCard.gameObject.SetActive(true);
			}
			else
			{
				this.buttonAddCard.gameObject.SetActive(false);
			}
		}
		this.userSumamryCardCnt.changed = true;
	}

	public void LockChanged(int _userCardId)
	{
	}

	private void OnClick_WhatsEquipButton()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section03", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_SkillDetail()
	{
		RsGUIManager.ReqDialog("Smith/UIDialogSmithOnlySkillDetail", true, null, null, false);
	}

	/// <summary>
	/// The detail dialog may have changed the card's status flags, so cards that no longer qualify
	/// are dropped from the selection. Every visible row then redraws its status flags.
	/// </summary>
	private void OnCallbackDetailDialog(int v)
	{
		uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardId);
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
		{
			// In Decomposition, a selected card that now has any status flag is removed from the
			// list, and OK is turned off when the list is empty.
			if (userCard.statusFlgs != uUserCard.eStatusFlgs.NONE && masterDataManager.smithWork.SelectedUserCardIdList.Contains(this.currentUserIcon.UserCardId) && this.currentUserIcon.FrameSelected)
			{
				masterDataManager.smithWork.SelectedUserCardIdList.Remove(this.currentUserIcon.UserCardId);
			}
			if (1 > masterDataManager.smithWork.SelectedUserCardIdList.Count)
			{
				this.toggleOKButton.Deactive(true, true);
				this.toggleOKButton.GetComponent<Collider>().enabled = false;
			}
		}
		// In LimitBreakMaterial, such a card also gives back its evolution step and loses its
		// frame. OK is turned off when the step count returns to 0.
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial && this.currentUserIcon.FrameSelected && userCard.statusFlgs != uUserCard.eStatusFlgs.NONE)
		{
			CardData cardData = masterDataManager.Instance.GetCardData(this.currentUserIcon.CardId);
			uUserCard userCard2 = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
			CardData cardData2 = masterDataManager.Instance.GetCardData(userCard2.cardId);
			masterDataManager.smithWork.limitBreakData.additionalEvolutionStep -= (int)cardData.EvolutionStep;
			masterDataManager.smithWork.SelectedUserCardIdList.Remove(this.currentUserIcon.UserCardId);
			this.currentUserIcon.FrameSelected = false;
			if (masterDataManager.smithWork.limitBreakData.additionalEvolutionStep == 0)
			{
				this.toggleOKButton.Deactive(true, true);
				this.toggleOKButton.GetComponent<Collider>().enabled = false;
			}
		}
		foreach (Transform transform in this.TableView.GetChildList())
		{
			UIPartsCardInventoryLine component = transform.GetComponent<UIPartsCardInventoryLine>();
			if (!(component == null))
			{
				component.StatusFlgChanged();
			}
		}
	}

	/// <summary>
	/// Decides what an icon click does: SingleDirect selects and confirms, SinglePoint selects and
	/// waits for OK, and Multi toggles the card in a list.
	/// </summary>
	public enum SelectionType
	{
		SingleDirect,
		SinglePoint,
		Multi
	}
}
