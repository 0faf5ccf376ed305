/*
 * Shows the slot list and header of the ability deck being edited. It reads the edit type and deck
 * category from masterDataManager.statusWork.abilityEditData, and writes the current deck numbers
 * back there before each rebuild. SetView runs first: it sets the toggles and the Colosseum-only
 * objects, rebuilds the list, then after one frame hands the new item widgets to canvas2 and plays
 * its intro. Switching between Action and Support goes through co_ChangeMaterialType, which hides
 * canvas, rebuilds and fades it back in. Item taps and the bulk button are only forwarded to the
 * public callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsMaterialDeckTop : MonoBehaviour
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UICompositeToggle Toggle_HeaderSkin;

	[SerializeField]
	private UICompositeToggle Toggle_ChangeTab;

	[SerializeField]
	private UICompositeToggle Toggle_WindowDeco;

	[SerializeField]
	private UILabel Label_DeckName;

	[SerializeField]
	private UITable Table_MaterialList;

	[SerializeField]
	private UIWidget Widget_Window;

	[SerializeField]
	private GameObject Go_HeaderSupport;

	[SerializeField]
	private GameObject Go_BtnDeckChange;

	public Action<int> itemTapCallback;

	public Action bulkTapCallback;

	/// <summary>
	/// Count of visible list items made by the last CreatePartsStatusAbility; reset to 0 at the
	/// start of SetView.
	/// </summary>
	public int SlotNum;

	/// <summary>
	/// Deck number used to look up the shown deck name. In Colosseum it is the Support deck number
	/// even when Action is selected.
	/// </summary>
	private int currentDeckStatusIndex;

	private AbilityData.eType m_SelectType;

	/// <summary>
	/// Set by OnClick_ChangeTypeTab and cleared only at the end of co_ChangeMaterialType, so taps
	/// during the fade are ignored.
	/// </summary>
	private bool m_isChangeTab;

	/// <summary>
	/// Widgets of the created list items, passed to canvas2 as its animation targets; cleared and
	/// refilled on each rebuild.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	public IEnumerator SetView()
	{
		SlotNum = 0;
		m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		if (Toggle_HeaderSkin != null)
		{
			Toggle_HeaderSkin.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		if (Toggle_ChangeTab != null)
		{
			Toggle_ChangeTab.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		if (Toggle_WindowDeco != null)
		{
			Toggle_WindowDeco.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
		{
			Go_HeaderSupport.SetActive(true);
			Go_BtnDeckChange.SetActive(true);
			Toggle_HeaderSkin.gameObject.SetActive(false);
			Toggle_ChangeTab.gameObject.SetActive(false);
		}
		else
		{
			Go_HeaderSupport.SetActive(false);
			Go_BtnDeckChange.SetActive(false);
		}
		ChangeData();
		// Destroy calls made in ChangeData take effect at the end of the frame, so after this wait
		// canvas2 is given its new targets once the old items are gone.
		yield return null;
		canvas2.ClearTargetList(0, true);
		canvas2.AddTargetList(0, m_targetList, null, null);
		canvas2.CanvasIn();
	}

	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}

	public void ChangeMaterialType()
	{
		// The tab toggle flips at once, while the header skin and window deco switch only after
		// canvas has faded out in co_ChangeMaterialType.
		if (Toggle_ChangeTab != null)
		{
			Toggle_ChangeTab.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		RsUtil.StartCoroutineSafe(this, co_ChangeMaterialType());
	}

	private IEnumerator co_ChangeMaterialType()
	{
		// Order: fade canvas out, swap the visuals and rebuild while hidden, bring canvas2 in,
		// wait a frame, fade canvas in, play canvas2's fade, then release the tab guard.
		canvas.CanvasOut();
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		if (Toggle_HeaderSkin != null)
		{
			Toggle_HeaderSkin.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		if (Toggle_WindowDeco != null)
		{
			Toggle_WindowDeco.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		}
		ChangeData();
		canvas2.ClearTargetList(0, true);
		canvas2.AddTargetList(0, m_targetList, null, null);
		canvas2.CanvasIn();
		yield return null;
		canvas.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		yield return RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
		m_isChangeTab = false;
	}

	private void ChangeData()
	{
		foreach (Transform item in Table_MaterialList.GetChildList())
		{
			// Reparenting first takes the item out of the table at once, because Destroy is
			// deferred; Reposition then lays out only the new items.
			item.parent = base.gameObject.transform;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		// Colosseum and Regular decks take their ids from different getters, and both the Action
		// and Support numbers are rewritten each time.
		if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
		{
			masterDataManager.statusWork.abilityEditData.UserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
			masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Action);
			masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Support);
			currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
		}
		else
		{
			masterDataManager.statusWork.abilityEditData.UserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular;
			masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action);
			masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support);
			if (m_SelectType == AbilityData.eType.Action)
			{
				currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
			}
			else
			{
				currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
			}
		}
		// Called after DeckCategory and both deck numbers are set, so it sees the new values.
		masterDataManager.statusWork.abilityEditData.UserAbility.Change();
		CreatePartsStatusAbility(Table_MaterialList.gameObject, CollectionUserAbilityCategory.CATEGORY.MYSET);
		uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList(currentDeckStatusIndex, m_SelectType);
		if (Label_DeckName != null)
		{
			Label_DeckName.text = userAbilityTypeList.DeckName;
		}
	}

	private void CreatePartsStatusAbility(GameObject ParentObj, CollectionUserAbilityCategory.CATEGORY Category)
	{
		int maxSlot;
		// MYSET shows up to 2 slots, other categories up to 6; ChangeData passes only MYSET, so
		// the loop runs at most twice.
		maxSlot = ((Category != CollectionUserAbilityCategory.CATEGORY.MYSET) ? 6 : 2);
		m_targetList.Clear();
		int slotCount = 0;
		for (int i = 0; i < maxSlot; i++)
		{
			// Indexing with i needs at least maxSlot entries unless a locked slot ends the loop
			// first.
			List<CollectionUserAbilityData> abilityList = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityList(Category, masterDataManager.statusWork.abilityEditData.editAbilityType);
			CollectionUserAbilityData collectionUserAbilityData = abilityList[i];
			UIPartsMaterialDeckListItem.LIST_TYPE type = UIPartsMaterialDeckListItem.LIST_TYPE.SET;
			bool isVisible = true;
			// Invalid slot: an EMPTY item in MYSET, hidden elsewhere. Locked: hidden, and the loop
			// stops. Ability id 0 or below: EMPTY. Otherwise SET.
			if (collectionUserAbilityData.IsSlotInvalid)
			{
				if (Category == CollectionUserAbilityCategory.CATEGORY.MYSET)
				{
					type = UIPartsMaterialDeckListItem.LIST_TYPE.EMPTY;
				}
				else
				{
					isVisible = false;
				}
			}
			else if (collectionUserAbilityData.IsSlotLock)
			{
				type = UIPartsMaterialDeckListItem.LIST_TYPE.LOCK;
				isVisible = false;
			}
			else if (collectionUserAbilityData.Data.AbilityId <= 0)
			{
				type = UIPartsMaterialDeckListItem.LIST_TYPE.EMPTY;
			}
			if (isVisible)
			{
				slotCount++;
				UIPartsMaterialDeckListItem listItem = RsGUIManager.CreateUI<UIPartsMaterialDeckListItem>("UIPartsMaterialDeckListItem", ParentObj.gameObject, true);
				listItem.SetView(i, type, masterDataManager.statusWork.abilityEditData.editAbilityType, collectionUserAbilityData.Data.AbilityId, ChangeAbility);
				m_targetList.Add(listItem.GetComponent<UIWidget>());
			}
			// A locked slot ends the list; e.g. in MYSET with slot 0 set and slot 1 locked,
			// slotCount ends at 1.
			if (type == UIPartsMaterialDeckListItem.LIST_TYPE.LOCK)
			{
				break;
			}
		}
		Table_MaterialList.Reposition();
		SlotNum = slotCount;
		// Both branches use the same sizes: 0–2 items give 388, 3–4 give 538, 5 or more give 688.
		// With MYSET's two slots at most, the window is 388.
		if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
		{
			if (slotCount < 3)
			{
				Widget_Window.height = 388;
			}
			else if (slotCount < 5)
			{
				Widget_Window.height = 538;
			}
			else
			{
				Widget_Window.height = 688;
			}
		}
		else if (slotCount < 3)
		{
			Widget_Window.height = 388;
		}
		else if (slotCount < 5)
		{
			Widget_Window.height = 538;
		}
		else
		{
			Widget_Window.height = 688;
		}
	}

	/// <summary>
	/// Forwards the value reported by a tapped list item to itemTapCallback; does nothing when no
	/// callback is set.
	/// </summary>
	private void ChangeAbility(int _v)
	{
		if (itemTapCallback != null)
		{
			itemTapCallback(_v);
		}
	}

	private void OnClick_ChangeTypeTab()
	{
		if (m_isChangeTab)
		{
			return;
		}
		m_isChangeTab = true;
		// Flips between the two types; any other type is left as is, but the list is still
		// rebuilt.
		if (m_SelectType == AbilityData.eType.Action)
		{
			masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Support;
		}
		else if (m_SelectType == AbilityData.eType.Support)
		{
			masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Action;
		}
		m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		ChangeMaterialType();
	}

	private void OnClick_BulkChange()
	{
		if (bulkTapCallback != null)
		{
			bulkTapCallback();
		}
	}

	private void OnClick_RenameButton()
	{
		// SetDeckName is the dialog's callback and refreshes the label after a rename.
		RsGUIManager.ReqDialog<UIDialogStatusAbilityDeckNameEdit>("Ability/UIDialogStatusAbilityDeckNameEdit", false, SetDeckName, null).Initialize(m_SelectType, null);
	}

	private void SetDeckName(int _v)
	{
		int deckNumber;
		// Picks the deck number by the selected type even in Colosseum, unlike ChangeData; the int
		// argument is not used.
		if (m_SelectType == AbilityData.eType.Action)
		{
			deckNumber = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
		}
		else
		{
			deckNumber = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
		}
		uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList(deckNumber, m_SelectType);
		if (userAbilityTypeList != null && Label_DeckName != null)
		{
			Label_DeckName.text = userAbilityTypeList.DeckName;
		}
	}

	private void OnClick_SupportDeckChange()
	{
		// Only editAbilityType is set here and m_SelectType keeps its value, so the toggles and
		// deck name follow m_SelectType while the item list, which reads editAbilityType, is built
		// for Support.
		masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Support;
		RsGUIManager.ReqDialog("Ability/UIDialogMaterialDeckChange", true, delegate
		{
			ChangeMaterialType();
		}, null, false);
	}
}
