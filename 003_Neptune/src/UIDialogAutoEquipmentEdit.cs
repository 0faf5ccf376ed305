/*
 * Lets the player pick an auto-equip priority for the selected attack or defense deck, previews
 * the result and saves it on OK. co_SetLayout loads the stored deck into workDeck, records its
 * physical and magic values as the "before" figures, and after a priority press fills workDeck
 * from masterDataManager.SetAutoDeck and shows the "after" figures and their differences.
 * SetDeckList rebuilds the card icon grid from workDeck. OnClick_OK sends a deck-switch request,
 * then a deck-edit request, then a batch of refresh requests, and closes every dialog once all
 * succeed. m_isClick serialises these steps so only one preview or save runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;

public class UIDialogAutoEquipmentEdit : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase canvas;

	[SerializeField]
	UICompositeToggle Toggle_PartsLabel;

	[SerializeField]
	UICompositeToggle Toggle_StatusBtn;

	[SerializeField]
	UILabel labelResultPhysicBefore;

	[SerializeField]
	UILabel labelResultPhysicAfter;

	[SerializeField]
	UILabel labelResultPhysicDiff;

	[SerializeField]
	UILabel labelResultMagicBefore;

	[SerializeField]
	UILabel labelResultMagicAfter;

	[SerializeField]
	UILabel labelResultMagicDiff;

	[SerializeField]
	TextMeshPro labelResultTotalBefore;

	[SerializeField]
	TextMeshPro labelResultTotalAfter;

	[SerializeField]
	UILabel labelResultTotalDiff;

	[SerializeField]
	UITexture Tex_BaseIcon;

	[SerializeField]
	UIGrid Grid_Deck;

	[SerializeField]
	UIScrollView ScrollView_Deck;

	[SerializeField]
	UICompositeToggle Toggle_OKBtn;

	[SerializeField]
	List<GameObject> Obj_EmptyList;

	/// <summary>
	/// Invoked from OnSuccessAPI just before all dialogs are removed, so a caller can refresh after
	/// a saved change.
	/// </summary>
	public Action OnDeckChangedCallback;
	/// <summary>
	/// Backed by the shared statusWork edit data, so reading or setting it here uses the same
	/// selection other screens read.
	/// </summary>
	public uUserCardDeck.DECK_KIND DeckKind {
		get {
			return masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		}
		set {
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = value;
		}
	}

	/// <summary>
	/// Priority from the last pressed auto-equip button; co_SetLayout passes it to SetAutoDeck and
	/// OnSuccessAPI uses its integer value in the message key.
	/// </summary>
	masterDataManager.eAutoPriorityType autoPriorityType;
	/// <summary>
	/// "Before" figures come from the stored deck and "after" figures from workDeck once the auto
	/// list is applied; each total is physical plus magic.
	/// </summary>
	int phisicalValueBefore;
	int phisicalValueAfter;
	int magicValueBefore;
	int magicValueAfter;
	int totalValueBefore;
	int totalValueAfter;

	/// <summary>
	/// Deck the preview and the save both read; co_SetLayout assigns it from Clone(), so auto
	/// results are written into it rather than into the deck returned by getUserCardDeck.
	/// </summary>
	uUserCardDeck workDeck;
	/// <summary>
	/// Button whose glow is lit, so the next press can turn it off.
	/// </summary>
	UIPartsAutoEquipButton m_beforeSortBtn;
	/// <summary>
	/// Icon objects created by SetDeckList, destroyed at the start of its next run.
	/// </summary>
	List<GameObject> m_cardList;
	/// <summary>
	/// Set while a preview or save is running and cleared when it ends, so repeated presses are
	/// ignored.
	/// </summary>
	bool m_isClick;

	protected override IEnumerator Init()
	{
		// Paired with FinishAutoPlay in StartInitAnim after the fade-in completes.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		
		if (Toggle_PartsLabel != null)
		{
			Toggle_PartsLabel.booleanValue = !(DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		}

		if (Toggle_StatusBtn != null)
		{
			Toggle_StatusBtn.booleanValue = DeckKind == uUserCardDeck.DECK_KIND.ATTACK;
		}

		if (Toggle_OKBtn != null)
		{
			Toggle_OKBtn.booleanValue = false;
		}

		// Must exist before SetDeckList runs, since that method iterates and clears it.
		m_cardList = new List<GameObject>();

		// With true, co_SetLayout only loads workDeck and fills the "before" labels; the next
		// line's SetDeckList depends on workDeck, which co_SetLayout assigns before its first
		// yield.
		SetLayout(true);
		yield return RsUtil.StartCoroutineSafe(this, SetDeckList());
		m_beforeSortBtn = null;
		m_isClick = false;
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}

	private void SetLayout(bool _isInit = false)
	{
		RsUtil.StartCoroutineSafe(this, co_SetLayout(_isInit));
	}

	/// <summary>
	/// Both branches differ only in the deck kind passed to getUserCardDeck; the slot number comes
	/// from the shared edit data.
	/// </summary>
	IEnumerator co_SetLayout(bool _isInit)
	{
		uUserCardDeck deckAttack = new uUserCardDeck();
		uUserCardDeck deckDeffence = new uUserCardDeck();

		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
		{
			uUserCardDeckSet.DECK_NUM attack_deck = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
			deckAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck, uUserCardDeck.DECK_KIND.ATTACK);
			workDeck = (uUserCardDeck)deckAttack.Clone();
			workDeck.reCalc();

			// Waits one frame after reCalc before the values are read.
			yield return null;

			phisicalValueBefore = workDeck.phisicalValue;
			magicValueBefore = workDeck.magicValue;
			totalValueBefore = phisicalValueBefore + magicValueBefore;
		}
		else
		{
			uUserCardDeckSet.DECK_NUM defense_deck = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
			deckDeffence = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck, uUserCardDeck.DECK_KIND.DEFENSE);
			workDeck = (uUserCardDeck)deckDeffence.Clone();
			workDeck.reCalc();

			yield return null;

			phisicalValueBefore = workDeck.phisicalValue;
			magicValueBefore = workDeck.magicValue;
			totalValueBefore = phisicalValueBefore + magicValueBefore;
		}

		// "#,0" adds group separators, so 12345 shows as "12,345".
		labelResultPhysicBefore.text = string.Format("{0:#,0}", phisicalValueBefore);
		labelResultMagicBefore.text = string.Format("{0:#,0}", magicValueBefore);
		labelResultTotalBefore.text = string.Format("{0:#,0}", totalValueBefore);

		// "After" values start at zero, and on the init path they stay zero because it stops
		// below.
		phisicalValueAfter = 0;
		magicValueAfter = 0;

		if (_isInit)
		{
			yield break;
		}

		// Normal mode takes the job and avatar from UserJob; any other mode takes them from
		// UserJobColosseum and its pvp avatar.
		int job_id;
		int avatar_id;
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			job_id = masterDataManager.Instance.UserJob.jobId;
			avatar_id = masterDataManager.Instance.UserJob.jobAvatarId;
		}
		else
		{
			job_id = masterDataManager.Instance.UserJobColosseum.jobId;
			avatar_id = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}

		// Fills masterDataManager.userCardListAuto for the chosen priority, which is then read
		// straight back and loaded into the emptied workDeck.
		masterDataManager.SetAutoDeck(autoPriorityType, DeckKind, job_id, avatar_id);
		List<uUserCard> userCardListAuto = masterDataManager.userCardListAuto;

		workDeck.Reset();
		workDeck.setUserCardList(userCardListAuto);

		phisicalValueAfter = workDeck.phisicalValue;
		magicValueAfter = workDeck.magicValue;
		totalValueAfter = phisicalValueAfter + magicValueAfter;

		yield return RsUtil.StartCoroutineSafe(this, SetDeckList());

		labelResultPhysicAfter.text = string.Format("{0:#,0}", phisicalValueAfter);
		labelResultMagicAfter.text = string.Format("{0:#,0}", magicValueAfter);
		labelResultTotalAfter.text = string.Format("{0:#,0}", totalValueAfter);

		// Gains and zero get an explicit "+", losses keep the minus from formatting; each case has
		// its own colour tag. For example, 1,200 to 1,500 shows "(+300)" and 1,200 to 1,000 shows
		// "(-200)".
		if (phisicalValueAfter >= phisicalValueBefore)
		{
			labelResultPhysicDiff.text = string.Format("[00ffff](+{0:#,0})", (phisicalValueAfter - phisicalValueBefore));
		}
		else
		{
			labelResultPhysicDiff.text = string.Format("[ff3366]({0:#,0})", (phisicalValueAfter - phisicalValueBefore));
		}

		if (magicValueAfter >= magicValueBefore)
		{
			labelResultMagicDiff.text = string.Format("[00ffff](+{0:#,0})", (magicValueAfter - magicValueBefore));
		}
		else
		{
			labelResultMagicDiff.text = string.Format("[ff3366]({0:#,0})", (magicValueAfter - magicValueBefore));
		}

		if (totalValueAfter >= totalValueBefore)
		{
			labelResultTotalDiff.text = string.Format("[00ffff](+{0:#,0})", (totalValueAfter - totalValueBefore));
		}
		else
		{
			labelResultTotalDiff.text = string.Format("[ff3366]({0:#,0})", (totalValueAfter - totalValueBefore));
		}

		// Releases the lock set by OnClick_AutoEquip, allowing another priority press or OK.
		m_isClick = false;
	}

	IEnumerator SetDeckList()
	{
		Tex_BaseIcon.gameObject.SetActive(true);

		// The starting 10 is replaced in both branches by the player's weapon or armor slot count.
		int _equipMax = 10;
		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
		{
			_equipMax = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
		}
		else
		{
			_equipMax = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
		}

		for (int i = 0; i < m_cardList.Count; ++i)
		{
			Destroy(m_cardList[i]);
		}
		m_cardList.Clear();

		// Placeholders are moved under the scroll view and hidden, so only the ones needed for
		// empty slots return to Grid_Deck below.
		for (int i = 0; i < Obj_EmptyList.Count; ++i)
		{
			if (Obj_EmptyList[i] != null)
			{
				RsUtil.Attach(Obj_EmptyList[i], ScrollView_Deck);
				Obj_EmptyList[i].SetActive(false);
			}
		}

		// Unity completes Destroy at the end of the frame, so this wait keeps old icons out of
		// Grid_Deck before new ones are added and the grid is repositioned.
		yield return null;
		
		// A slot is empty when it is past the end of workDeck.cards, holds null, or has card id 0.
		// For example, with 12 slots, 8 cards, a null in slot 3 and 10 placeholders, slots 3, 8
		// and 9 show placeholders and slots 10 and 11 show nothing.
		for (int i = 0; i < _equipMax; ++i)
		{
			int _cardId = 0;

			if (i < workDeck.cards.Count)
			{
				uUserCard card = workDeck.cards[i];

				if (card != null)
				{
					_cardId = card.cardId;
				}
			}

			if (_cardId != 0)
			{
				// Tex_BaseIcon is active for the length of this method, so the clones start
				// active; it is hidden again at the end.
				UITexture t = (UITexture)Instantiate(Tex_BaseIcon);

				RsUtil.Attach(t.gameObject, Grid_Deck);

				// Icons load one at a time, each waiting for its own texture before the next slot
				// is processed.
				yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_cardId, t,
					delegate (Texture2D x) {
					t.mainTexture = x;
					}, true);

				m_cardList.Add(t.gameObject);
			}
			else if (i < Obj_EmptyList.Count && Obj_EmptyList[i] != null)
			{
				RsUtil.Attach(Obj_EmptyList[i], Grid_Deck);
				Obj_EmptyList[i].SetActive(true);
			}
		}

		yield return null;

		Grid_Deck.Reposition();

		// Ten slots or fewer fit without scrolling, so the view is reset and then disabled;
		// otherwise it is enabled before the reset.
		if (_equipMax <= 10)
		{
			ScrollView_Deck.ResetPosition();
			ScrollView_Deck.enabled = false;
		}
		else
		{
			ScrollView_Deck.enabled = true;
			ScrollView_Deck.ResetPosition();
		}

		Tex_BaseIcon.gameObject.SetActive(false);
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// Auto-play covers the fade-out; the base back handling runs only after the fade completes.
	/// </summary>
	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		base.OnClick_BackButton();
	}

	/// <summary>
	/// オートソート押下時の処理
	/// </summary>
	void OnClick_AutoEquip(UIPartsAutoEquipButton parts)
	{
		// This blocks a second press until co_SetLayout finishes and clears the flag. The OK path
		// sets it too; on success the dialog is closed, and on error OnErrorAPI clears it.
		if (m_isClick)
		{
			return;
		}
		m_isClick = true;

		if (m_beforeSortBtn != null)
		{
			m_beforeSortBtn.Go_Glow.SetActive(false);
		}

		// Set before SetLayout because co_SetLayout reads it when calling SetAutoDeck.
		autoPriorityType = parts.autoPriorityType;
		SetLayout();

		parts.Go_Glow.SetActive(true);

		m_beforeSortBtn = parts;

		// OK becomes usable after the first priority press; OnClick_OK ignores presses until then.
		if (!Toggle_OKBtn.booleanValue)
		{
			Toggle_OKBtn.booleanValue = true;
		}
	}

	/// <summary>
	/// OK押下時の処理（オート装備確定）
	/// </summary>
	public void OnClick_OK()
	{
		if (!Toggle_OKBtn.booleanValue)
		{
			return;
		}

		if (m_isClick)
		{
			return;
		}
		m_isClick = true;

		Exec_AutoEquip();
	}

	void Exec_AutoEquip()
	{
		// Writes workDeck's cards into the stored deck for the selected slot and kind, then copies
		// that deck into the work data before any request is sent.
		uUserCardDeck deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);

		deck.setUserCardList(workDeck.cards);

		// ワークにセット（notSaveは使わない）
		masterDataManager.Instance.UserCardDeckInfo.CopyWork2Deck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind, deck);

		// Supplies the deck numbers used below: the regular attack and defense numbers in normal
		// mode, the battle tower ones otherwise.
		APIAccessParameter param = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter(false, false);

		// The tutorial path goes through TutorialManager with the first regular deck and joins the
		// normal flow at successApi.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialManager>.Instance.AccessAutoEquipment(uUserCardDeckSet.DECK_NUM.REGULAR_1, () => successApi(), false);
		}
		else
		{
			// The indicator and the loading-dialog setting are restored in OnSuccessAPI, or in
			// OnErrorAPI when a request fails.
			APIAgent.Instance.ForceShowConnectingIndicator();

			// ローディングUIの表示OFF
			APIAgent.Instance.ShowLoadingDialog = false;

			// 通常
			if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
			{
				// The first request sets which deck is in use, with type 1 for attack and 2 for
				// defense chosen from the current inventory kind; the deck edit with workDeck's
				// card ids is sent only after it succeeds.
				APIRequestUseDeckChangeNormal req1 = new APIRequestUseDeckChangeNormal();

				// 処理分岐
				if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
				{
					req1.deckType = 1;
					req1.deckNum = param.m_nAttackDeckNum;
				}
				else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
				{
					req1.deckType = 2;
					req1.deckNum = param.m_nDefenseDeckNum;
				}

				APIAgent.Instance.Access(req1,
					delegate (APIResponseBase _res1)
				{
					List<APIRequestBase> reqs = new List<APIRequestBase>();

					APIRequestDeckEdit req = new APIRequestDeckEdit();

					// リクエスト
					req.deckList = workDeck.userCardIdList;

					// 処理分岐
					if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
					{
						req.deckType = 1;
						req.deckNum = param.m_nAttackDeckNum;
					}
					else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
					{
						req.deckType = 2;
						req.deckNum = param.m_nDefenseDeckNum;
					}

					reqs.Add(req);

					APIAgent.Instance.Access(reqs, (APIResponseBase res) => { successApi(); }, (APIError e) => { OnErrorAPI(); });
				}, (APIError e) => { OnErrorAPI(); });
			}
			// PVP
			else
			{
				// Same two-step sequence as normal mode, but with the PvP deck-change request and
				// the battle tower deck numbers.
				APIRequestUseDeckChangePvP req2 = new APIRequestUseDeckChangePvP();

				if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
				{
					req2.deckType = 1;
					req2.deckNum = param.m_nBattleTowerAttackDeckNum;
				}
				else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
				{
					req2.deckType = 2;
					req2.deckNum = param.m_nBattleTowerDefenseDeckNum;
				}

				APIAgent.Instance.Access(req2,
					delegate (APIResponseBase _res1)
					{
						List<APIRequestBase> reqs = new List<APIRequestBase>();

						APIRequestDeckEdit req = new APIRequestDeckEdit();

						// リクエスト
						req.deckList = workDeck.userCardIdList;

						// 処理分岐
						if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
						{
							req.deckType = 1;
							req.deckNum = param.m_nBattleTowerAttackDeckNum;
						}
						else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
						{
							req.deckType = 2;
							req.deckNum = param.m_nBattleTowerDefenseDeckNum;
						}

						reqs.Add(req);

						APIAgent.Instance.Access(reqs, (APIResponseBase res) => { successApi(); }, (APIError e) => { OnErrorAPI(); });
					}, (APIError e) => { OnErrorAPI(); });
			}
		}
	}

	/// <summary>
	/// After the deck is saved, requests mission counts, user status, the card list and the deck
	/// list in a single batch; OnSuccessAPI runs only if that batch succeeds.
	/// </summary>
	void successApi()
	{
		List<APIRequestBase> reqs = new List<APIRequestBase>();

		reqs.Add(new APIRequestMissionNormalClearCount());
		reqs.Add(new APIRequestUserStatus());
		reqs.Add(new APIRequestCardList());
		reqs.Add(new APIRequestCardDeckList());

		APIAgent.Instance.Access(reqs, (uMissionClearCount res) => { OnSuccessAPI(); }, 
			(APIError e) => { OnErrorAPI(); }, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// Called on failure at any request stage; clearing m_isClick leaves the dialog open so the
	/// player can retry.
	/// </summary>
	private void OnErrorAPI()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		m_isClick = false;
	}

	void OnSuccessAPI()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();

		// The key is the prefix plus the priority's integer value, so an attack deck with value 2
		// looks up "AUTO_EQUIP_RESULT_ATK_TEXT_2"; if no message exists, a fixed default text is
		// used.
		SimpleMessageData message = null;
		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
			message = masterDataManager.Instance.GetSimpleMessageForKey("AUTO_EQUIP_RESULT_ATK_TEXT_" + (int)autoPriorityType);
		else
			message = masterDataManager.Instance.GetSimpleMessageForKey("AUTO_EQUIP_RESULT_DEF_TEXT_" + (int)autoPriorityType);

		string noticeText = message != null ? message.Message : "装備を変更しました";

		// トーストに表示
		masterDataManager.statusWork.noticeText = noticeText;

		if (OnDeckChangedCallback != null)
		{
			OnDeckChangedCallback();
		}

		// Closes every open dialog, this one included, so this is the last step after a successful
		// save.
		RsGUIManager.RemoveDialogAll(true);
	}
}
