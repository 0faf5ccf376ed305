/*
 * Shows how many master-list cards and how many of the player's cards fall into each rarity,
 * attribute and type, writing plain counts and "owned/total" ratios into optional UILabel fields.
 * Both lists come from masterDataManager.Instance on every read, and each player card is
 * classified through its master CardData, looked up with GetCardData(cardId). The recount is lazy:
 * Start and the ViewCardKind setter raise a dirty flag, Update calls ApplyParam only while the
 * flag is set, and ApplyParam clears it after writing the labels. ViewCardKind 1 or 2 narrows
 * every category to ATTACK or DEFENSE cards before counting, while the three overall labels always
 * use the full lists.
 */
using UnityEngine;
using System.Collections.Generic;

// 集計カード表示UIスクリプト
public class UIViewTotalCardSummary : MonoBehaviour {
	#region member

	// ラベル
	[SerializeField] protected UILabel	labelTotalCardNum;					// 総所持カード数
	/// <summary>
	/// Together with the label above, this sets the pattern every group below follows in
	/// ApplyParam: the Total label gets the master count, the Has label gets the player's count,
	/// and the All label gets "player/master", with any label left unassigned skipped.
	/// </summary>
	[SerializeField] protected UILabel	labelHasCardNum;					// 総持ってるカード数
	/// <summary>
	/// Shows the player count over the master count for the whole collection, e.g. 35 player
	/// entries and 120 master cards give "35/120"; unlike the category labels, it ignores
	/// ViewCardKind.
	/// </summary>
	[SerializeField] protected UILabel	labelAllCardNum;					// 総カード取得数

	/// <summary>
	/// Rarity labels match CardData.eCardRare.STAR1 through STAR5 in ApplyParam; a card whose Rare
	/// is none of these still counts toward the overall totals but appears in no rarity label.
	/// </summary>
	[SerializeField] protected UILabel	labelTotalRare1CardNum;				//レアリティ1カードの所持数
	[SerializeField] protected UILabel	labelHasRare1CardNum;				//レアリティ1カードの持ってる数
	[SerializeField] protected UILabel	labelAllRare1CardNum;				//レアリティ1カードの取得数
	[SerializeField] protected UILabel	labelTotalRare2CardNum;				//レアリティ2カードの所持数
	[SerializeField] protected UILabel	labelHasRare2CardNum;				//レアリティ2カードの持ってる数
	[SerializeField] protected UILabel	labelAllRare2CardNum;				//レアリティ2カードの取得数
	[SerializeField] protected UILabel	labelTotalRare3CardNum;				//レアリティ3カードの所持数
	[SerializeField] protected UILabel	labelHasRare3CardNum;				//レアリティ3カードの持ってる数
	[SerializeField] protected UILabel	labelAllRare3CardNum;				//レアリティ3カードの取得数
	[SerializeField] protected UILabel	labelTotalRare4CardNum;				//レアリティ4カードの所持数
	[SerializeField] protected UILabel	labelHasRare4CardNum;				//レアリティ4カードの持ってる数
	[SerializeField] protected UILabel	labelAllRare4CardNum;				//レアリティ4カードの取得数
	[SerializeField] protected UILabel	labelTotalRare5CardNum;				//レアリティ5カードの所持数
	[SerializeField] protected UILabel	labelHasRare5CardNum;				//レアリティ5カードの持ってる数
	[SerializeField] protected UILabel	labelAllRare5CardNum;				//レアリティ5カードの取得数
	[SerializeField] protected UILabel	labelTotalRare6CardNum;				//レアリティ6カードの取得数
	[SerializeField] protected UILabel	labelHasRare6CardNum;				//レアリティ6カードの持ってる数

