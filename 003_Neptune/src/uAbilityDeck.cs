/*
 * Holds the server's ability deck list and, in PostProc, makes this object the shared
 * UserAbilityDeck on masterDataManager. Each uAbilityDeckList deck holds per-type uAbilityTypeList
 * entries. PostProc copies the deck's number down into each entry's deckNum, which DefaultDeckName
 * uses to build a fallback label. PostProc then sets the action and support deck numbers and the
 * category on both the regular and colosseum current-ability objects, and calls Change on each.
 * DeckNumListForCategory supplies the selectable deck numbers for an eDeckCategory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アビリティデッキ所持リスト取得
/// </summary>
public class uAbilityDeck : APIResponseBase {

	public const int REGULAR_OFFSET = 0;

	/// <summary>
	/// Numbering starts at 1 for real decks; NONE is 0.
	/// </summary>
	public enum DECK_NUM
	{
		NONE = 0,

		REGULAR_1			= 1,
		REGULAR_2			,
		REGULAR_3			,
		REGULAR_4			,
		REGULAR_5			,
	}

	/// <summary>
	/// Both known categories return the same five numbers, REGULAR_1 to REGULAR_5, as a new list on
	/// each call, so callers may modify the result. Any other eDeckCategory value, such as one cast
	/// from 3, returns null.
	/// </summary>
	public static List<uAbilityDeck.DECK_NUM> DeckNumListForCategory( uAbilityDeck.eDeckCategory _deckCategory )
	{
		if (_deckCategory == uAbilityDeck.eDeckCategory.Regular)
		{
			var dictionary = new List<uAbilityDeck.DECK_NUM>();

			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_1 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_2 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_3 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_4 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_5 );
			return dictionary;
		}
		else if (_deckCategory == uAbilityDeck.eDeckCategory.Colosseum)
		{
			var dictionary = new List<uAbilityDeck.DECK_NUM>();
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_1 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_2 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_3 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_4 );
			dictionary.Add( uAbilityDeck.DECK_NUM.REGULAR_5 );
			return dictionary;
		}

		return null;
	}

	/// <summary>
	/// The values 1 and 2 are explicit, and the DeckCategory assignments in PostProc rely on these
	/// two members.
	/// </summary>
	public enum eDeckCategory
	{
		[RsEnumAlias( "通常装備" )]
		Regular = 1,
		[RsEnumAlias( "バトルリーグ専用装備" )]
		Colosseum = 2,
	}


	/// <summary>
	/// These four fields hold deck numbers as integers. Main and colosseum selections are kept
	/// separately, for action and support decks.
	/// </summary>
	public int selectActionDeckNum;
	public int selectSupportDeckNum;

	// メインコロシアム用
	public int battleTowerSelectActionDeckNum;
	public int battleTowerSelectSupportDeckNum;

	public List<uAbilityDeckList> userAbilityDeckList;

	#region implemented abstract members of APIResponseBase

	/// <summary>
	/// Stores this reply on the manager first, so the later deck-id lookups run against this
	/// object. Stamping deckNum into every uAbilityTypeList lets an entry name itself without its
	/// parent deck.
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserAbilityDeck = this;
		masterDataManager.Instance.UserAbilityDeck.DumpLog();	// ログ
		foreach( var list in masterDataManager.Instance.UserAbilityDeck.userAbilityDeckList )
		{
			foreach( var deckData in list.abilityTypeList )
			{
				deckData.deckNum = list.deckNum;
			}
		}

		// The regular set is updated in full, with action deck, support deck and Regular category,
		// before Change is called. The colosseum set below repeats the same steps with the
		// colosseum lookups and the Colosseum category.
		masterDataManager.CurrentUserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain( AbilityData.eType.Action );
		masterDataManager.CurrentUserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain( AbilityData.eType.Support );
		masterDataManager.CurrentUserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular;
		masterDataManager.CurrentUserAbility.Change();


		masterDataManager.CurrentColosseumUserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum( AbilityData.eType.Action );
		masterDataManager.CurrentColosseumUserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum( AbilityData.eType.Support );
		masterDataManager.CurrentColosseumUserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
		masterDataManager.CurrentColosseumUserAbility.Change();
	}

	#endregion
}

/// <summary>
/// デッキの種類
/// </summary>
public class uAbilityDeckList : APIResponseBase
{
	/// <summary>
	/// デッキ番号
	/// </summary>
	public int deckNum;

	/// <summary>
	/// ステータスフラグ
	/// </summary>
	public int statusFlg;

	/// <summary>
	/// デッキ別装備リスト
	/// </summary>
	public List<uAbilityTypeList> abilityTypeList;
}

/// <summary>
/// タイプ別装備
/// </summary>
public class uAbilityTypeList : APIResponseBase
{
	/// <summary>
	/// 装備種別
	/// </summary>
	public AbilityData.eType abilityType;

	/// <summary>
	/// 装備しているアビリティリスト
	/// </summary>
	public List<uAbilityListSingle> abilityList;

	/// <summary>
	/// Overwritten in uAbilityDeck.PostProc with the parent deck's deckNum, whatever value arrived
	/// with the entry.
	/// </summary>
	public int deckNum;

	/// <summary>
	/// デッキ名
	/// </summary>
	public string deckName;

	/// <summary>
	/// デッキ名取得
	/// </summary>
	public string DeckName
	{
		// A null or empty deckName falls back to DefaultDeckName. For example, an Action entry
		// with deckNum 2 and deckName "" returns "アクションデッキ 2".
		get
		{
			if ( deckName != null && deckName != string.Empty )
			{
				return deckName;
			}
			return this.DefaultDeckName;
		}
		// Stores the value unchanged, so assigning null or an empty string restores the default
		// label on the next read.
		set
		{
			deckName = value;
		}
	}

	public string DefaultDeckName
	{
		get
		{
			// Picks the label prefix by abilityType. Any type other than Action or Support gets
			// the generic "デッキ " prefix followed by the number.
			if ( this.abilityType == AbilityData.eType.Action )
			{
				return "アクションデッキ " + this.deckNum;
			}
			else if ( this.abilityType == AbilityData.eType.Support )
			{
				return "サポートデッキ " + this.deckNum;
			}

			return "デッキ " + deckNum;

		}
	}
}
