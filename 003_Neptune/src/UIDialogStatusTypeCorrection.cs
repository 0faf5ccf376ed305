/*
 * Shows how the equipped avatar's type boosts cards in the selected attack or defense deck of one
 * job. Init waits until a caller sets JobId, resolves the job and avatar (falling back to the
 * job's default avatar) and fills the labels. It then runs DeckInit to rebuild fifteen card icons,
 * and DeckRefresh to fill them and total the bonuses. Deck category, kind and selected deck
 * numbers live in the shared masterDataManager.statusWork.deckEditData, so these properties read
 * and write that state. Tab buttons change DeckNum and DeckKind, and co_ChangeTab fades canvas3
 * out, rebuilds and refreshes the deck, then fades it back in.
 */
using System.Collections;
using System.Collections.Generic;
using UI;

using UnityEngine;

/// <summary>
/// ステータス画面からのタイプ補正画面
/// </summary>
public class UIDialogStatusTypeCorrection : UIDialog
{
	/// <summary>
	/// デッキ情報のタブ
	/// </summary>
	public enum DECK_DETAIL_TYPE
	{
		/// <summary>
		/// Init writes this value's int to toggleTypeTab.indexValue, so TYPE_BONUS selects index 0
		/// and SKILL_INFO selects index 1.
		/// </summary>
		TYPE_BONUS = 0,
		SKILL_INFO,
	}

	[SerializeField]
	private UICanvasWidgetBase canvas = null;

	[SerializeField]
	private UICanvasWidgetBase canvas2 = null;

	[SerializeField]
	private UICanvasWidgetBase canvas3 = null;

	[SerializeField]
	private UIViewDeckSummary m_ViewDeckSummary = null;

	[SerializeField]
	private UIViewMyJobSummary m_ViewMyJobSummary = null;

	[SerializeField]
	private UICompositeToggle toggleTypeTab = null;

	[SerializeField]
	private UIGrid gridDeck = null;

	[SerializeField]
	private UIPageTrigger trigger = null;

	[SerializeField]
	private UILabel labelHaveAvatarNum = null;

	[SerializeField]
	private UILabel labelTypeBonusText = null;

	[SerializeField]
	private UILabel labelPhisicalBonusTitle = null;

	[SerializeField]
	private UILabel labelMagicalBonusTitle = null;

	[SerializeField]
	private UILabel labelPhisicalBonusNum = null;

	[SerializeField]
	private UILabel labelMagicalBonusNum = null;

	// デッキ番号
	public uUserCardDeckSet.DECK_NUM DeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
	// デッキ種類
	public DECK_DETAIL_TYPE DeckDetailType = DECK_DETAIL_TYPE.TYPE_BONUS;

	// 編成中カード一覧アイコンリスト
	public List<UIPartsCardIcon> cardIconList = new List<UIPartsCardIcon>();

	// 非表示オブジェクトのList
	private List<UIWidget> m_targetList = new List<UIWidget>();

	/// <summary>
	/// Reset to 15 in each DeckRefresh and lowered by one for each empty slot hidden for lying
	/// beyond the player's equip count.
	/// </summary>
	private int lastCardIndex;

	/// <summary>
	/// Cleared at the start of Init and set at the end of DeckRefresh; Init waits on it before
	/// bringing canvas2 in.
	/// </summary>
	private bool m_isInitialized = false;

	private bool m_isTabChange;

	// ジョブの情報
	private JobData m_JobData;
	/// <summary>
	/// -1 means not yet set; Init polls until a caller assigns a real id through this property, and
	/// each set writes a log line.
	/// </summary>
	private int m_JobId = -1;  public int JobId  { get { return m_JobId;  } set { m_JobId = value;        LogHelper.Log("dev_log @@@@@ UIDialogStatusTypeCorrection - m_JobId : " + m_JobId);       } }
	/// <summary>
	/// -1 means no avatar chosen; Init then falls back to the job's default avatar and stores its
	/// id through this setter.
	/// </summary>
	private int m_JobAvatarId = -1;  public int JobAvatarId { get { return m_JobAvatarId; } set { m_JobAvatarId = value;  LogHelper.Log("dev_log @@@@@ UIDialogStatusTypeCorrection - m_JobAvatarId : " + m_JobAvatarId);} }