	/// <summary>
	/// Attribute labels match on CardData.Attribute (FIRE, ICE, LIGHT, DARK, THUNDER), so with
	/// ViewCardKind 1 or 2 they show only that kind's share of each attribute.
	/// </summary>
	[SerializeField] protected UILabel	labelTotalAttrFireCardNum;			//火カードの所持数
	[SerializeField] protected UILabel	labelHasAttrFireCardNum;			//火カードの持ってる数
	[SerializeField] protected UILabel	labelAllAttrFireCardNum;			//火カードの取得数
	[SerializeField] protected UILabel	labelTotalAttrIceCardNum;			//氷カードの所持数
	[SerializeField] protected UILabel	labelHasAttrIceCardNum;				//氷カードの持ってる数
	[SerializeField] protected UILabel	labelAllAttrIceCardNum;				//氷カードの取得数
	[SerializeField] protected UILabel	labelTotalAttrLightCardNum;			//光カードの所持数
	[SerializeField] protected UILabel	labelHasAttrLightCardNum;			//光カードの持ってる数
	[SerializeField] protected UILabel	labelAllAttrLightCardNum;			//光カードの取得数
	[SerializeField] protected UILabel	labelTotalAttrDarkCardNum;			//闇カードの所持数
	[SerializeField] protected UILabel	labelHasAttrDarkCardNum;			//闇カードの持ってる数
	[SerializeField] protected UILabel	labelAllAttrDarkCardNum;			//闇カードの取得数
	[SerializeField] protected UILabel	labelTotalAttrThunderCardNum;		//雷カードの所持数
	[SerializeField] protected UILabel	labelHasAttrThunderCardNum;			//雷カードの持ってる数
	[SerializeField] protected UILabel	labelAllAttrThunderCardNum;			//雷カードの取得数

	/// <summary>
	/// Type labels match on CardData.CardTypeId; each of the four types is counted on its own, so
	/// their sum need not equal the overall total.
	/// </summary>
	[SerializeField] protected UILabel	labelTotalTypeFighterCardNum;		//ファイタータイプカードの所持数
	[SerializeField] protected UILabel	labelHasTypeFighterCardNum;			//ファイタータイプカードの持ってる数
	[SerializeField] protected UILabel	labelAllTypeFighterCardNum;			//ファイタータイプカードの取得数
	[SerializeField] protected UILabel	labelTotalTypeMachineCardNum;		//マシンタイプカードの所持数
	[SerializeField] protected UILabel	labelHasTypeMachineCardNum;			//マシンタイプカードの持ってる数
	[SerializeField] protected UILabel	labelAllTypeMachineCardNum;			//マシンタイプカードの取得数
	[SerializeField] protected UILabel	labelTotalTypeMagicCardNum;			//マジックタイプカードの所持数
	[SerializeField] protected UILabel	labelHasTypeMagicCardNum;			//マジックタイプカードの持ってる数
	[SerializeField] protected UILabel	labelAllTypeMagicCardNum;			//マジックタイプカードの取得数
	[SerializeField] protected UILabel	labelTotalTypeSpeedCardNum;			//スピードタイプカードの所持数
	[SerializeField] protected UILabel	labelHasTypeSpeedCardNum;			//スピードタイプカードの持ってる数
	[SerializeField] protected UILabel	labelAllTypeSpeedCardNum;			//スピードタイプカードの取得数
	#endregion

	#region variable
	/// <summary>
	/// Dirty flag: while it is true, Update runs ApplyParam on the next frame; only Start and the
	/// ViewCardKind setter set it, so changing the card lists alone does not refresh the labels.
	/// </summary>
	private bool				changed;
	/// <summary>
	/// Backing value for ViewCardKind; 0 and any value other than 1 or 2 mean no kind filter.
	/// </summary>
	private int					_viewCardKind = 0;	
	#endregion

	/// <summary>
	/// Read through on every access, so each FindAll in ApplyParam works on whatever list
	/// masterDataManager holds at that moment; nothing is cached here.
	/// </summary>
	public List<CardData>  MasterCardList
	{
		get { return masterDataManager.Instance.MasterCardList; }
	}
	
	/// <summary>
	/// The player's cards as uUserCard entries; every count is taken over entries, so several
	/// entries with the same cardId raise the owned counts several times.
	/// </summary>
	public List<uUserCard>  UserCardList
	{
		get { return masterDataManager.Instance.UserCardList.userCardList; }
	}

