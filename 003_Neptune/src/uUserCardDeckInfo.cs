/*
 * Keeps the user's card deck sets, one uUserCardDeckSet per DECK_NUM, each with an attack and a
 * defense deck. It also records which deck number is selected for attack and for defense, both in
 * regular play and in the battle tower. UpdateInstance creates any missing set through getDeckSet
 * and resets selections outside the allowed numbers to REGULAR_1, and PostProc then publishes the
 * object on masterDataManager and recalculates its decks. Editing methods change decks or
 * selections in place and set Dirty, and the CreateAccessParameter methods copy the selections
 * into an APIAccessParameter, one of them adding the deck names.
 */
using System;
using System.Collections.Generic;

#region UserCardDeck

/// <summary>
/// カードアビリティのユーザー情報
/// </summary>
[Serializable]
public class uUserCardDeckInfo : APIResponseBase
{
	/// <summary>
	/// Sets are found by deckNum through getDeckSet, which appends a new set for any number the
	/// list lacks.
	/// </summary>
	public List<uUserCardDeckSet> userCardDeckSetList;
	public uUserCardDeckSet.DECK_NUM attackDeckNum;
	public uUserCardDeckSet.DECK_NUM defenseDeckNum;
	public uUserCardDeckSet.DECK_NUM battleTowerAttackDeckNum;
	public uUserCardDeckSet.DECK_NUM battleTowerDefenseDeckNum;
	/// <summary>
	/// ChangeSelectedDeckNum, setUserDeckCard, setDeckName and CopyWork2Deck set this to true; no
	/// code in this file sets it back to false.
	/// </summary>
	public bool Dirty;
    
