/*
 * Shows the player's current attack and defense decks and a battle status summary for either the
 * regular or the colosseum deck category, and routes button presses to deck editing or deck
 * switching. The selection lives in masterDataManager.statusWork.deckEditData. Init fills it from
 * the user's saved deck numbers, the deck buttons pass it on to other screens, and Reflesh reads
 * it to redraw the views. Reflesh rebuilds a deck view only when its selected deck number differs
 * from the last one drawn, which is kept in beforeAtkDeckNum and beforeDefDeckNum. A single
 * m_isInput flag and the button colliders block further taps once an action starts, and Reflesh
 * releases both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装備品ステータス表示
/// </summary>
public class UIDialogEquipMyPage : UIDialog
{
	/// <summary>攻撃デッキ表示UI</summary>
	[SerializeField]
	private UIViewDeckSummary viewAttackDeck;

	/// <summary>防御デッキ表示UI</summary>
	[SerializeField]
	private UIViewDeckSummary viewDeffenceDeck;

	/// <summary>ステータス全般表示部</summary>
	[SerializeField]
	private UIViewBattleStatusSummary viewBattleStatusSummary;

	/// <summary>バトルタワーランクボーナス</summary>
	[SerializeField]
	private UILabel labelBattleTowerRankBonus;

	/// <summary>攻撃デッキのカードIndex</summary>
	private List<int> attackIndexList;

	/// <summary>防御デッキのカードIndex</summary>
	private List<int> defenseIndexList;

	/// <summary>Pop時のデッキ編成（攻撃）</summary>
	private uUserCardDeckSet.DECK_NUM beforeAtkDeckNum;

	/// <summary>Pop時のデッキ編成（防御）</summary>
	private uUserCardDeckSet.DECK_NUM beforeDefDeckNum;

	[SerializeField]
	private UIWidget widgetMain;

	/// <summary>
	/// Colliders of the dialog's buttons, all switched on or off together by EnableBtnCollider.
	/// </summary>
	[SerializeField]
	private List<BoxCollider> Collider_Btn;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	/// <summary>
	/// Set when a button action starts and cleared only in Reflesh; while it is true, every click
	/// handler returns without doing anything.
	/// </summary>
	private bool m_isInput;

	/// <summary>
	/// デッキ編成が切り替わった際に呼ばれるコールバック
	/// </summary>
	public Action DeckChange;

	/// <summary>
	/// 現在のデッキカテゴリ
	/// </summary>
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory
	{
		get
		{
			return masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
		}
		// Besides storing the category, copies the user's saved attack and defense deck numbers
		// for REGULAR or COLOSSEUM into the selection; any other category value leaves the
		// previous deck numbers in place.
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value;
			if (value == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
			{
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
			}
			else if (value == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM)
			{
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
			}
		}
	}

	/// <summary>
	/// オリジナルの初期化です。
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator Init()
	{
		m_isInput = false;
		attackIndexList = new List<int>();
		defenseIndexList = new List<int>();
		List<APIRequestBase> require = new List<APIRequestBase>();
		APIRequestUserProfile request = new APIRequestUserProfile();
		request.targetUserId = APIAgent.Instance.userId;
		require.Add(request);
		// Fetches the user's own profile with empty success and error handlers, so the dialog
		// carries on the same way whether or not the request succeeds.
		yield return APIAgent.Instance.AccessHidden<uUserProfile>(require, delegate(uUserProfile res)
		{
		}, delegate(APIError e)
		{
		});
		// Any category other than COLOSSEUM is forced to REGULAR; the setter already copies the
		// matching deck numbers, and the lines below assign the same values again.
		if (DeckCategory != uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM)
		{
			DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
			masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
			masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		}
		else
		{
			masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
			masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
		}
		// Reflesh must run after the deck numbers are chosen, since it compares them with the ones
		// last drawn.
		Reflesh();
		canvasAnim.CanvasIn();
	}

	/// <summary>
	/// ダイアログが表示された時
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// Started from OnShown, so the fade-in runs as its own coroutine and OnShown returns at once.
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
	}

	/// <summary>
	/// ボタンのコライダーの制御
	/// </summary>
	/// <param name="_is"></param>
	private void EnableBtnCollider(bool _is)
	{
		foreach (BoxCollider item in Collider_Btn)
		{
			item.enabled = _is;
		}
	}

	/// <summary>
	/// 情報更新
	/// </summary>
	private void Reflesh()
	{
		// When the selected attack deck number differs from the one last drawn, the view is
		// rebuilt from that deck and the number is remembered; a second call with the same
		// selection skips the rebuild.
		if (masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum != beforeAtkDeckNum)
		{
			LogHelper.Log("======再作成はしている");
			uUserCardDeckSet.DECK_NUM deckNum = masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum;
			uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(deckNum, uUserCardDeck.DECK_KIND.ATTACK);
			viewAttackDeck.SetDeckData(userCardDeck);
			beforeAtkDeckNum = masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum;
		}
		if (masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum != beforeDefDeckNum)
		{
			uUserCardDeckSet.DECK_NUM deckNum2 = masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
			uUserCardDeck userCardDeck2 = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(deckNum2, uUserCardDeck.DECK_KIND.DEFENSE);
			viewDeffenceDeck.SetDeckData(userCardDeck2);
			beforeDefDeckNum = masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
		}
		// Job and avatar are pushed to the status summary on every call, whether or not a deck
		// changed, and then Reset is called on it.
		int jobId = masterDataManager.Instance.UserJob.jobId;
		int jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		if (viewBattleStatusSummary != null)
		{
			viewBattleStatusSummary.JobId = jobId;
			viewBattleStatusSummary.AvatarId = jobAvatarId;
			viewBattleStatusSummary.Reset();
		}
		// Releasing input here is what unlocks the buttons again after a deck change dialog calls
		// back.
		m_isInput = false;
		EnableBtnCollider(true);
	}

	/// <summary>
	/// 攻撃デッキ編成ボタン
	/// </summary>
	private void OnClick_AttackDeckEdit()
	{
		// Writes the shared edit state (deck kind, category, card inventory kind and attack card
		// sort) before requesting the deck top screen; input stays locked because this path never
		// calls Reflesh.
		if (!m_isInput)
		{
			m_isInput = true;
			EnableBtnCollider(false);
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.ATTACK;
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = DeckCategory;
			masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.ATTACK;
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
			RsGUIManager.ReqScreen<UIScreenDeckTop>("Deck/UIScreenDeckTop");
		}
	}

	/// <summary>
	/// 防御デッキ編成ボタン
	/// </summary>
	private void OnClick_DeffenceDeckEdit()
	{
		// Same as the attack edit path, but with the DEFENSE kind and the defense card sort.
		if (!m_isInput)
		{
			m_isInput = true;
			EnableBtnCollider(false);
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.DEFENSE;
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = DeckCategory;
			masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.DEFENSE;
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
			RsGUIManager.ReqScreen<UIScreenDeckTop>("Deck/UIScreenDeckTop");
		}
	}

	/// <summary>
	/// 攻撃デッキ切り替えボタン
	/// </summary>
	private void OnClick_AttackDeckChange()
	{
		if (!m_isInput)
		{
			m_isInput = true;
			EnableBtnCollider(false);
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.ATTACK;
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = DeckCategory;
			// The delegate passed here refreshes the views, which also unlocks input, and then
			// raises DeckChange if anything has subscribed.
			RsGUIManager.GetDialogWithTag<UIDialogDeckChange>("Deck/UIDialogDeckChange", true, delegate
			{
				Reflesh();
				if (DeckChange != null)
				{
					DeckChange();
				}
			});
		}
	}

	/// <summary>
	/// 守備デッキ切り替えボタン
	/// </summary>
	private void OnClick_DeffenceDeckChange()
	{
		if (!m_isInput)
		{
			m_isInput = true;
			EnableBtnCollider(false);
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.DEFENSE;
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = DeckCategory;
			// Defense counterpart of the attack deck change; the same delegate refreshes the views
			// and raises DeckChange.
			RsGUIManager.GetDialogWithTag<UIDialogDeckChange>("Deck/UIDialogDeckChange", true, delegate
			{
				Reflesh();
				if (DeckChange != null)
				{
					DeckChange();
				}
			});
		}
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	private void OnClick_Ok()
	{
	}

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Guards closing the same way, so a back press can't close the dialog while another action
		// is under way, and can't close it twice.
		if (!m_isInput)
		{
			m_isInput = true;
			EnableBtnCollider(false);
			base.OnClick_BackButton();
		}
	}
}
