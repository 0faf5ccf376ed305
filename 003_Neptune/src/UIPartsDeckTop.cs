/*
 * Drives the deck top panel: a summary of the selected deck, a grid of 15 card icons and three
 * attack/defense toggles, all fed from the deck selection held in
 * masterDataManager.statusWork.deckEditData, which DeckCategory and DeckKind read and write.
 * InitUI builds the icons with DeckInit, fills them with DeckRefresh and waits on the shared
 * initFin flag, which DeckRefresh sets last, before showing the top canvas. RefreshUI and
 * RefreshUIAll rerun DeckRefresh on the same flag and then fade in CanvasNext or CanvasTop.
 * Picking another deck in OnClick_SelectDeck updates the selection, sends it to the server and
 * refreshes the icons after the success dialog closes.
 */
using Chopin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsDeckTop : MonoBehaviour
{
	[SerializeField]
	private UIScreenDeckTop ParentScreen;

	[SerializeField]
	private UIViewDeckSummary deckSummary;

	[SerializeField]
	private UICompositeToggle toggleKindSkinHeader;

	[SerializeField]
	private UICompositeToggle toggleKindSkin;

	[SerializeField]
	private UICompositeToggle toggleKindSkinWindow;

	[SerializeField]
	private UIGrid gridDeck;

	[SerializeField]
	private UIPageTrigger trigger;

	[SerializeField]
	public UICanvasWidgetBase CanvasTop;

	[SerializeField]
	public UICanvasWidgetBase CanvasNext;

	/// <summary>
	/// Deck list rows, read by position: entry n must belong to the n-th deck number that
	/// DeckNumListForCategory yields for the selected category.
	/// </summary>
	private List<UIPartsDeckListItem> listDeckListItem;

	/// <summary>
	/// Starts at 15 for each DeckRefresh and loses one per empty slot hidden at or beyond the equip
	/// limit; above 10 it picks the taller, tighter grid layout.
	/// </summary>
	private int lastCardIndex;

	/// <summary>
	/// One icon per deck slot, 15 in all, built by DeckInit; DeckRefresh and RefreshCardInfo index
	/// it by slot and expect all 15 to be present.
	/// </summary>
	public List<UIPartsCardIcon> cardIconList = new List<UIPartsCardIcon>();

	/// <summary>
	/// Number of slots holding a card, counted again from zero by each DeckRefresh.
	/// </summary>
	public int LastCardNum;

	/// <summary>
	/// Cleared by InitUI, RefreshUI and RefreshUIAll and set at the end of DeckRefresh; because one
	/// flag is shared, whichever DeckRefresh finishes first releases every waiting coroutine.
	/// </summary>
	private bool initFin;

	/// <summary>
	/// Setting the category also loads that category's saved attack and defense deck numbers into
	/// the edit data: the plain fields for REGULAR and the battleTower fields for COLOSSEUM; any
	/// other category keeps the numbers already there.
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
			switch (value)
			{
			case uUserCardDeckSet.DECK_CATEGORY.REGULAR:
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
				break;
			case uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM:
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
				break;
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

	public IEnumerator InitUI()
	{
		initFin = false;
		// Each toggle is on for ATTACK and off for any other kind.
		toggleKindSkinHeader.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		toggleKindSkin.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		toggleKindSkinWindow.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		// DeckInit is started before DeckRefresh, since DeckRefresh indexes the icons DeckInit
		// creates; the loop below waits for DeckRefresh alone, through initFin.
		RsUtil.StartCoroutineSafe(this, DeckInit());
		RsUtil.StartCoroutineSafe(this, DeckRefresh());
		while (!initFin)
		{
			yield return (object)null;
		}
		OnShown();
	}

	private void OnShown()
	{
		// The tutorial talk plays only in the REGULAR category and when the tutorial manager
		// reports this sub-tutorial as due; the talk's callback marks the sub-tutorial ended with
		// an empty completion callback.
		if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_EQUIP_DECKSIMPLE))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			RsSingleton<TalkManager>.Instance.SetEventData(((Component)this).gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_EQUIP_NOWEQUIP_ONLY", (Action<int>)delegate
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_EQUIP_DECKSIMPLE, delegate
				{
				}, false);
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
		}
		// Started by name, so the string must match the coroutine method; the fade runs whether or
		// not a talk began.
		RsUtil.StartCoroutineSafe(this, "co_CanvasTopFadeIn", (object)null);
	}

	private IEnumerator co_CanvasTopFadeIn()
	{
		CanvasTop.CanvasIn();
		yield return (object)RsUtil.StartCoroutineSafe(this, CanvasTop.FadeIn(false));
	}

	private IEnumerator co_CanvasTopFadeOut()
	{
		yield return (object)RsUtil.StartCoroutineSafe(this, CanvasNext.FadeOut(false, false));
	}

	public void ChangeDeckType()
	{
		// Started by method name; renaming co_CanvasTopChangeType requires changing this string.
		RsUtil.StartCoroutineSafe(this, "co_CanvasTopChangeType", (object)null);
	}

	private IEnumerator co_CanvasTopChangeType()
	{
		// toggleKindSkin changes before the fade-out, while the header and window toggles wait
		// until CanvasNext is switched back in.
		toggleKindSkin.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		CanvasNext.CanvasOut();
		yield return (object)RsUtil.StartCoroutineSafe(this, CanvasNext.FadeOut(false, false));
		// One extra frame passes between the fade-out and switching the canvas back in.
		yield return (object)null;
		CanvasNext.CanvasIn();
		toggleKindSkinHeader.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		toggleKindSkinWindow.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		// RefreshUI reloads the slots for the new kind and fades CanvasNext back in.
		yield return (object)RsUtil.StartCoroutineSafe(this, "RefreshUI", (object)null);
	}

	private IEnumerator co_CanvasNextFadeIn()
	{
		yield return (object)RsUtil.StartCoroutineSafe(this, CanvasNext.FadeIn(false));
	}

	private void OnHidden()
	{
		using (List<UIPartsCardIcon>.Enumerator enumerator = cardIconList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UIPartsCardIcon current = enumerator.Current;
				// The cast to UnityEngine.Object uses Unity's equality, which also treats
				// destroyed icons as null, so they are skipped.
				if ((UnityEngine.Object)current == (UnityEngine.Object)null)
				{
					continue;
				}
				current.DestroyResources();
			}
		}
	}

	public IEnumerator RefreshUI()
	{
		initFin = false;
		// Only DeckRefresh runs here; the icons from an earlier DeckInit are reused.
		RsUtil.StartCoroutineSafe(this, DeckRefresh());
		LogHelper.Log((object)"drararen_log @@@@@ initFin : false");
		while (!initFin)
		{
			yield return (object)null;
		}
		LogHelper.Log((object)"drararen_log @@@@@ initFin : true");
		// The back button is switched only after the slots are filled, and CanvasNext fades in
		// after that.
		ParentScreen.Switch1stBackButton();
		yield return (object)RsUtil.StartCoroutineSafe(this, "co_CanvasNextFadeIn", (object)null);
		LogHelper.Log((object)"drararen_log @@@@@ canvasNext end");
	}

	public IEnumerator RefreshUIAll()
	{
		initFin = false;
		RsUtil.StartCoroutineSafe(this, DeckRefresh());
		LogHelper.Log((object)"drararen_log @@@@@ initFin : false");
		while (!initFin)
		{
			yield return (object)null;
		}
		LogHelper.Log((object)"drararen_log @@@@@ initFin : true");
		ParentScreen.Switch1stBackButton();
		// Same sequence as RefreshUI, but CanvasTop fades in instead of CanvasNext.
		yield return (object)RsUtil.StartCoroutineSafe(this, CanvasTop.FadeIn(false));
		LogHelper.Log((object)"drararen_log @@@@@ canvasNext end");
	}

	private IEnumerator DeckInit()
	{
		LogHelper.Log((object)">@>@>@>@> DeckInit");
		cardIconList.Clear();
		// The slot count is fixed at 15, matching the loops in DeckRefresh and RefreshCardInfo.
		for (int i = 0; i < 15; i++)
		{
			UIPartsCardIcon icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", gridDeck.gameObject, true);
			((Component)icon).gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			icon.Index = i;
			LogHelper.Log((object)(">@>@>@>@> icon.gameObject.name : " + ((Component)icon).gameObject.name));
			((Component)icon).gameObject.name = ((Component)icon).gameObject.name + "_" + i;
			cardIconList.Add(icon);
			// Without a trigger the icons get no click or long-press handlers.
			if ((bool)((UnityEngine.Object)trigger))
			{
				foreach (EventDelegate ev in trigger.onIconClick)
				{
					// Each handler from the trigger is copied per icon with that icon as its
					// single argument, so one handler method learns which slot was pressed.
					EventDelegate.Add(icon.Button.CallbackOnClick, new EventDelegate(ev.target, ev.methodName, new object[1] { icon }));
				}
				foreach (EventDelegate ev2 in trigger.onIconLongPress)
				{
					EventDelegate.Add(icon.Button.CallbackOnLongPress, new EventDelegate(ev2.target, ev2.methodName, new object[1] { icon }));
				}
			}
		}
		// The grid is repositioned a frame after the icons are added, and another frame passes
		// before the coroutine ends.
		yield return (object)null;
		gridDeck.repositionNow = true;
		yield return (object)null;
	}

	public void DeckSummaryRefresh()
	{
		LogHelper.Log((object)">@>@>@>@> DeckSummaryRefresh");
		// Looks up the deck by SelectingDeckNum and the current kind, the same lookup DeckRefresh
		// uses, but updates only the summary.
		uUserCardDeck uUserCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		deckSummary.SetDeckData(uUserCardDeck);
	}

	private IEnumerator DeckRefresh()
	{
		LogHelper.Log((object)">@>@>@>@> DeckRefresh");
		uUserCardDeck deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		deckSummary.SetDeckData(deck);
		// Reset per refresh: 15 visible slots and no cards counted.
		lastCardIndex = 15;
		LastCardNum = 0;
		LogHelper.Log((object)(">@>@>@>@> deck.cards.Count : " + deck.cards.Count));
		// Moves null entries toward the end while keeping the list length; Remove(null) drops the
		// first null, not necessarily index i. For [A, null, null, B], i=1 gives [A, null, B,
		// null] and i=3 gives [A, B, null, null]. This changes deck.cards itself.
		for (int i = 0; i < deck.cards.Count; i++)
		{
			LogHelper.Log((object)(">@>@>@>@> deck.cards" + i + " : " + deck.cards[i]));
			if (deck.cards[i] == null)
			{
				deck.cards.Remove(deck.cards[i]);
				deck.cards.Add((uUserCard)null);
			}
		}
		yield return (object)null;
		// Slots at or past deck.cards.Count are left as the previous refresh set them.
		for (int i = 0; i < 15; i++)
		{
			UIPartsCardIcon icon = cardIconList[i];
			LogHelper.Log((object)(">@>@>@>@> uUserCardDeck A : " + i));
			if (deck != null && i < deck.cards.Count)
			{
				((Component)icon).gameObject.SetActive(true);
				LogHelper.Log((object)">@>@>@>@> uUserCardDeck B");   
				if (deck.cards[i] != null)
				{
					LogHelper.Log((object)(">@>@>@>@> uUserCardDeck C1 : " + deck.cards[i].userCardId));
					icon.IsLabel = false;
					// The leader mark comes from the user card lookup and stays false when
					// GetUserCard finds nothing.
					icon.UserCardId = deck.cards[i].userCardId;
					bool leader = false;
					uUserCard card = masterDataManager.Instance.GetUserCard(icon.UserCardId);
					if (card != null)
					{
						leader = card.IsLeader;
					}
					icon.IsMainIcon = leader;
					icon.FrameSelected = false;
					LastCardNum++;
				}
				else
				{
					LogHelper.Log((object)">@>@>@>@> uUserCardDeck C2");
					int equip_limit = 0;
					// Empty slots are capped by the player's weapon equip count for ATTACK decks
					// and by the armor equip count otherwise.
					if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
					{
						equip_limit = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
					}
					else
					{
						equip_limit = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
					}
					// Empty slots under the limit are cleared and shown as blanks; those at or
					// above it are hidden and taken off lastCardIndex.
					if (i < equip_limit)
					{
						LogHelper.Log((object)">@>@>@>@> uUserCardDeck D1");
						icon.RefleshIcon();
						icon.DestroyResources();
						icon.ResetParam();
						icon.SetEmplty(true);
					}
					else
					{
						LogHelper.Log((object)">@>@>@>@> uUserCardDeck D2");
						((Component)cardIconList[i]).gameObject.SetActive(false);
						lastCardIndex--;
					}
				}
			}
		}
		yield return (object)null;
		// Example: 15 slots, 5 cards and weaponEquipNum 8 hide slots 8 to 14, so lastCardIndex is
		// 15 - 7 = 8 and the grid moves to Y 75 with 140 cells; a limit of 12 hides only three, 12
		// > 10, giving Y 146 and 125 cells.
		if (lastCardIndex > 10)
		{
			RsUtil.SetLocalPosY(((Component)gridDeck).gameObject.transform, 146f);
			gridDeck.cellHeight = 125f;
		}
		else
		{
			RsUtil.SetLocalPosY(((Component)gridDeck).gameObject.transform, 75f);
			gridDeck.cellHeight = 140f;
		}
		gridDeck.repositionNow = true;
		yield return (object)null;
		// Set only after the reposition frame; the waiting coroutines resume on this.
		initFin = true;
	}

	/// <summary>
	/// Updates only the leader mark of filled slots, reusing the UserCardId each icon received in
	/// the last DeckRefresh rather than the deck entry's id; empty slots and visibility stay as
	/// they are.
	/// </summary>
	public void RefreshCardInfo()
	{
		uUserCardDeck uUserCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		for (int i = 0; i < 15; i++)
		{
			UIPartsCardIcon uIPartsCardIcon = cardIconList[i];
			LogHelper.Log((object)(">@>@>@>@> uUserCardDeck A : " + i));
			if (uUserCardDeck != null && i < uUserCardDeck.cards.Count)
			{
				LogHelper.Log((object)">@>@>@>@> uUserCardDeck B");
				if (uUserCardDeck.cards[i] != null)
				{
					LogHelper.Log((object)(">@>@>@>@> uUserCardDeck C1 : " + uUserCardDeck.cards[i].userCardId));
					bool isMainIcon = false;
					uUserCard userCard = masterDataManager.Instance.GetUserCard(uIPartsCardIcon.UserCardId);
					if (userCard != null)
					{
						isMainIcon = userCard.IsLeader;
					}
					uIPartsCardIcon.IsMainIcon = isMainIcon;
				}
				else
				{
					LogHelper.Log((object)">@>@>@>@> uUserCardDeck C2");
				}
			}
		}
	}

	private void OnClick_EditCurrentDeck()
	{
		// The TOP animator is hidden and exited only when it is the current take.
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
		{
			AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
		}
		// The current screen is made transparent and the footer hidden before the deck top screen
		// is requested.
		RsGUIManager.currentScreen2.panel.alpha = 0f;
		((Component)UIFaceFooter.Instance).gameObject.SetActive(false);
		RsGUIManager.ReqScreen("UIScreenDeckTop", true, false, false, (Action<UIScreen>)null);
	}

	private void OnClick_SkillListView()
	{
		UIDialogInvocationSkillList uIDialogInvocationSkillList = RsGUIManager.ReqDialog<UIDialogInvocationSkillList>("Deck/UIDialogInvocationSkillList", true, (Action<int>)null, (UIBase)null);
		uUserCardDeck uUserCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		// The flag passed is true for ATTACK decks and false otherwise.
		uIDialogInvocationSkillList.SetData(uUserCardDeck, DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
	}

	private void OnClick_DeckDetail()
	{
		UIDialogDeckDetail uIDialogDeckDetail = RsGUIManager.ReqDialog<UIDialogDeckDetail>("Deck/UIDialogDeckDetail", true, (Action<int>)null, (UIBase)null);
		uIDialogDeckDetail.DeckNum = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
		uIDialogDeckDetail.DeckKind = DeckKind;
	}

	private void OnClick_SelectDeck(uUserCardDeck _v)
	{
		// Compared with the tapped deck's number; tapping the deck already in use sends no
		// request.
		int selectedDeckNum = (int)((masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum : masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum);
		if (selectedDeckNum != (int)_v.DeckNum)
		{
			uUserCardDeckSet.DECK_CATEGORY prevCategory = masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
			uUserCardDeck.DECK_KIND prevKind = masterDataManager.statusWork.deckEditData.SelectingDeckKind;
			// The local selection and the stored deck number change before the server call, not in
			// its response; a failed call sets the previous deck back.
			if (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = _v.DeckNum;
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum(masterDataManager.statusWork.deckEditData.SelectingDeckCategory, uUserCardDeck.DECK_KIND.ATTACK, masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum);
			}
			else
			{
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = _v.DeckNum;
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum(masterDataManager.statusWork.deckEditData.SelectingDeckCategory, uUserCardDeck.DECK_KIND.DEFENSE, masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum);
			}
			APIRequestUseDeckChangeNormal aPIRequestUseDeckChangeNormal = new APIRequestUseDeckChangeNormal();
			// deckType is 1 for ATTACK and 2 for any other kind.
			aPIRequestUseDeckChangeNormal.deckType = ((masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? 1 : 2);
			aPIRequestUseDeckChangeNormal.deckNum = (int)_v.DeckNum;
			APIAgent.Instance.Access<APIResponseBase>(aPIRequestUseDeckChangeNormal, delegate(APIResponseBase res)
			{
				// On success a message dialog opens; only when it is closed do the slots refresh
				// and the current-deck marks move.
				UIDialogMsg.ShowDialog(string.Empty, "デッキを変更しました", UIDialog.CommandType.OK, delegate(int x)
				{
					RsUtil.StartCoroutineSafe(this, DeckRefresh());
					ChangeDeckListForcus();
				});
			}, delegate
			{
				// Uses prevKind and prevCategory captured before the request, so a kind or
				// category change while waiting does not redirect the restore.
				if (prevKind == uUserCardDeck.DECK_KIND.ATTACK)
				{
					masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = (uUserCardDeckSet.DECK_NUM)selectedDeckNum;
				}
				else
				{
					masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = (uUserCardDeckSet.DECK_NUM)selectedDeckNum;
				}
				masterDataManager.Instance.UserCardDeckInfo.ChangeSelectedDeckNum(prevCategory, prevKind, (uUserCardDeckSet.DECK_NUM)selectedDeckNum);
			}, (List<APIAccessRequestUnit>)null, false, false, false, false, -1, -1, 0f, false);
		}
		else
		{
			LogHelper.Log((object)"=====デッキ、変更しない");
		}
	}

	/// <summary>
	/// Shows the current marker on the row whose position matches the selected deck number for the
	/// active kind and hides it on the rest; listDeckListItem must hold a row for every deck number
	/// of the category, in the same order.
	/// </summary>
	private void ChangeDeckListForcus()
	{
		uUserCardDeckSet.DECK_CATEGORY deckCategory = masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
		uUserCardDeck.DECK_KIND deckKind = masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		int itemIndex = 0;
		foreach (uUserCardDeckSet.DECK_NUM item in uUserCardDeckSet.DeckNumListForCategory(deckCategory))
		{
			if (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				if (masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum == item)
				{
					((Component)listDeckListItem[itemIndex].spriteCurrent).gameObject.SetActive(true);
				}
				else
				{
					((Component)listDeckListItem[itemIndex].spriteCurrent).gameObject.SetActive(false);
				}
			}
			else if (masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum == item)
			{
				((Component)listDeckListItem[itemIndex].spriteCurrent).gameObject.SetActive(true);
			}
			else
			{
				((Component)listDeckListItem[itemIndex].spriteCurrent).gameObject.SetActive(false);
			}
			itemIndex++;
		}
	}
}