    #region Callback from APIResponseBase
    
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.UserCardDeckInfo = this;
		// Recalculation runs only after publishing, and it goes through the stored instance, which
		// is this same object.
		masterDataManager.Instance.UserCardDeckInfo.Reflesh(uUserCardDeckSet.DECK_CATEGORY.REGULAR);
		masterDataManager.Instance.UserCardDeckInfo.Reflesh(uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM);
    }

    protected override void UpdateInstance()
    {
		// Enum.GetValues yields REGULAR_1 through REGULAR_5, so after this loop the list holds a
		// set for each of the five numbers. getDeckSet is called here only for its side effect of
		// creating missing sets.
		uUserCardDeckSet.DECK_NUM[] deckNumList = (uUserCardDeckSet.DECK_NUM[])System.Enum.GetValues(typeof(uUserCardDeckSet.DECK_NUM));
		foreach(var deckNum in deckNumList )
		{
			getDeckSet(deckNum);
		}

		// A selection outside the category's allowed numbers falls back to REGULAR_1; for example
		// 0, the default of an enum field, or 6 would be reset.
		if (uUserCardDeckSet.DeckNumListForCategory(uUserCardDeckSet.DECK_CATEGORY.REGULAR).Contains(attackDeckNum) == false)
		{
			attackDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
		}

		if (uUserCardDeckSet.DeckNumListForCategory(uUserCardDeckSet.DECK_CATEGORY.REGULAR).Contains(defenseDeckNum) == false)
		{
			defenseDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
		}

		// The battle-tower selections are checked against the COLOSSEUM list, which holds the same
		// five numbers, and they also fall back to REGULAR_1.
		if (uUserCardDeckSet.DeckNumListForCategory(uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM).Contains(battleTowerAttackDeckNum) == false)
		{
			battleTowerAttackDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
		}

		if (uUserCardDeckSet.DeckNumListForCategory(uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM).Contains(battleTowerDefenseDeckNum) == false)
		{
			battleTowerDefenseDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
		}

    }

	/// <summary>
	/// Compares deckNum with the stored selection for the given category and kind. Any category
	/// other than REGULAR uses the battle-tower fields, and any kind other than ATTACK uses the
	/// defense field. Returns true only when the two numbers differ.
	/// </summary>
	public bool IsChangedSelectedDeckNum( uUserCardDeckSet.DECK_CATEGORY deckCategory, uUserCardDeck.DECK_KIND deckKind, uUserCardDeckSet.DECK_NUM deckNum  )
	{
		if ( deckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			if (deckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				if ( deckNum != attackDeckNum ) return true;
			}
			else
			{
				if ( deckNum != defenseDeckNum ) return true;
			}
		}
		else
		{
			if (deckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				if ( deckNum != battleTowerAttackDeckNum ) return true;
			}
			else
			{
				if ( deckNum != battleTowerDefenseDeckNum ) return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Routes by category and kind in the same way as IsChangedSelectedDeckNum. It marks Dirty even
	/// when the number is unchanged, and it does not check the value against
	/// DeckNumListForCategory.
	/// </summary>
	public void ChangeSelectedDeckNum(uUserCardDeckSet.DECK_CATEGORY deckCategory, uUserCardDeck.DECK_KIND deckKind, uUserCardDeckSet.DECK_NUM deckNum)
	{
		if(deckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			if (deckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				attackDeckNum = deckNum;
			}
			else
			{
				defenseDeckNum = deckNum;
			}
		}
		else
		{
			if (deckKind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				battleTowerAttackDeckNum = deckNum;
			}
			else
			{
				battleTowerDefenseDeckNum = deckNum;
			}
		}
		Dirty = true; // セットしたら変更したことにする
	}

	/// <summary>
	/// Writes each set's number and the user card IDs of its attack and defense decks to the log
	/// through LogHelper.
	/// </summary>
	public void showDeckSet(){
		foreach (uUserCardDeckSet set in userCardDeckSetList)
		{
			LogHelper.Log ("deck_log @@@@@ deckNum : " + set.deckNum);
			LogHelper.Log ("deck_log @@@@@ attack");
			foreach (int card in set.attackDeck.userCardIdList)
			{
				LogHelper.Log ("deck_log @@@@@ card_id : " + card);
			}
			LogHelper.Log ("deck_log @@@@@ defense");
			foreach (int card in set.defenseDeck.userCardIdList)
			{
				LogHelper.Log ("deck_log @@@@@ card_id : " + card);
			}
		}
	}

    /// <summary>
    /// デッキのセットを取得する
    /// (もし取得できない場合は、サーバ異常により通常はありえない)
    /// </summary>
    /// <param name="deckNum"></param>
    /// <returns></returns>
	public uUserCardDeckSet getDeckSet(uUserCardDeckSet.DECK_NUM deckNum)
    {
		uUserCardDeckSet deckSet =  userCardDeckSetList.Find((uUserCardDeckSet x) => x.deckNum == deckNum );

		// A missing set is created with empty decks by UpdateInstanceExternal and then appended,
		// so the next lookup for the same number finds it instead of creating another.
		if (deckSet == null)
        {
			LogHelper.Log("UIViewDeckSummary - _deckSet : null");

			deckSet = (uUserCardDeckSet)CreateInstanceMethod(typeof( uUserCardDeckSet), null);
			deckSet.UpdateInstanceExternal(deckNum);
			userCardDeckSetList.Add(deckSet);
        }
        return deckSet;
    }

    /// <summary>
    /// デッキ情報を取得する
    /// </summary>
    /// <param name="deckNum"></param>
    /// <param name="deckKind"></param>
    /// <returns></returns>
    public uUserCardDeck getUserCardDeck(uUserCardDeckSet.DECK_NUM deckNum, uUserCardDeck.DECK_KIND deckKind)
    {
        // Goes through getDeckSet, so asking for a number that has no set creates one. GetDeck
        // returns null when deckKind is neither ATTACK nor DEFENSE.
        uUserCardDeckSet deckSet = getDeckSet(deckNum);

		return deckSet.GetDeck ( deckKind );
    }


    /// <summary>
    /// 現在、選択中のデッキ情報を取得する
    /// </summary>
    /// <param name="deckKind"></param>
    /// <returns></returns>
    public uUserCardDeck getCurrentUserCardDeck(uUserCardDeck.DECK_KIND deckKind)
    {
        // Uses the regular selections; the battle-tower version below differs only in which two
        // fields it reads.
        uUserCardDeckSet.DECK_NUM deckNum = (deckKind == uUserCardDeck.DECK_KIND.ATTACK) ? attackDeckNum : defenseDeckNum;
		return getUserCardDeck(deckNum, deckKind);
    }

    public uUserCardDeck getCurrentBattleTowerUserCardDeck(uUserCardDeck.DECK_KIND deckKind)
    {
		uUserCardDeckSet.DECK_NUM deckNum = (deckKind == uUserCardDeck.DECK_KIND.ATTACK) ? battleTowerAttackDeckNum : battleTowerDefenseDeckNum;
		return getUserCardDeck(deckNum, deckKind);
    }

    /// <summary>
    /// ヒーロー画像
    /// </summary>
    public int MainAttackCardId
    {
        get 
        {
			// Returns the master cardId of the first card in the selected regular attack deck, or
			// 0 when the deck is missing, its card list is null or empty, or the first slot is
			// null.
			uUserCardDeck currentUserAttackDeck = getUserCardDeck(attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
            if (currentUserAttackDeck == null) return 0;
            if (currentUserAttackDeck.cards == null) return 0;
            if (currentUserAttackDeck.cards.Count == 0) return 0;
            if (currentUserAttackDeck.cards[0] == null) return 0;
            return currentUserAttackDeck.cards[0].cardId;
        }
    }

    public int MainDefenseCardId
    {
        get 
        {
			// Applies the same fallbacks as MainAttackCardId to the selected regular defense deck.
			uUserCardDeck currentUserDefenseDeck = getUserCardDeck(defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);
            if (currentUserDefenseDeck == null) return 0;
            if (currentUserDefenseDeck.cards == null) return 0;
            if (currentUserDefenseDeck.cards.Count == 0) return 0;
            if (currentUserDefenseDeck.cards[0] == null) return 0;
            return currentUserDefenseDeck.cards[0].cardId;
        }
    }

    #endregion

    #region UserCardDeck information for setting

	/// <summary>
	/// デッキカードの設定
	/// </summary>
	/// <param name="deckNum"></param>
	/// <param name="deckKind"></param>
	/// <param name="cardIndex"></param>
	/// <param name="userCardId"></param>
	/// <returns></returns>
	public bool setUserDeckCard(uUserCardDeckSet.DECK_NUM deckNum, uUserCardDeck.DECK_KIND deckKind, int cardIndex, int userCardId)
	{
        // Returns false only when no deck is found. Otherwise Dirty is set before delegating, so
        // it stays true even if setUserCard reports failure.
        uUserCardDeck userCardDeck = getUserCardDeck(deckNum, deckKind);
        if (userCardDeck == null)
		{
			return false;
		}

		Dirty = true;
        return userCardDeck.setUserCard(cardIndex, userCardId);
	}

    public bool setDeckName(uUserCardDeckSet.DECK_NUM deckNum, uUserCardDeck.DECK_KIND deckKind, string newName)
    {
        uUserCardDeck userCardDeck = getUserCardDeck(deckNum, deckKind);

        // The name is stored as given, null included, and the method always reports success.
        userCardDeck.deckName = newName;

		Dirty = true;
		return true;
    }

    public void CopyWork2Deck(uUserCardDeckSet.DECK_NUM deckNum, uUserCardDeck.DECK_KIND deckKind, uUserCardDeck workDeck)
    {
        LogHelper.Log("CopyWork2Deck deckNum=" + deckNum + " kind=" + deckKind + " cards=" + workDeck.cards.Count + " uCards="+ workDeck.userCardIdList.Count);

        // src is the caller's workDeck itself, so the compaction below also reorders the caller's
        // list.
        uUserCardDeck src = workDeck;
        uUserCardDeck dst = getUserCardDeck(deckNum, deckKind);

        // nullカードの処理
        int count = src.userCardIdList.Count;
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            if (src.userCardIdList[index] == 0)
            {
                src.userCardIdList.RemoveAt(index);
                src.userCardIdList.Add(0);
            }
            else
            {
                index++;
            }
        }

        // Copies position by position, so dst's userCardIdList and cards must already be at least
        // as long as src's list. Each card object is looked up from masterDataManager by its user
        // card ID, zeros included, and reCalc then runs on the destination.
        for (int i = 0; i < src.userCardIdList.Count; i++ )
        {
            dst.userCardIdList[i] = src.userCardIdList[i];
            dst.cards[i] = masterDataManager.Instance.GetUserCard(src.userCardIdList[i]);
        }
        dst.reCalc();

		Dirty = true;
    }

	/// <summary>
	/// Carries only the four selected deck numbers, cast to their int values (REGULAR_1 becomes 1);
	/// deck contents are not included.
	/// </summary>
	public APIAccessParameter CreateAccessParameter (bool isOnlyNormal = false, bool isOnlyBattle = false)
	{
		APIAccessParameter para = new APIAccessParameter ();

		para.m_nAttackDeckNum = (int)attackDeckNum;
		para.m_nDefenseDeckNum = (int)defenseDeckNum;

		para.m_nBattleTowerAttackDeckNum = (int)battleTowerAttackDeckNum;
		para.m_nBattleTowerDefenseDeckNum = (int)battleTowerDefenseDeckNum;

		return para;
	}

	public APIAccessParameter CreateAccessParameterDisarmament (bool isOnlyNormal = false, bool isOnlyBattle = false)
	{
		APIAccessParameter para = new APIAccessParameter ();
		
		{
			// Builds one dictionary per deck set holding its number and both deck names. Null
			// names are replaced by empty strings on the decks themselves, and each userCardIdList
			// is sent as a new empty list, so no card IDs are included.
			List<object> cardDeckSetList = new List<object>();
			foreach(uUserCardDeckSet deck in userCardDeckSetList)
			{
				if (deck.attackDeck.deckName == null) deck.attackDeck.deckName = String.Empty;
				if (deck.defenseDeck.deckName == null) deck.defenseDeck.deckName = String.Empty;
				
				List<object> attactUserCardIdList = new List<object>();
				List<object> defenseUserCardIdList = new List<object>();
				
				var cardDeck = new Dictionary<string, object> (){
					{"deckNum", (int)deck.deckNum},
					{"attackDeck", new Dictionary<string, object> () {
						{"deckName", deck.attackDeck.deckName},
						{"userCardIdList", attactUserCardIdList},
					}},
					{"defenseDeck", new Dictionary<string, object> () {
						{"deckName", deck.defenseDeck.deckName},
						{"userCardIdList", defenseUserCardIdList},
					}}
				};
				cardDeckSetList.Add(cardDeck);
			}
			
			para.m_nCardDeckSetList = cardDeckSetList;
		}
		
		// The selections are copied in the same way as in CreateAccessParameter.
		para.m_nAttackDeckNum = (int)attackDeckNum;
		para.m_nDefenseDeckNum = (int)defenseDeckNum;
		
		para.m_nBattleTowerAttackDeckNum = (int)battleTowerAttackDeckNum;
		para.m_nBattleTowerDefenseDeckNum = (int)battleTowerDefenseDeckNum;
		
		return para;
	}

    #endregion

	/// <summary>
	/// Recalculates the sets of both categories.
	/// </summary>
	public void Reflesh(){
		Reflesh(uUserCardDeckSet.DECK_CATEGORY.REGULAR);
		Reflesh(uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM);
	}
	
	/// <summary>
	/// Calls Reflesh only on sets whose deckCategory equals Category. Because Num2Category maps
	/// every number to REGULAR, a COLOSSEUM call matches no set.
	/// </summary>
	public void Reflesh(uUserCardDeckSet.DECK_CATEGORY Category){
		foreach(uUserCardDeckSet userCardDeckSet in userCardDeckSetList){
			if ( userCardDeckSet.deckCategory == Category ){
				userCardDeckSet.Reflesh();
			}
		}
	}
}

/// <summary>
/// カードアビリティセットのユーザー情報
/// </summary>
[Serializable]
public class uUserCardDeckSet : APIResponseBase
{
    /// <summary>
    /// Numbering starts at 1, so the five members are 1 to 5 and 0 is not a member.
    /// </summary>
    public enum DECK_NUM
    {
        REGULAR_1 = 1,
        REGULAR_2,
        REGULAR_3,
        REGULAR_4,
        REGULAR_5,

    }


    public enum DECK_CATEGORY
    {
        [RsEnumAlias("通常装備")]
        REGULAR = 1,
        [RsEnumAlias("バトルリーグ専用装備")]
        COLOSSEUM = 2,
    }

    public const int REGULAR_OFFSET = 0;

	/// <summary>
	/// UpdateInstanceExternal copies this number onto the DeckNum of both decks.
	/// </summary>
	public DECK_NUM deckNum;
	public uUserAttackCardDeck attackDeck;
	public uUserDefenseCardDeck defenseDeck;

	// 新規のカテゴリ登録の際に定義の変更が必要、もとのカテゴリを壊さぬために手動処理での載せなおし
	public static List<DECK_NUM> DeckNumListForCategory(DECK_CATEGORY _deckCategory)
	{
		// Returns a new list on each call, holding the same five numbers for REGULAR and for
		// COLOSSEUM. It returns null for any other category value, so callers that call Contains
		// on the result need a known category.
		if (_deckCategory == DECK_CATEGORY.REGULAR) 
		{
			List<DECK_NUM> deckNumList = new List<DECK_NUM>();
			deckNumList.Add(DECK_NUM.REGULAR_1);
			deckNumList.Add(DECK_NUM.REGULAR_2);
			deckNumList.Add(DECK_NUM.REGULAR_3);
			deckNumList.Add(DECK_NUM.REGULAR_4);
			deckNumList.Add(DECK_NUM.REGULAR_5);
			return deckNumList;
		}
		else if (_deckCategory == DECK_CATEGORY.COLOSSEUM) 
		{
			List<DECK_NUM> deckNumList = new List<DECK_NUM>();
			deckNumList.Add(DECK_NUM.REGULAR_1);
			deckNumList.Add(DECK_NUM.REGULAR_2);
			deckNumList.Add(DECK_NUM.REGULAR_3);
			deckNumList.Add(DECK_NUM.REGULAR_4);
			deckNumList.Add(DECK_NUM.REGULAR_5);
			return deckNumList;
		}
		return null;
	}

	/// <summary>
	/// Maps every deck number to REGULAR; deckCategory, and through it the category filter in
	/// uUserCardDeckInfo.Reflesh, depends on this.
	/// </summary>
	public static DECK_CATEGORY Num2Category(DECK_NUM num)
	{
		return DECK_CATEGORY.REGULAR;
	}

	/// <summary>
	/// Returns the enum value itself, so the index is 1-based: REGULAR_3 gives 3.
	/// </summary>
	public static int Num2IndexInCategory(DECK_NUM num)
	{
		return (int)num;
	}
	
	public DECK_CATEGORY deckCategory{ get{ return Num2Category(deckNum); } }
	public int IndexInCategory { get{ return Num2IndexInCategory(deckNum); } }

	/// <summary>
	/// Logs both decks' user card IDs as one string, for example attack [ 12, 34, ] followed by
	/// defense [ ] on a second line.
	/// </summary>
	public override void DumpLog()
	{
		base.DumpLog();
		
		string s;
		
		s = "attack [ ";
		foreach ( int u in attackDeck.userCardIdList ){ s += u + ", "; }
		s += "]\n";
		
		s += "defense [ ";
		foreach ( int u in defenseDeck.userCardIdList ){ s += u + ", "; }
		s += "]";
		
		LogHelper.Log(s);
	}

    protected override void UpdateInstance()
    {
        base.UpdateInstance();

		// Runs the same completion as for a newly created set, using this set's own deckNum, so
		// any deck that is still null gets filled in.
		UpdateInstanceExternal(deckNum);
    }

	/// <summary>
	/// Shared by UpdateInstance and getDeckSet. It creates each missing deck, then stamps this
	/// set's number on both decks so each one carries the number of its set.
	/// </summary>
	public void UpdateInstanceExternal(DECK_NUM _deckNum)
	{
		this.deckNum = _deckNum;

		if (attackDeck == null)
		{
			attackDeck = (uUserAttackCardDeck)CreateInstanceMethod(typeof(uUserAttackCardDeck), null);
			attackDeck.UpdateInstanceExternal();
		}
		
		if (defenseDeck == null)
		{
			defenseDeck = (uUserDefenseCardDeck)CreateInstanceMethod(typeof(uUserDefenseCardDeck), null);
			defenseDeck.UpdateInstanceExternal();
		}

		attackDeck.DeckNum = deckNum;
		defenseDeck.DeckNum = deckNum;
	}


	/// <summary>
	/// Returns null for any kind other than ATTACK or DEFENSE.
	/// </summary>
	public uUserCardDeck GetDeck ( uUserCardDeck.DECK_KIND deckKind )
	{
		if (deckKind == uUserCardDeck.DECK_KIND.ATTACK) return attackDeck;
		if (deckKind == uUserCardDeck.DECK_KIND.DEFENSE) return defenseDeck;
		return null;
	}

	/// <summary>
	/// Recalculates both decks, which must therefore exist; UpdateInstanceExternal creates any that
	/// are missing.
	/// </summary>
	public void Reflesh(){
		attackDeck.reCalc();
		defenseDeck.reCalc();
	}
}

#endregion