	// 武具データ
	private JobAvatarData m_AvatarData;

	/// <summary>
	/// デッキカテゴリ
	/// </summary>
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckCategory; }
		set
		{
			// Setting the category also copies the player's current attack and defense deck
			// numbers for that category into the shared edit data; any other category leaves the
			// previous numbers in place.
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
	/// デッキ種類
	/// </summary>
	public uUserCardDeck.DECK_KIND DeckKind
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckKind; }
		// Because this is shared edit data, a kind chosen elsewhere carries over here, and
		// DeckRefresh casts it to CardData.eCardKind.
		set { masterDataManager.statusWork.deckEditData.SelectingDeckKind = value; }
	}

	/// <summary>
	/// ダイアログ開始処理
	/// </summary>
	protected override IEnumerator Init()
	{
		m_isInitialized = false;

		canvas.CanvasIn();

		// 何故かJobIdがはいらないときがあるので待つ　Jboid=-1
		while(m_JobId == -1)
		{
			// Nothing in this class assigns JobId, so Init stays in this loop until the caller
			// sets it.
			yield return null;
		}

		// ジョブ情報と、武具IDからアバターの情報を取得
		m_JobData = masterDataManager.Instance.GetJobData(m_JobId);

		// With no avatar id given, the job's default avatar data is used and its id is stored, so
		// later lookups by m_JobAvatarId find it.
		if (m_JobAvatarId == -1)
		{
			// 初期武具取得
			m_AvatarData = masterDataManager.Instance.GetJobAvatarDefaultData(m_JobId);
			if(m_AvatarData != null)
			{
				this.JobAvatarId = m_AvatarData.JobAvatarId;
			}

		}else
		{
			// 装備曲の取得
			m_AvatarData = masterDataManager.Instance.GetJobAvatarData(m_JobAvatarId);
		}

		if (m_ViewMyJobSummary != null)
		{
			// Receives m_JobAvatarId after the fallback above, so the view gets the default
			// avatar's id when none was given.
			m_ViewMyJobSummary.SetJobAndAvatarId(m_JobId, m_JobAvatarId);
		}


		// DeckNum follows the selected deck for the current kind; any other kind keeps the field's
		// current value, REGULAR_1 unless changed.
		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
		{
			DeckNum = masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum;
		}
		else if (DeckKind == uUserCardDeck.DECK_KIND.DEFENSE)
		{
			DeckNum = masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
		}

		if (toggleTypeTab != null) toggleTypeTab.indexValue = (int)DeckDetailType;

		// Attack decks get the attack titles and every other kind gets the defense titles, the
		// same rule the tab handlers apply.
		if (labelPhisicalBonusTitle != null) labelPhisicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防";
		if (labelMagicalBonusTitle != null) labelMagicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防";

		// 装備している武具の種類タイプ補正文言を取得
		uJobAvatarListData avatar_list = masterDataManager.Instance.GetUserJobAvatarListData(m_JobId);
		// A missing avatar list counts as zero owned avatars.
		int my_avatar_count = avatar_list != null ? avatar_list.jobAvatarIdList.Count : 0;
		if (labelHaveAvatarNum != null) labelHaveAvatarNum.text = my_avatar_count.ToString();


		string _typeName = string.Empty;
		string _kindName = string.Empty;
		// Without avatar data the type part stays empty and only the kind text is shown.
		if (m_AvatarData != null) _typeName = "装備中の" + ((CardData.eCardType)m_AvatarData.JobAvatarType).GetAlias() + "タイプ";
		_kindName = "武具のステータスがアップ";
		if (labelTypeBonusText != null) labelTypeBonusText.text =  _typeName + _kindName;


		// タイプ補正に必要な情報を取得
		yield return RsUtil.StartCoroutineSafe(this, DeckInit());
		// DeckRefresh sets m_isInitialized at its end, so the wait below normally passes at once
		// and only keeps canvas2 hidden until the deck is filled.
		DeckRefresh();

		// カード情報ダイアログの初期化が終わるまで待つ
		while(m_isInitialized == false)
		{
			yield return null;
		}

		m_isTabChange = false;

		// The icon widgets collected by DeckInit are registered with canvas2 before it comes in.
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();

		yield break;
	}

	/// <summary>
	/// コールバック：ダイアログ開始後
	/// </summary>
	protected override void OnShown()
	{
		// The fade runs as its own coroutine, so OnShown returns at once; the connecting indicator
		// is hidden right after it starts.
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());

		// 通信インジケータの非表示
		APIAgent.Instance.HideConnectingIndicator();
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		// canvas2 starts fading only after canvas has finished, and its own fade is not awaited.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
	}

	//// タイプ補正タブアイテム

	/// <summary>
	/// タブ切り替え呼び出し
	/// </summary>
	private void OnChangeTab()
	{
		RsUtil.StartCoroutineSafe(this, co_ChangeTab());
	}

	private IEnumerator co_ChangeTab()
	{
		// The deck area fades out fully, and one more frame passes, before the icons are destroyed
		// and rebuilt.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas3.FadeOut());
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, DeckInit());
		DeckRefresh();

		canvas3.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, this.canvas3.FadeIn());
	}

	/// <summary>
	/// デッキ部分の初期化
	/// </summary>
	/// <returns></returns>
	private IEnumerator DeckInit()
	{
		// 編成中カードリストのクリーニング
		foreach (Transform child in gridDeck.GetChildList())
		{
			Destroy(child.gameObject);
		}

		// Destroy takes effect at the end of the frame, so one frame is yielded before the lists
		// are cleared and the new icons are built.
		yield return null;

		cardIconList.Clear();
		m_targetList.Clear();

		// 編成中カードリストの生成
		for (var i = 0; i < 15; i++)
		{
			// There are always fifteen slots, matching the fixed 15 in DeckRefresh; each icon
			// keeps its slot index and hides its label.
			UIPartsCardIcon icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", gridDeck.gameObject);
			icon.Index = i;
			icon.IsLabel = false;

			cardIconList.Add(icon);

			m_targetList.Add(icon.GetComponent<UIWidget>());

			if (trigger) foreach (EventDelegate ev in trigger.onIconLongPress)
			{
				// Each long-press handler configured on trigger is copied onto this icon with the
				// icon itself as the argument, so the handler receives the pressed icon.
				EventDelegate.Add(icon.Button.CallbackOnLongPress, new EventDelegate(ev.target, ev.methodName, icon));
			}
		}

		gridDeck.Reposition();

		yield break;
	}

	/// <summary>
	/// デッキ更新
	/// </summary>
	private void DeckRefresh()
	{
		// With no avatar, cardType falls back to the enum default, but the bonus branch below also
		// requires m_AvatarData, so no card gets a bonus then.
		CardData.eCardType cardType	   = (m_AvatarData != null) ? (CardData.eCardType)m_AvatarData.JobAvatarType : default(CardData.eCardType);	// 装備中の武具のタイプ
		// The deck kind is cast directly to a card kind, so the two enums must share values for
		// the kind match below to work.
		CardData.eCardKind cardKind	   = (CardData.eCardKind)DeckKind;

		LogHelper.Log("dev_log @@@@@ DeckNum : " + DeckNum);
		uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(DeckNum, DeckKind);

		// デッキの情報をセットする

		m_ViewDeckSummary.SetDeckData(userCardDeck);


		lastCardIndex = 15;

		// デッキ中のカードリスト
		{
			for (int j = 0; j < userCardDeck.cards.Count; j++)
			{
				if (userCardDeck.cards[j] == null)
				{
					// Each null entry found is removed and a null is appended, which keeps the
					// count while pushing empty slots toward the end.
					userCardDeck.cards.Remove(userCardDeck.cards[j]);
					userCardDeck.cards.Add(null);
				}

			}
		}

		//----------------------------------------------------------------------
		// キラキラさせるカードの条件を取得
		//----------------------------------------------------------------------
		// タイプとカード種別
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData(m_JobId);
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(m_JobAvatarId);
		List<JobAvatarData> userAvatarList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(m_JobId);
		int jobAvatarIns_Num = 0;
		if (userAvatarList != null && userAvatarList.Count > 0)
		{
			foreach (JobAvatarData jobAvatar in userAvatarList)
			{
				// Counts this job's owned avatars whose CharaAvatarFlg is false; for example,
				// three owned avatars with one flagged give 2.
				if (jobAvatar.CharaAvatarFlg == false) jobAvatarIns_Num++;
			}
		}

		// キラキラさせる個数を取得
		int FreeJobNum = 0;
		if (userJobData == null)
		{
			// When the user has no record for this job, the job's avatars marked InitialFlg are
			// counted instead.
			List<JobAvatarData> mylist = masterDataManager.Instance.GetJobAvatarListData(m_JobId);
			for (int i = 0; i < mylist.Count; i++)
			{
				if (mylist[i].InitialFlg == true) FreeJobNum++;
			}
		}
		// This total is the avatar-count argument passed to every BonusValue call below.
		jobAvatarIns_Num = jobAvatarIns_Num + FreeJobNum;

		//----------------------------------------------------------------------
		// 夜人から貰った同じ武具は数に入れない
		//----------------------------------------------------------------------

		int typeBonus_All = 0;
		int typeBonus_Phisical = 0;
		int typeBonus_Magical = 0;

		for (int i = 0; i < 15; i++)
		{

			UIPartsCardIcon icon = cardIconList[i];

			// Slots past the end of the deck list are only reset.
			if (userCardDeck != null && i < userCardDeck.cards.Count)
			{
				// デッキ中のカードリスト
				if (userCardDeck.cards[i] != null)
				{
					int cardId = userCardDeck.cards[i].userCardId;
					icon.UserCardId = cardId;

					bool isLeader = false;
					uUserCard userCard_ = masterDataManager.Instance.GetUserCard(icon.UserCardId);
					if (userCard_ != null)
					{
						isLeader = userCard_.IsLeader;
					}
					// The icon's main-icon flag follows the user card's leader flag, and is false
					// when the card is not found.
					icon.IsMainIcon = isLeader;

					// バトルパラメータにセットする
					// 武具のカードのマスターデータ
					CardData cardData = masterDataManager.Instance.GetCardData(userCardDeck.cards[i].cardId);

					// 武具データ
					if (m_AvatarData != null && cardData.CardTypeId == cardType && cardData.CardKindId == cardKind)
					{
						// Only cards whose type matches the equipped avatar's type, and whose kind
						// matches the deck kind, reach this point; both their physical and magic
						// values go through the avatar's BonusValue.
						uUserCard userCard = masterDataManager.Instance.GetUserCard(cardId);
						//クラスタイプ補正値(表示用)
						int bonusValue_tmp = 0;
						int bonusValue_All = 0;
						int bonusValue_Phisical = 0;
						int bonusValue_Magical = 0;

						if (userJobData != null)
						{
							bonusValue_Phisical += jobAvatarData.BonusValue(userCard.physicalValue, userJobData.level, cardType, cardKind, jobAvatarIns_Num);
							bonusValue_Magical += jobAvatarData.BonusValue(userCard.magicValue, userJobData.level, cardType, cardKind, jobAvatarIns_Num);
						}else
						{
							// ジョブを解放していなくても、ステータスアップをプラスする
							bonusValue_Phisical += jobAvatarData.BonusValue(userCard.physicalValue, 1, cardType, cardKind, jobAvatarIns_Num);
							// Without a user job record, level 1 is used, so a bonus still shows
							// for a job that has not been unlocked.
							bonusValue_Magical += jobAvatarData.BonusValue(userCard.magicValue, 1, cardType, cardKind, jobAvatarIns_Num);
						}

						// 表示用に物理力と魔力をすべてプラスする
						bonusValue_tmp += bonusValue_Phisical + bonusValue_Magical;

						// The icon shows the sum of both bonuses; for example, 30 physical plus 20
						// magic is passed to GetSign as 50.
						icon.SetSelectedSp(true, GetSign(bonusValue_tmp));

						typeBonus_All += bonusValue_tmp;
						typeBonus_Phisical += bonusValue_Phisical;
						typeBonus_Magical += bonusValue_Magical;
					}else
					{
						// Cards that do not match the type or kind are shown without a bonus.
						icon.SetSelectedSp(false, string.Empty);
					}
				}
				else
				{
					icon.UserCardId = 0;
					// Empty slots get UserCardId 0, which OnLongPress_Icon treats as nothing to
					// open.
					icon.ResetParamSmall();

					// 武具表示数で非表示処理
					int cardDispNum = 0;
					if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
					{
						cardDispNum = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
					}
					else
					{
						cardDispNum = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
					}
					// Empty slots at or beyond the weapon (attack) or armor (other kinds) equip
					// count are hidden; with weaponEquipNum 10 and slots 10 to 14 empty, five
					// icons hide and lastCardIndex ends at 10.
					if (i >= cardDispNum)
					{
						cardIconList[i].gameObject.SetActive(false);
						lastCardIndex -= 1;
					}
				}
			}else
			{
				icon.ResetParamSmall();
			}
		}

		// For example, 12345 is shown as "+12,345" with a comma group separator.
		if (labelPhisicalBonusNum != null) labelPhisicalBonusNum.text = string.Format("+{0:#,0}", typeBonus_Phisical);
		if (labelMagicalBonusNum != null) labelMagicalBonusNum.text = string.Format("+{0:#,0}", typeBonus_Magical);

		gridDeck.Reposition();

		// Setting this releases Init's wait loop.
		m_isInitialized = true;
	}


	/// <summary>
	/// 符号取得
	/// </summary>
	/// <returns>プラスかマイナス記号 or 「±」</returns>
	private string GetSign(int Num)
	{
		// Each result starts with an NGUI color tag: 12 gives "[00ffff]+12", -7 gives
		// "[ff0000]-7", and 0 gives "[d2d2d2]±0".
		if (Num > 0)
		{
			return "[00ffff]+" + Num.ToString();
		}
		else if (Num < 0)
		{
			// Negating in long keeps int.MinValue from overflowing.
			return "[ff0000]-" + (-(long)Num).ToString();
		}

		return "[d2d2d2]±" + Num.ToString();
	}

	//// タイプ補正タブアイテム

	/// <summary>
	/// 長押し処理
	/// </summary>
	/// <param name="icon">Icon.</param>
	private void OnLongPress_Icon(UIPartsCardIcon icon)
	{
		if (icon == null) return;
		// Empty slots are ignored because DeckRefresh gives them UserCardId 0.
		if (icon.UserCardId == 0) return;

		LogHelper.Log("OnLongPress_Icon userCardId=" + icon.UserCardId);
		// The card id goes into shared smithWork state before the detail dialog opens.
		masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;

		UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true,
			(int x) => {
				// The deck is refreshed when the detail dialog reports back, so the icons and
				// totals reflect any change to the card.
				DeckRefresh();
			});
	}

	//// ボタン処理共通

	// ダイアログを閉じる
	/// <summary>
	/// 戻るボタンが押された時の処理を記述する
	/// </summary>
	/// <param name="button">Button.</param>
	public override void OnClick_BackButton()
	{
		// 一つ戻る
		base.OnClick_BackButton();
	}

	//// ボタン処理共通

	//// ヘルプボタン押した時

	/// <summary>
	/// ダイアログのタイプ補正説明
	/// </summary>
	private void OnClick_TypeBonusHelp()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
		List<string> texture_Paths = new List<string>()
			{
				"Images/Help/ST_Status_22",
			};
		bool isFinish = false;
		// Shows a single help image that closes on a circle touch.
		dialog.Boot(()=>isFinish = true, texture_Paths, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
	}

	/// <summary>
	/// 攻撃デッキボタンを押した時の処理
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClick_ChangeTabAtk()
	{
		// The attack tab takes the selected attack deck number, switches the shared deck kind,
		// updates the tab index and labels, and rebuilds the deck.
		DeckNum = masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum;
		DeckKind = uUserCardDeck.DECK_KIND.ATTACK;

		// The tab index here is the deck kind's value minus one.
		if (toggleTypeTab != null) toggleTypeTab.indexValue = (int)DeckKind - 1;

		if (labelPhisicalBonusTitle != null) labelPhisicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防";
		if (labelMagicalBonusTitle != null) labelMagicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防";

		OnChangeTab();
	}

	/// <summary>
	/// 守備デッキボタンを押した時の処理
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClick_ChangeTabDef()
	{
		// The defense tab mirrors the attack handler, using the selected defense deck number.
		DeckNum = masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
		DeckKind = uUserCardDeck.DECK_KIND.DEFENSE;

		if (toggleTypeTab != null) toggleTypeTab.indexValue = (int)DeckKind - 1;

		if (labelPhisicalBonusTitle != null) labelPhisicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防";
		if (labelMagicalBonusTitle != null) labelMagicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防";

		OnChangeTab();
	}
}
