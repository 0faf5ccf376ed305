/*
 * Shows the player a before-and-after preview of automatic equipment for the selected deck, and
 * applies it to the server once confirmed. SetLayout must be called after the priority type is
 * set: it copies the stored deck, asks masterDataManager for an automatic card list and fills the
 * value labels and card thumbnails. OnClick_AutoEquip writes that result into the stored deck and
 * sends a deck edit plus a deck-use change. successApi then reloads mission, status, card and deck
 * data before OnSuccessAPI reports the change and closes every dialog. The m_isInput flag is
 * shared by all input handlers and blocks repeated clicks while a request is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIDialogAutoEquipConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel labelConfirm1;

	[SerializeField]
	private UILabel labelConfirm2;

	[SerializeField]
	private UILabel labelPhisicalAtkTitle;

	[SerializeField]
	private UILabel labelPhisicalDefTitle;

	[SerializeField]
	private UICompositeToggle toggleDeckKind;

	public UILabel labelResultPhysicBefore;

	public UILabel labelResultPhysicAfter;

	public UILabel labelResultPhysicDiff;

	public UILabel labelResultMagicBefore;

	public UILabel labelResultMagicAfter;

	public UILabel labelResultMagicDiff;

	public UILabel labelResultTotalBefore;

	public UILabel labelResultTotalAfter;

	public UILabel labelResultTotalDiff;

	public UITexture thum;

	public UIGrid grid;

	/// <summary>
	/// Chooses the text in SetLayout and in the success notice, and which automatic list
	/// SetAutoDeck builds.
	/// </summary>
	public masterDataManager.eAutoPriorityType autoPriorityType;

	/// <summary>
	/// Values shown in the before and after columns; each total is the physical value plus the
	/// magic value.
	/// </summary>
	private int phisicalValueBefore;

	private int phisicalValueAfter;

	private int magicValueBefore;

	private int magicValueAfter;

	private int totalValueBefore;

	private int totalValueAfter;

	/// <summary>
	/// Clone of the stored deck that holds the automatic cards between SetLayout and the confirm
	/// click; the stored deck changes only on confirm.
	/// </summary>
	private uUserCardDeck workDeck;

	/// <summary>
	/// Run at most once, after a successful apply, then set to null.
	/// </summary>
	public Action Callback;

	[SerializeField]
	private UILabel labelTitle;

	[SerializeField]
	private UISprite spriteBg;

	/// <summary>
	/// While true, the back and auto-equip handlers do nothing; SetLayout sets it, Init clears it
	/// after one frame, and a failed request clears it.
	/// </summary>
	private bool m_isInput;

	/// <summary>
	/// Backed by the shared deck-edit state, so this dialog and the equipment dialog always agree
	/// on the deck kind.
	/// </summary>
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

	protected override IEnumerator Init()
	{
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			TutorialManager.CloseSceneTalk();
			TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_FIRST_EQUIP_CONFIRM", delegate
			{
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0f);
		}
		// Input is unlocked only after waiting one frame.
		yield return null;
		m_isInput = false;
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public void SetLayout()
	{
		m_isInput = true;
		// The toggle is true for every kind other than ATTACK.
		toggleDeckKind.booleanValue = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? false : true);
		switch (autoPriorityType)
		{
		case masterDataManager.eAutoPriorityType.TOTAL_VALUE:
			labelConfirm1.text = "現在のジョブタイプにあった\n戦闘力の高い順に装備をします";
			labelTitle.text = "オススメ装備";
			break;
		case masterDataManager.eAutoPriorityType.PHYSICS_VALUE:
			labelConfirm1.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物理攻撃力" : "物理防御力") + "が高くなるように装備します";
			labelTitle.text = "物理優先";
			break;
		case masterDataManager.eAutoPriorityType.MAGIC_VALUE:
			labelConfirm1.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔法攻撃力" : "魔法防御力") + "が高くなるように装備します";
			labelTitle.text = "魔法優先";
			break;
		default:
			labelConfirm1.text = autoPriorityType.GetAlias() + "で戦闘力が高くなるように装備します";
			labelTitle.text = $"{autoPriorityType.GetAlias()}優先";
			break;
		}
		labelConfirm2.text = "よろしいですか？";
		if ((bool)labelPhisicalAtkTitle)
		{
			labelPhisicalAtkTitle.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防");
		}
		if ((bool)labelPhisicalDefTitle)
		{
			labelPhisicalDefTitle.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防");
		}
		// Both placeholders are replaced by the stored deck in the matching branch.
		uUserCardDeck userCardDeck = new uUserCardDeck();
		uUserCardDeck userCardDeck2 = new uUserCardDeck();
		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
		{
			uUserCardDeckSet.DECK_NUM selectingDeckNum = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
			userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(selectingDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
			// The deck is cloned so that the recalculation and the later Reset leave the stored
			// deck unchanged until the player confirms.
			workDeck = (uUserCardDeck)userCardDeck.Clone();
			workDeck.reCalc();
			phisicalValueBefore = workDeck.phisicalValue;
			magicValueBefore = workDeck.magicValue;
			totalValueBefore = phisicalValueBefore + magicValueBefore;
		}
		else
		{
			uUserCardDeckSet.DECK_NUM selectingDeckNum2 = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
			userCardDeck2 = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(selectingDeckNum2, uUserCardDeck.DECK_KIND.DEFENSE);
			workDeck = (uUserCardDeck)userCardDeck2.Clone();
			workDeck.reCalc();
			phisicalValueBefore = workDeck.phisicalValue;
			magicValueBefore = workDeck.magicValue;
			totalValueBefore = phisicalValueBefore + magicValueBefore;
		}
		// The "#,0" format adds group separators, so 12345 shows as "12,345".
		labelResultPhysicBefore.text = $"{phisicalValueBefore:#,0}";
		labelResultMagicBefore.text = $"{magicValueBefore:#,0}";
		labelResultTotalBefore.text = $"{totalValueBefore:#,0}";
		phisicalValueAfter = 0;
		magicValueAfter = 0;
		int jobId;
		int jobAvatarId;
		// A nonzero select mode takes the job and avatar from the colosseum data, matching the
		// battle-tower deck numbers used on confirm.
		if (masterDataManager.statusWork.currentSelectMode != 0)
		{
			jobId = masterDataManager.Instance.UserJobColosseum.jobId;
			jobAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}
		else
		{
			jobId = masterDataManager.Instance.UserJob.jobId;
			jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		}
		masterDataManager.SetAutoDeck(autoPriorityType, DeckKind, jobId, jobAvatarId);
		List<uUserCard> userCardListAuto = masterDataManager.userCardListAuto;
		// Clears the clone before the automatic list is applied; the after values are then read
		// from the rebuilt deck.
		workDeck.Reset();
		workDeck.setUserCardList(userCardListAuto);
		phisicalValueAfter = workDeck.phisicalValue;
		magicValueAfter = workDeck.magicValue;
		totalValueAfter = phisicalValueAfter + magicValueAfter;
		// Each non-null card gets a copy of the thum template in the grid, and its icon texture is
		// filled in when the async load finishes.
		foreach (uUserCard card in workDeck.cards)
		{
			if (card != null)
			{
				UITexture t = UnityEngine.Object.Instantiate(thum);
				RsUtil.Attach(t.gameObject, grid);
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(card.cardId, t, delegate(Texture2D x)
				{
					t.mainTexture = x;
				});
			}
		}
		// The background grows by exactly one cell height when there are more than ten children,
		// for example with twelve; no further rows are added.
		if (grid.GetChildList().Count > 10)
		{
			spriteBg.height += (int)grid.cellHeight;
		}
		// The template is hidden only after all the copies have been made from it.
		thum.gameObject.SetActive(false);
		labelResultPhysicAfter.text = $"{phisicalValueAfter:#,0}";
		labelResultMagicAfter.text = $"{magicValueAfter:#,0}";
		labelResultTotalAfter.text = $"{totalValueAfter:#,0}";
		// A zero or positive change is shown with an explicit "+", so 1,200 to 1,500 shows
		// "(+300)". A drop relies on the format's minus sign, so 1,500 to 1,200 shows "(-300)".
		if (phisicalValueAfter >= phisicalValueBefore)
		{
			labelResultPhysicDiff.text = $"[00ffff](+{phisicalValueAfter - phisicalValueBefore:#,0})";
		}
		else
		{
			labelResultPhysicDiff.text = $"[ff3366]({phisicalValueAfter - phisicalValueBefore:#,0})";
		}
		if (magicValueAfter >= magicValueBefore)
		{
			labelResultMagicDiff.text = $"[00ffff](+{magicValueAfter - magicValueBefore:#,0})";
		}
		else
		{
			labelResultMagicDiff.text = $"[ff3366]({magicValueAfter - magicValueBefore:#,0})";
		}
		if (totalValueAfter >= totalValueBefore)
		{
			labelResultTotalDiff.text = $"[00ffff](+{totalValueAfter - totalValueBefore:#,0})";
		}
		else
		{
			labelResultTotalDiff.text = $"[ff3366]({totalValueAfter - totalValueBefore:#,0})";
		}
	}

	/// <summary>
	/// Sets the input lock before closing, so a later auto-equip click cannot run.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (!m_isInput)
		{
			m_isInput = true;
			base.OnClick_BackButton();
		}
	}

	private void OnClick_AutoEquip()
	{
		if (m_isInput)
		{
			return;
		}
		m_isInput = true;
		// The previewed cards are copied into the stored deck before the request is sent, so local
		// data changes even if the request fails.
		uUserCardDeckSet.DECK_NUM selectingDeckNum = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
		uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(selectingDeckNum, DeckKind);
		userCardDeck.setUserCardList(workDeck.cards);
		masterDataManager.Instance.UserCardDeckInfo.CopyWork2Deck(selectingDeckNum, DeckKind, userCardDeck);
		APIAccessParameter aPIAccessParameter = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter();
		// The tutorial path always sends the REGULAR_1 deck and skips the indicator handling
		// below.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialManager>.Instance.AccessAutoEquipment(uUserCardDeckSet.DECK_NUM.REGULAR_1, delegate
			{
				successApi();
			});
			return;
		}
		APIAgent.Instance.ForceShowConnectingIndicator();
		APIAgent.Instance.ShowLoadingDialog = false;
		// A nonzero select mode uses the battle-tower deck numbers; otherwise the normal deck
		// numbers are used. If the inventory kind is neither ATTACK nor DEFENSE, deckType and
		// deckNum keep their defaults.
		if (masterDataManager.statusWork.currentSelectMode != 0)
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestDeckEdit aPIRequestDeckEdit = new APIRequestDeckEdit();
			aPIRequestDeckEdit.deckList = workDeck.userCardIdList;
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				aPIRequestDeckEdit.deckType = 1;
				aPIRequestDeckEdit.deckNum = aPIAccessParameter.m_nBattleTowerAttackDeckNum;
			}
			else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
			{
				aPIRequestDeckEdit.deckType = 2;
				aPIRequestDeckEdit.deckNum = aPIAccessParameter.m_nBattleTowerDefenseDeckNum;
			}
			list.Add(aPIRequestDeckEdit);
			APIRequestUseDeckChangePvP aPIRequestUseDeckChangePvP = new APIRequestUseDeckChangePvP();
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				aPIRequestUseDeckChangePvP.deckType = 1;
				aPIRequestUseDeckChangePvP.deckNum = aPIAccessParameter.m_nBattleTowerAttackDeckNum;
			}
			else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
			{
				aPIRequestUseDeckChangePvP.deckType = 2;
				aPIRequestUseDeckChangePvP.deckNum = aPIAccessParameter.m_nBattleTowerDefenseDeckNum;
			}
			list.Add(aPIRequestUseDeckChangePvP);
			// The deck edit and the in-use deck change go in one batch; a failure unlocks the
			// dialog again.
			APIAgent.Instance.Access<APIResponseBase>(list, delegate
			{
				successApi();
			}, delegate
			{
				OnErrorAPI();
			});
		}
		else
		{
			List<APIRequestBase> list2 = new List<APIRequestBase>();
			APIRequestDeckEdit aPIRequestDeckEdit2 = new APIRequestDeckEdit();
			aPIRequestDeckEdit2.deckList = workDeck.userCardIdList;
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				aPIRequestDeckEdit2.deckType = 1;
				aPIRequestDeckEdit2.deckNum = aPIAccessParameter.m_nAttackDeckNum;
			}
			else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
			{
				aPIRequestDeckEdit2.deckType = 2;
				aPIRequestDeckEdit2.deckNum = aPIAccessParameter.m_nDefenseDeckNum;
			}
			list2.Add(aPIRequestDeckEdit2);
			APIRequestUseDeckChangeNormal aPIRequestUseDeckChangeNormal = new APIRequestUseDeckChangeNormal();
			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				aPIRequestUseDeckChangeNormal.deckType = 1;
				aPIRequestUseDeckChangeNormal.deckNum = aPIAccessParameter.m_nAttackDeckNum;
			}
			else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
			{
				aPIRequestUseDeckChangeNormal.deckType = 2;
				aPIRequestUseDeckChangeNormal.deckNum = aPIAccessParameter.m_nDefenseDeckNum;
			}
			list2.Add(aPIRequestUseDeckChangeNormal);
			APIAgent.Instance.Access<APIResponseBase>(list2, delegate
			{
				successApi();
			}, delegate
			{
				OnErrorAPI();
			});
		}
	}

	/// <summary>
	/// Runs after the deck is saved and reloads mission counts, user status, cards and decks in one
	/// batch, so screens shown later use server data.
	/// </summary>
	private void successApi()
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestMissionNormalClearCount());
		list.Add(new APIRequestUserStatus());
		list.Add(new APIRequestCardList());
		list.Add(new APIRequestCardDeckList());
		APIAgent.Instance.Access<uMissionClearCount>(list, delegate
		{
			OnSuccessAPI();
		}, delegate
		{
			OnErrorAPI();
		});
	}

	/// <summary>
	/// Restores the loading-dialog setting and hides the indicator that OnClick_AutoEquip forced
	/// on, then unlocks input so the player can retry.
	/// </summary>
	private void OnErrorAPI()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		m_isInput = false;
	}

	/// <summary>
	/// Builds a color-tagged notice from the priority type and deck kind. Outside the tutorial, the
	/// notice is left in statusWork for the next screen, the callback runs and every dialog closes.
	/// </summary>
	private void OnSuccessAPI()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		string noticeStr = string.Empty;
		if (autoPriorityType == masterDataManager.eAutoPriorityType.PHYSICS_VALUE)
		{
			if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				noticeStr = "[ff6400]物理攻撃力優先[ffffff]に変更しました";
			}
			else
			{
				noticeStr = "[ff6400]物理防御力優先[ffffff]に変更しました";
			}
		}
		else if (autoPriorityType == masterDataManager.eAutoPriorityType.MAGIC_VALUE)
		{
			if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				noticeStr = "[ff6400]魔法攻撃力優先[ffffff]に変更しました";
			}
			else
			{
				noticeStr = "[ff6400]魔法防御力優先[ffffff]に変更しました";
			}
		}
		else
		{
			noticeStr = "[ff6400]" + autoPriorityType.GetAlias() + "優先[ffffff]に変更しました";
		}
		// In the tutorial only the ATTACK kind continues: it sets the equip-end flag, shows the
		// notice, fades to black, refreshes the user status and then runs the callback and closes
		// the dialogs. With any other kind this method only closes the scene talk.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			TutorialManager.CloseSceneTalk();
			if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.EQUIP_END);
				TutorialManager.CloseSceneTalk();
				TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_FIRST_EQUIP_CONFIRM_2", delegate
				{
				}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, 0f);
				UIPartsNotice.CreateForMessage(base.gameObject, noticeStr, delegate
				{
					RsGUIManager.CameraFadeBlackOut(0.5f, delegate
					{
						UIDialogLoadingConnect.ShowDialog();
						APIAgent.Instance.AccessUserStatusOnly(delegate
						{
							if (Callback != null)
							{
								Callback();
								Callback = null;
							}
							RsGUIManager.RemoveDialogAll();
						}, delegate
						{
						});
					});
				});
			}
			return;
		}
		masterDataManager.statusWork.noticeText = noticeStr;
		if (Callback != null)
		{
			Callback();
			Callback = null;
		}
		RsGUIManager.RemoveDialogAll();
	}
}