	/// <summary>
	/// Marks the summary dirty, so the first Update after start fills every assigned label.
	/// </summary>
	void Start () {
		changed = true;
	}

	/// <summary>
	/// Polls the dirty flag each frame; because ApplyParam clears it at its end, the full recount
	/// runs once per change rather than every frame.
	/// </summary>
	void Update () {
		if( changed ) {
			ApplyParam();
		}
	}

	/// <summary>
	/// The setter marks the summary dirty even when the value is unchanged, so assigning the same
	/// kind again still forces a recount on the next Update.
	/// </summary>
	public int ViewCardKind { 
		set  
		{
			_viewCardKind = value;
			changed		 = true;
		}
		get
		{
			return _viewCardKind;
		}
	}	
	
	/// <summary>
	/// Builds a list per category, narrows each by card kind when asked, counts them and writes the
	/// counts to the labels, then clears the dirty flag. Master cards are tested on their own
	/// fields, while each player card is tested through GetCardData(cardId), so every player-side
	/// filter does one lookup per entry: 14 category filters, plus 14 more when a kind filter
	/// applies.
	/// </summary>
	void ApplyParam()
	{
		//レアリティ別カード取得
		List<CardData> masterStar1 =  MasterCardList.FindAll(x => (x.Rare == CardData.eCardRare.STAR1));
		// The player side classifies by the master record, so a player entry falls under the same
		// rarity, attribute or type as its master card.
		List<uUserCard> userStar1 =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Rare == CardData.eCardRare.STAR1));
		List<CardData> masterStar2 =  MasterCardList.FindAll(x => (x.Rare == CardData.eCardRare.STAR2));
		List<uUserCard> userStar2 =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Rare == CardData.eCardRare.STAR2));
		List<CardData> masterStar3 =  MasterCardList.FindAll(x => (x.Rare == CardData.eCardRare.STAR3));
		List<uUserCard> userStar3 =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Rare == CardData.eCardRare.STAR3));
		List<CardData> masterStar4 =  MasterCardList.FindAll(x => (x.Rare == CardData.eCardRare.STAR4));
		List<uUserCard> userStar4 =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Rare == CardData.eCardRare.STAR4));
		List<CardData> masterStar5 =  MasterCardList.FindAll(x => (x.Rare == CardData.eCardRare.STAR5));
		List<uUserCard> userStar5 =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Rare == CardData.eCardRare.STAR5));
		
		//属性別カード取得
		List<CardData> masterAttrFire =  MasterCardList.FindAll(x => (x.Attribute == CardData.eCardAttribute.FIRE));
		// The attribute lists are built in the same paired way, one master list and one player
		// list per attribute, so each ratio later compares like with like.
		List<uUserCard> userAttrFire =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Attribute == CardData.eCardAttribute.FIRE));
		List<CardData> masterAttrIce =  MasterCardList.FindAll(x => (x.Attribute == CardData.eCardAttribute.ICE));
		List<uUserCard> userAttrIce =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Attribute == CardData.eCardAttribute.ICE));
		List<CardData> masterAttrThunder =  MasterCardList.FindAll(x => (x.Attribute == CardData.eCardAttribute.THUNDER));
		List<uUserCard> userAttrThunder =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Attribute == CardData.eCardAttribute.THUNDER));
		List<CardData> masterAttrLight =  MasterCardList.FindAll(x => (x.Attribute == CardData.eCardAttribute.LIGHT));
		List<uUserCard> userAttrLight =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Attribute == CardData.eCardAttribute.LIGHT));
		List<CardData> masterAttrDark =  MasterCardList.FindAll(x => (x.Attribute == CardData.eCardAttribute.DARK));
		List<uUserCard> userAttrDark =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).Attribute == CardData.eCardAttribute.DARK));

		//タイプ別カード取得
		List<CardData> masterTypeFighter =  MasterCardList.FindAll(x => (x.CardTypeId == CardData.eCardType.FIGHTER));
		// Type lists repeat the pattern on CardTypeId for FIGHTER, MAGIC, SPEED and MACHINE.
		List<uUserCard> userTypeFighter =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardTypeId == CardData.eCardType.FIGHTER));
		List<CardData> masterTypeMagic =  MasterCardList.FindAll(x => (x.CardTypeId == CardData.eCardType.MAGIC));
		List<uUserCard> userTypeMagic =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardTypeId == CardData.eCardType.MAGIC));
		List<CardData> masterTypeSpeed =  MasterCardList.FindAll(x => (x.CardTypeId == CardData.eCardType.SPEED));
		List<uUserCard> userTypeSpeed =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardTypeId == CardData.eCardType.SPEED));
		List<CardData> masterTypeMachine =  MasterCardList.FindAll(x => (x.CardTypeId == CardData.eCardType.MACHINE));
		List<uUserCard> userTypeMachine =  UserCardList.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardTypeId == CardData.eCardType.MACHINE));

		//タイプ別のページングに対応
		switch( ViewCardKind ) {
		// Kind 1 narrows every category list, master and player alike, to ATTACK cards. Filtering
		// the already-split lists keeps both conditions: 10 STAR1 master cards of which 4 are
		// ATTACK leave masterStar1 with 4. FindAll returns a new list, so the lists behind
		// MasterCardList and UserCardList are left as they were.
		case 1://攻撃
			//レアリティ別のカードを更新
			userStar1 = userStar1.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userStar2 = userStar2.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userStar3 = userStar3.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userStar4 = userStar4.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userStar5 = userStar5.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			masterStar1 = masterStar1.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterStar2 = masterStar2.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterStar3 = masterStar3.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterStar4 = masterStar4.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterStar5 = masterStar5.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));

			//属性別のカードを更新
			userAttrFire = userAttrFire.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userAttrIce = userAttrIce.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userAttrThunder = userAttrThunder.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userAttrLight = userAttrLight.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userAttrDark= userAttrDark.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			masterAttrFire = masterAttrFire.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterAttrIce = masterAttrIce.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterAttrThunder = masterAttrThunder.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterAttrLight = masterAttrLight.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterAttrDark = masterAttrDark.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));

			//タイプ別のカードを更新
			userTypeMagic = userTypeMagic.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userTypeFighter = userTypeFighter.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userTypeSpeed = userTypeSpeed.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			userTypeMachine = userTypeMachine.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.ATTACK));
			masterTypeFighter = masterTypeFighter.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterTypeMagic = masterTypeMagic.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterTypeSpeed = masterTypeSpeed.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			masterTypeMachine = masterTypeMachine.FindAll(x => (x.CardKindId == CardData.eCardKind.ATTACK));
			break;
		// Kind 2 does the same narrowing with DEFENSE; master and player lists are filtered alike,
		// so each "owned/total" ratio compares cards of the same kind.
		case 2://守備
			//レアリティ別のカードを更新
			userStar1 = userStar1.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userStar2 = userStar2.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userStar3 = userStar3.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userStar4 = userStar4.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userStar5 = userStar5.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			masterStar1 = masterStar1.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterStar2 = masterStar2.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterStar3 = masterStar3.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterStar4 = masterStar4.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterStar5 = masterStar5.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));

			//属性別のカードを更新
			userAttrFire = userAttrFire.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userAttrIce = userAttrIce.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userAttrThunder = userAttrThunder.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userAttrLight = userAttrLight.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userAttrDark = userAttrDark.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			masterAttrFire = masterAttrFire.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterAttrIce = masterAttrIce.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterAttrThunder = masterAttrThunder.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterAttrLight = masterAttrLight.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterAttrDark = masterAttrDark.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));

			//タイプ別のカードを更新
			userTypeMagic = userTypeMagic.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userTypeFighter = userTypeFighter.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userTypeSpeed = userTypeSpeed.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			userTypeMachine = userTypeMachine.FindAll(x => (masterDataManager.Instance.GetCardData(x.cardId).CardKindId == CardData.eCardKind.DEFENSE));
			masterTypeFighter = masterTypeFighter.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterTypeMagic = masterTypeMagic.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterTypeSpeed = masterTypeSpeed.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			masterTypeMachine = masterTypeMachine.FindAll(x => (x.CardKindId == CardData.eCardKind.DEFENSE));
			break;
		// Any other value, including the default 0, keeps the unfiltered category lists.
		default:
			break;
		}
		
		// These two overall counts come from the full lists, not the filtered ones, so the overall
		// labels show the same numbers whatever ViewCardKind is.
		int totalMasterCardNum = MasterCardList.Count;
		int totalUserCardNum = UserCardList.Count;

		// The category counts are read after the switch, so they reflect the kind filter whenever
		// one applied.
		int totalMasterStar1CardNum = masterStar1.Count;
		int totalUserStar1CardNum = userStar1.Count;
		int totalMasterStar2CardNum = masterStar2.Count;
		int totalUserStar2CardNum = userStar2.Count;
		int totalMasterStar3CardNum = masterStar3.Count;
		int totalUserStar3CardNum = userStar3.Count;
		int totalMasterStar4CardNum = masterStar4.Count;
		int totalUserStar4CardNum = userStar4.Count;
		int totalMasterStar5CardNum = masterStar5.Count;
		int totalUserStar5CardNum = userStar5.Count;

		int totalMasterAttrFireCardNum = masterAttrFire.Count;
		int totalUserAttrFireCardNum = userAttrFire.Count;
		int totalMasterAttrIceCardNum = masterAttrIce.Count;
		int totalUserAttrIceCardNum = userAttrIce.Count;
		int totalMasterAttrLightCardNum = masterAttrLight.Count;
		int totalUserAttrLightCardNum = userAttrLight.Count;
		int totalMasterAttrDarkCardNum = masterAttrDark.Count;
		int totalUserAttrDarkCardNum = userAttrDark.Count;
		int totalMasterAttrThunderCardNum = masterAttrThunder.Count;
		int totalUserAttrThunderCardNum = userAttrThunder.Count;

		int totalMasterTypeFighterCardNum = masterTypeFighter.Count;
		int totalUserTypeFighterCardNum = userTypeFighter.Count;
		int totalMasterTypeMachineCardNum = masterTypeMachine.Count;
		int totalUserTypeMachineCardNum = userTypeMachine.Count;
		int totalMasterTypeMagicCardNum = masterTypeMagic.Count;
		int totalUserTypeMagicCardNum = userTypeMagic.Count;
		int totalMasterTypeSpeedCardNum = masterTypeSpeed.Count;
		int totalUserTypeSpeedCardNum = userTypeSpeed.Count;

		//カード所持総数更新
		if( labelTotalCardNum ) {	
			// Each write is guarded by the label's bool test, so a label left unassigned is
			// skipped and the rest are still written.
			labelTotalCardNum.text		= string.Format( "{0}", totalMasterCardNum);
		}
		if( labelHasCardNum ) {	
			labelHasCardNum.text		= string.Format( "{0}", totalUserCardNum);
		}
		if( labelAllCardNum ) {
			// The format puts the player count first: 35 owned entries against 120 master cards
			// read "35/120".
			labelAllCardNum.text		= string.Format( "{0}/{1}", totalUserCardNum, totalMasterCardNum);
		}

		//カードレアリティ別更新
		if( labelTotalRare1CardNum ) {	
			// A rarity's Total label shows the master count for that rarity, after any kind
			// filter.
			labelTotalRare1CardNum.text		= string.Format( "{0}", totalMasterStar1CardNum);
		}
		if( labelHasRare1CardNum ) {	
			labelHasRare1CardNum.text		= string.Format( "{0}", totalUserStar1CardNum);
		}
		if( labelAllRare1CardNum ) {
			// Worked case with ViewCardKind 1: if the player has 3 STAR1 entries of which 2 are
			// ATTACK, and the master list has 4 ATTACK STAR1 cards, this label reads "2/4".
			labelAllRare1CardNum.text		= string.Format( "{0}/{1}", totalUserStar1CardNum, totalMasterStar1CardNum);
		}

		if( labelTotalRare2CardNum ) {	
			labelTotalRare2CardNum.text		= string.Format( "{0}", totalMasterStar2CardNum);
		}
		if( labelHasRare2CardNum ) {	
			labelHasRare2CardNum.text		= string.Format( "{0}", totalUserStar2CardNum);
		}
		if( labelAllRare2CardNum ) {
			labelAllRare2CardNum.text		= string.Format( "{0}/{1}", totalUserStar2CardNum, totalMasterStar2CardNum);
		}

		if( labelTotalRare3CardNum ) {	
			labelTotalRare3CardNum.text		= string.Format( "{0}", totalMasterStar3CardNum);
		}
		if( labelHasRare3CardNum ) {	
			labelHasRare3CardNum.text		= string.Format( "{0}", totalUserStar3CardNum);
		}
		if( labelAllRare3CardNum ) {
			labelAllRare3CardNum.text		= string.Format( "{0}/{1}", totalUserStar3CardNum, totalMasterStar3CardNum);
		}

		if( labelTotalRare4CardNum ) {	
			labelTotalRare4CardNum.text		= string.Format( "{0}", totalMasterStar4CardNum);
		}
		if( labelHasRare4CardNum ) {	
			labelHasRare4CardNum.text		= string.Format( "{0}", totalUserStar4CardNum);
		}
		if( labelAllRare4CardNum ) {
			labelAllRare4CardNum.text		= string.Format( "{0}/{1}", totalUserStar4CardNum, totalMasterStar4CardNum);
		}

		if( labelTotalRare5CardNum ) {	
			labelTotalRare5CardNum.text		= string.Format( "{0}", totalMasterStar5CardNum);
		}
		if( labelHasRare5CardNum ) {	
			labelHasRare5CardNum.text		= string.Format( "{0}", totalUserStar5CardNum);
		}
		if( labelAllRare5CardNum ) {
			labelAllRare5CardNum.text		= string.Format( "{0}/{1}", totalUserStar5CardNum, totalMasterStar5CardNum);
		}

		//カード属性別更新
		if( labelTotalAttrFireCardNum ) {	
			// Attribute labels are written in the order fire, ice, thunder, light, dark; the order
			// has no effect, since each label reads only its own pair of counts.
			labelTotalAttrFireCardNum.text		= string.Format( "{0}", totalMasterAttrFireCardNum);
		}
		if( labelHasAttrFireCardNum ) {	
			labelHasAttrFireCardNum.text		= string.Format( "{0}", totalUserAttrFireCardNum);
		}
		if( labelAllAttrFireCardNum ) {
			labelAllAttrFireCardNum.text		= string.Format( "{0}/{1}", totalUserAttrFireCardNum, totalMasterAttrFireCardNum);
		}
		
		if( labelTotalAttrIceCardNum ) {	
			labelTotalAttrIceCardNum.text		= string.Format( "{0}", totalMasterAttrIceCardNum);
		}
		if( labelHasAttrIceCardNum ) {	
			labelHasAttrIceCardNum.text		= string.Format( "{0}", totalUserAttrIceCardNum);
		}
		if( labelAllAttrIceCardNum ) {
			labelAllAttrIceCardNum.text		= string.Format( "{0}/{1}", totalUserAttrIceCardNum, totalMasterAttrIceCardNum);
		}
		
		if( labelTotalAttrThunderCardNum ) {	
			labelTotalAttrThunderCardNum.text		= string.Format( "{0}", totalMasterAttrThunderCardNum);
		}
		if( labelHasAttrThunderCardNum ) {	
			labelHasAttrThunderCardNum.text		= string.Format( "{0}", totalUserAttrThunderCardNum);
		}
		if( labelAllAttrThunderCardNum ) {
			labelAllAttrThunderCardNum.text		= string.Format( "{0}/{1}", totalUserAttrThunderCardNum, totalMasterAttrThunderCardNum);
		}

		if( labelTotalAttrLightCardNum ) {	
			labelTotalAttrLightCardNum.text		= string.Format( "{0}", totalMasterAttrLightCardNum);
		}
		if( labelHasAttrLightCardNum ) {	
			labelHasAttrLightCardNum.text		= string.Format( "{0}", totalUserAttrLightCardNum);
		}
		if( labelAllAttrLightCardNum ) {
			labelAllAttrLightCardNum.text		= string.Format( "{0}/{1}", totalUserAttrLightCardNum, totalMasterAttrLightCardNum);
		}

		if( labelTotalAttrDarkCardNum ) {	
			labelTotalAttrDarkCardNum.text		= string.Format( "{0}", totalMasterAttrDarkCardNum);
		}
		if( labelHasAttrDarkCardNum ) {	
			labelHasAttrDarkCardNum.text		= string.Format( "{0}", totalUserAttrDarkCardNum);
		}
		if( labelAllAttrDarkCardNum ) {
			labelAllAttrDarkCardNum.text		= string.Format( "{0}/{1}", totalUserAttrDarkCardNum, totalMasterAttrDarkCardNum);
		}
		
		//カードタイプ別更新
		if( labelTotalTypeFighterCardNum ) {	
			// Type labels follow the same Total/Has/All pattern, using the type counts after any
			// kind filter.
			labelTotalTypeFighterCardNum.text		= string.Format( "{0}", totalMasterTypeFighterCardNum);
		}
		if( labelHasTypeFighterCardNum ) {	
			labelHasTypeFighterCardNum.text		= string.Format( "{0}", totalUserTypeFighterCardNum);
		}
		if( labelAllTypeFighterCardNum ) {
			labelAllTypeFighterCardNum.text		= string.Format( "{0}/{1}", totalUserTypeFighterCardNum, totalMasterTypeFighterCardNum);
		}

		if( labelTotalTypeMachineCardNum ) {	
			labelTotalTypeMachineCardNum.text		= string.Format( "{0}", totalMasterTypeMachineCardNum);
		}
		if( labelHasTypeMachineCardNum ) {	
			labelHasTypeMachineCardNum.text		= string.Format( "{0}", totalUserTypeMachineCardNum);
		}
		if( labelAllTypeMachineCardNum ) {
			labelAllTypeMachineCardNum.text		= string.Format( "{0}/{1}", totalUserTypeMachineCardNum, totalMasterTypeMachineCardNum);
		}

		if( labelTotalTypeMagicCardNum ) {	
			labelTotalTypeMagicCardNum.text		= string.Format( "{0}", totalMasterTypeMagicCardNum);
		}
		if( labelHasTypeMagicCardNum ) {	
			labelHasTypeMagicCardNum.text		= string.Format( "{0}", totalUserTypeMagicCardNum);
		}
		if( labelAllTypeMagicCardNum ) {
			labelAllTypeMagicCardNum.text		= string.Format( "{0}/{1}", totalUserTypeMagicCardNum, totalMasterTypeMagicCardNum);
		}
				
		if( labelTotalTypeSpeedCardNum ) {	
			labelTotalTypeSpeedCardNum.text		= string.Format( "{0}", totalMasterTypeSpeedCardNum);
		}
		if( labelHasTypeSpeedCardNum ) {	
			labelHasTypeSpeedCardNum.text		= string.Format( "{0}", totalUserTypeSpeedCardNum);
		}
		if( labelAllTypeSpeedCardNum ) {
			// This is the last label write; the dirty flag is cleared only after it, so if
			// anything earlier in ApplyParam throws, changed stays true and Update tries the whole
			// recount again on the next frame.
			labelAllTypeSpeedCardNum.text		= string.Format( "{0}/{1}", totalUserTypeSpeedCardNum, totalMasterTypeSpeedCardNum);
		}

		//総合算出後、false
		changed = false;
	}
}
