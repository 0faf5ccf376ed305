/*
 * A deck is 15 slots kept as two parallel lists: card ids, where 0 means empty, and the uUserCard
 * objects resolved through masterDataManager. UpdateInstanceExternal must run before any edit,
 * because it pads the id list and builds the card list. Every slot-editing method writes both
 * lists at the same index and then calls reCalc. reCalc uses the static calc methods to refresh
 * the physical and magic values, the total cost and the skill-bonus table. The CanAdd checks test
 * cost and equip-count limits from the player status. The attack and defense subclasses fix
 * deckKind, which picks the default name and the cost limit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// デッキひとつぶん総合ユーザーカード情報
/// </summary>
[Serializable]
public class uUserCardDeck : APIResponseBase
{
    /// <summary>
    /// Slot count: UpdateInstanceExternal pads the id list up to this length, and setUserCardList
    /// copies at most this many entries.
    /// </summary>
    public const int MAX_CARD_NUMBER = 15;

	/// <summary>
	/// 物理
	/// </summary>
	public const int PHISICAL = 1;

	/// <summary>
	/// 魔法
	/// </summary>
	public const int MAGIC = 2;

	/// <summary>
	/// Slot ids with 0 for empty; index i always corresponds to cards[i].
	/// </summary>
	public List<int> userCardIdList;
	/// <summary>
	/// Card objects resolved from userCardIdList via masterDataManager.GetUserCard; this is the
	/// input to every reCalc computation.
	/// </summary>
	public List<uUserCard> cards;

	/// <summary>
	/// データ上はわかれているが、まとめて取得しているので。。。
	/// </summary>
	public uUserCardDeckSet.DECK_NUM DeckNum;
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory { get; set;}
	/// <summary>
	/// Derived from DeckNum through uUserCardDeckSet and used to number the default deck names.
	/// </summary>
	public int IndexInCategory{
		get{ return uUserCardDeckSet.Num2IndexInCategory(this.DeckNum);}
	}

	/// <summary>
	/// デッキ種類(デッキ比較で利用)
	/// </summary>
	public enum DECK_KIND
	{
		NONE = 0,
		ATTACK = 1,
		DEFENSE = 2,
	}
	
    /// <summary>
    /// Virtual so the attack and defense subclasses can pin it. It selects the prefix in
    /// DefaultDeckName and which limit DeckCostMax returns.
    /// </summary>
    public virtual DECK_KIND deckKind{ get; set;}

    /// <summary>
    /// DBに保存されているテキスト
    /// </summary>
    public string deckName = null;

    /// <summary>
    /// A null or empty stored name falls back to the generated default.
    /// </summary>
    public string DeckName
    {
        get
        {
            if(deckName==null || deckName==string.Empty)
                return this.DefaultDeckName;
            else
                return deckName;
        }
    }

    public string DefaultDeckName
    {
        get
        {
            // Example: an ATTACK deck with IndexInCategory 2 yields "武器デッキ 2"; a NONE kind gets
            // the plain "デッキ " prefix.
            if(deckKind == DECK_KIND.ATTACK)
                return "武器デッキ " + IndexInCategory;
            else if(deckKind == DECK_KIND.DEFENSE)
                return "防御デッキ " + IndexInCategory;
            else
                return "デッキ " + IndexInCategory;
        }
    }
    

	/// <summary>
	/// Totals written by reCalc from calcValue with PHISICAL and MAGIC respectively.
	/// </summary>
	public virtual int phisicalValue{ get; set;}
	public virtual int magicValue{ get; set; }

	/// <summary>
	/// Total card cost written by reCalc; CanAdd and CanAddIfExchange compare it with DeckCostMax.
	/// </summary>
	public int deckCost=0;
    /// <summary>
    /// Bonus table keyed 0 to 17, rebuilt by calcSkillValue on each reCalc.
    /// </summary>
    public virtual Dictionary<int,int> totallSkillValueList { get; set; }

    /// <summary>
    /// Set to true by setUserCard, the only shown method that writes it.
    /// </summary>
    private bool dirty;

    public int DeckCostMax
    {
        get
        {
            // Returns 0 while the status or player info is missing, so any card with a positive
            // cost then fails CanAdd.
            if (masterDataManager.Instance.UserStatus == null)
            {
                return 0;
            }
            if (masterDataManager.Instance.UserStatus.playerInfo == null)
            {
                return 0;
            }
            // Only ATTACK decks use the attack limit; DEFENSE and NONE both fall to the defense
            // limit.
            if (deckKind == DECK_KIND.ATTACK)
            {
                return masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;
            }
            else
            {
                return masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost;
            }
        }
    }

    public int EquipedNumber
    {
        get
        {
            if (userCardIdList == null)
            {
                return 0;
            }
            else
            {

                // Counts positive ids only; for example, ids [3, 0, 8, 0, …] give 2.
                return userCardIdList.FindAll(x => x > 0).Count;
            }
        }
    }

    protected override void UpdateInstance()
    {
        // 上書きコード無しでもちゃんと動くようにしてます
        base.UpdateInstance();
        // Runs the slot padding and card resolution after the base update.
        this.UpdateInstanceExternal();
    }

    public void UpdateInstanceExternal()
    {
        // A null list becomes 15 zeros, and a shorter list is padded with zeros. For example, 12
        // ids get three zeros appended. A longer list is left as it is.
        if (userCardIdList == null)
        {
            userCardIdList = new List<int>();

            for (int i = 0; i < MAX_CARD_NUMBER; i++)
            {
                userCardIdList.Add(0);
            }
        }
        else
        {
            if (userCardIdList.Count < MAX_CARD_NUMBER)
            {
                while (userCardIdList.Count < MAX_CARD_NUMBER)
                {
                    userCardIdList.Add(0);
                }
            }
        }
        // Rebuilt from scratch on each call, with one entry per id including empty slots, so the
        // indices stay aligned with the ids.
        cards = new List<uUserCard>();
        foreach (int userCardId in userCardIdList)
        {
            uUserCard data = masterDataManager.Instance.GetUserCard(userCardId);
            cards.Add(data);
        }
        // The derived values are recomputed only after the card list exists.
        this.reCalc();
    }

	public override void DumpLog()
	{
		base.DumpLog ();

        // Builds a bracketed id list with a trailing separator; ids 3 and 8 would log "[ 3, 8, ]".
        string deckCardIds = "[ ";
		foreach (int userCardId in userCardIdList)
		{
            deckCardIds += userCardId + ", ";
		}
        deckCardIds += "]";
        LogHelper.Log(deckCardIds);
	}

	public override object Clone ()
	{
        uUserCardDeck instance = (uUserCardDeck)base.Clone();
        // Fresh lists mean slot edits on the clone do not touch this deck's lists, while the
        // uUserCard objects themselves are shared.
        instance.userCardIdList = new List<int>(this.userCardIdList);
        instance.cards = new List<uUserCard>(this.cards);
		return instance;
	}

    public bool IsValid()
    {
        if (cards == null)
        {
            return false;
        }

        // True when at least one slot holds a non-null card with a positive id; a deck of empty
        // slots is invalid.
        if (cards.Find(x => x != null && x.userCardId > 0) != null)
        {
            return true;
        }
        return false;
    }

    public bool Contains(int userCardId)
    {
        // Contains(0) is true whenever the deck has an empty slot.
        return this.userCardIdList.Contains(userCardId);
    }
    public bool Contains(uUserCard userCard)
    {
        return this.cards.Contains(userCard);
    }

    public void Reset()
    {
        // Clears every slot in place without changing list length; cards must be at least as long
        // as the id list.
        for (int i = 0; i < userCardIdList.Count; i++)
        {
            userCardIdList[i] = 0;
            cards[i] = null;
        }
        this.reCalc();
    }

    /// <summary>
    /// このデッキから指定カード除外。
    /// </summary>
    /// <param name="userCardId"></param>
    /// <returns></returns>
    public bool unsetUserCard(int userCardId)
    {
        // A 0 id is rejected so empty slots cannot be unset; only the first occurrence of the id
        // is cleared.
        if (userCardIdList.Contains(userCardId) && userCardId != 0)
        {
            int baseIndex = userCardIdList.IndexOf(userCardId);

            // 元いた場所には空をセット
            userCardIdList[baseIndex] = 0;

            // The card is located by its own userCardId, separately from the id-list index found
            // above.
            int cardIndex = -1;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i] == null)
                {
                    continue;
                }
                if (cards[i].userCardId != userCardId)
                {
                    continue;
                }
                cardIndex = i;
                break;
            }
            // Leaves a hole at that slot; later cards keep their positions, unlike RemoveUserCard,
            // which shifts them forward.
            cards[cardIndex] = null;

            this.reCalc();

            return true;
        }
        else
        {
            return false;
        }
    }
    
	/// <summary>
	/// リーダーのユーザーカードIDを変更する
	/// </summary>
	/// <param name="userCardId">リーダーに変更するユーザーカードID</param>
	/// <returns>成否</returns>
	public bool changeMainCard(int userCardId)
	{
		LogHelper.Log("dev_log @@@@@ changeMainCard : "+userCardId);
		// On a match, the leader is swapped with the target slot in both lists.
		if (userCardIdList.Contains(userCardId) && userCardId != 0)
		{
			// 先頭のリーダー格だけ入れ替える
			int currentMainCardId = userCardIdList[0];

			// The index found in cards is also used for the id list, which relies on both lists
			// being aligned.
			int cardIndex = -1;
			for (int i = 0; i < cards.Count; i++)
			{
				if (cards[i] == null)
				{
					continue;
				}
				if (cards[i].userCardId != userCardId)
				{
					continue;
				}
				cardIndex = i;
				break;
			}

			// userCardIdリストのカードのインデックスを入れ替える
			// (このスレッド分だけ)
			uUserCard tmp = cards[0];
			// Example: ids [4, 9, 6] with changeMainCard(6) become [6, 9, 4], and cards are
			// swapped the same way.
			cards[0] = cards[cardIndex];
			cards[cardIndex] = tmp;

			// フル情報リストを入れ替える
			userCardIdList[cardIndex] = currentMainCardId;
			
			userCardIdList[0] = userCardId;

			// The leader slot can affect nothing in reCalc's sums, but reCalc keeps the derived
			// values current after any edit.
			this.reCalc();

			return true;
		}
		return false;
	}

    /// <summary>
    /// アビリティスロットに追加するのが可能かどうか。
    /// </summary>
    /// <param name="userCardId"></param>
    /// <returns></returns>
    public bool CanAdd(int userCardId)
    {
        // An unknown user card or missing card data means the card cannot be added.
        uUserCard newCard = masterDataManager.Instance.GetUserCard(userCardId);
        if (newCard == null)
        {
            return false;
        }

        CardData data = masterDataManager.Instance.GetCardData(newCard.cardId);
        if (data == null)
        {
            return false;
        }

        // Example: deckCost 20, card cost 6 and limit 25 give 26 > 25, so false; reaching the
        // limit exactly is allowed.
        if ((this.deckCost + data.Cost) > this.DeckCostMax)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// アビリティスロットを入れかた場合に追加するのが可能かどうか。
    /// </summary>
    /// <param name="userCardId"></param>
    /// <returns></returns>
    public bool CanAddIfExchange(int beforeUserCardId, int afterUserCardId)
    {
        // Filling an empty slot only adds the new card's cost.
        if ((beforeUserCardId == 0) && (afterUserCardId != 0))
        {
            uUserCard afterUserCard = masterDataManager.Instance.GetUserCard(afterUserCardId);
            CardData afterUserCardData = masterDataManager.Instance.GetCardData(afterUserCard.cardId);
            if ((this.deckCost + afterUserCardData.Cost) > this.DeckCostMax)
            {
                return false;
            }
            return true;
        }

        uUserCard newCard = masterDataManager.Instance.GetUserCard(beforeUserCardId);
        if (newCard == null)
        {
            return false;
        }
        uUserCard newCard2 = masterDataManager.Instance.GetUserCard(afterUserCardId);
        if (newCard2 == null)
        {
            return false;
        }

        CardData data = masterDataManager.Instance.GetCardData(newCard.cardId);
        if (data == null)
        {
            return false;
        }
        CardData data2 = masterDataManager.Instance.GetCardData(newCard2.cardId);
        if (data2 == null)
        {
            return false;
        }

        // Swap check: for example, 22 - 4 + 7 = 25, which is within a limit of 25, so true.
        if ((this.deckCost - data.Cost + data2.Cost) > this.DeckCostMax)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 装備アビリティ数が超えているか
    /// </summary>
    /// <param name="userCardId"></param>
    /// <returns></returns>
    public bool CanAddEquipNumOver(int userCardId)
    {
        // 武器、防具に対するチェックが必要
        uUserCard newCard = masterDataManager.Instance.GetUserCard(userCardId);
        if (newCard == null)
        {
            return false;
        }
        
        CardData data = masterDataManager.Instance.GetCardData(newCard.cardId);
        if (data == null)
        {
            return false;
        }

        // The limit depends on the card's kind: weaponEquipNum for ATTACK and armorEquipNum
        // otherwise. For example, 5 equipped against a limit of 5 returns false.
        if (EquipedNumber >= (data.CardKindId == CardData.eCardKind.ATTACK ?
            masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum :
            masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// このデッキから指定カード除外。
    /// </summary>
    /// <param name="userCardId"></param>
    /// <returns></returns>
    public bool RemoveUserCard(int userCardId)
    {
        if (userCardIdList.Contains(userCardId) && userCardId != 0)
        {
            // RemoveAt shifts every later id one slot forward.
            int baseIndex = userCardIdList.IndexOf(userCardId);

            // IDリスト
            userCardIdList.RemoveAt(baseIndex);

            int cardIndex = -1;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i] == null)
                {
                    continue;
                }
                if (cards[i].userCardId != userCardId)
                {
                    continue;
                }
                cardIndex = i;
                break;
            }

            // userCardIdリストのカードの除去
            cards.RemoveAt(cardIndex);

            // 後ろに補充欄所⇒カラの数を足す
            userCardIdList.Add(0);
            // A trailing 0 and a new uUserCard restore both lists' length. For example, ids [3, 8,
            // 5, 0, …] with 8 removed become [3, 5, 0, …, 0].
            cards.Add(new uUserCard());

            this.reCalc();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 指定位置にユーザーカードを入れる。
    /// </summary>
    /// <param name="userCardId"></param>
    /// <param name="targetID"></param>
    /// <returns></returns>
    public bool AddUserCard(int userCardId, int targetIndex = -1)
    {
        // The default target is the first empty slot; a full deck gives -1 and AddUserCard returns
        // false.
        int baseIndex = userCardIdList.IndexOf(0);
        if (targetIndex >= 0)
        {
            baseIndex = targetIndex;

            // ターゲットインデックスが現在空のインデックスとバッティングしていたら移動させる
            int emptyIndex = userCardIdList.IndexOf(0);
            // When the target is the first empty slot and the card is already in the deck, the
            // slot before it is used instead. Example: ids [5, 7, 0] with AddUserCard(5, 2) pick
            // index 1. setUserCard then swaps, giving [7, 5, 0], so occupied slots stay
            // contiguous.
            if (baseIndex == emptyIndex)
            {
                int cardIndex = userCardIdList.IndexOf(userCardId);

                baseIndex = userCardIdList.IndexOf(0);
                if (cardIndex > -1)
                {
                    baseIndex--; // カードがデッキに入っている場合、空が一つ減るので。。。
                }
                    
            }
        }
        else
        {
            baseIndex = userCardIdList.IndexOf(0);
        }

        if (baseIndex > -1)
        {
            return this.setUserCard(baseIndex, userCardId);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
	/// デッキの指定インデックスにユーザーカードをセットする。
	/// </summary>
	/// <param name="userCardId"></param>
	/// <returns>行われたか</returns>
	public bool setUserCard(int index ,int userCardId)
	{
        if (userCardIdList == null)
        {
            return false;
        }

        // The index must lie inside the list; with 15 slots, index 15 is rejected.
        if (userCardIdList.Count < (index + 1))
        {
            return false;
        }

        if (userCardId == 0)
        {
            // カードがKillされた時のコード
            userCardIdList[index] = userCardId;
            cards[index] = masterDataManager.Instance.GetUserCard(userCardId);
        }
        else
        {
            // If the card is already in another slot, the two slots trade places. An empty
            // previous occupant (0) leaves the old slot empty.
            int baseIndex = userCardIdList.IndexOf(userCardId);
            // The card is already in another slot, so the two slots trade. Example: ids [3, 8, 0]
            // with setUserCard(0, 8) become [8, 3, 0]. setUserCard(2, 8) instead gives [3, 0, 8],
            // because the target slot was empty.
            if(baseIndex > -1)
            {
                // 新しくするカードはすでに積んでるので、前の場所に前のカードを移動させる

                int cachedId = userCardIdList[index];

                // いま積んでるカードを上書きする
                userCardIdList[index] = userCardId;
                cards[index] = masterDataManager.Instance.GetUserCard(userCardId);

                // 今積んであったカードを、もと置き場に移動する
                if (cachedId > 0)
                {
                    userCardIdList[baseIndex] = cachedId;
                    cards[baseIndex] = masterDataManager.Instance.GetUserCard(cachedId);
                }
                else
                {
                    userCardIdList[baseIndex] = 0;
                    cards[baseIndex] = null;
                }
            }
            else
            {
                // 上書きするだけ～
                userCardIdList[index] = userCardId;
                cards[index] = masterDataManager.Instance.GetUserCard(userCardId);
            }
        }

		// Derived values are refreshed before the deck is flagged as changed.
		this.reCalc();

        this.dirty = true;

        return true;
	}

    /// <summary>
    /// ユーザーカードリストを一括セット
    /// </summary>
    /// <param name="_cards"></param>
    public void setUserCardList(List<uUserCard> _cards)
    {
        if (_cards == null)
        {
            return;
        }
        // Copies position by position and stops early if either internal list is shorter than the
        // index.
        for (int index = 0; index < MAX_CARD_NUMBER; index++)
        {
            if (this.cards.Count <= index || this.userCardIdList.Count <= index)
                break;

            if (index < _cards.Count)
            {
                this.cards[index] = _cards[index];
            }
            else
            {
                this.cards[index] = null;
            }

            // Positions past the end of _cards, and null entries, become empty slots with id 0.
            if (index < _cards.Count && _cards[index] != null)
            {
                this.userCardIdList[index] = _cards[index].userCardId;
            }
            else
            {
                this.userCardIdList[index] = 0;
            }
        }

        this.reCalc();
    }
    
	/// <summary>
	/// あつまったカードの全体値を計算して返す
	/// </summary>
	/// <returns>合計値</returns>
	public static int calcValue(uUserCardDeckSet.DECK_CATEGORY DeckCategory, uUserCardDeck.DECK_KIND deckKind, List<uUserCard> cards, int phisicalOrMagic)
	{
        // The job picked here decides whether card values are scaled through JobAvatarData or
        // summed raw.
        uJobListData job;
        int targetAvatarId = 0;

        int total = 0;

        // デッキのカテゴリ別にジョブ取得するデータ変える
        if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM)
        {
            // Colosseum decks use the colosseum job and its pvpAvatarId; every other category uses
            // the regular job and jobAvatarId.
            job = masterDataManager.Instance.UserJobColosseum;
            if (job != null)
                targetAvatarId = job.pvpAvatarId;
        }
        else
        {
            job = masterDataManager.Instance.UserJob;
            if (job != null)
                targetAvatarId = job.jobAvatarId;
        }

        // ジョブデータバージョン
        if (job != null)
        {
            JobAvatarData job_data_req = masterDataManager.Instance.GetJobAvatarData(targetAvatarId);
            int job_level = ((job == null) ? 1 : job.level);
            List<JobAvatarData> job_data_list = masterDataManager.Instance.GetUserAvatarDataFromJobId(job.jobId);
            // Counts the job's avatar entries whose CharaAvatarFlg is false and passes that number
            // into each card's CalcValue.
            int characterAvaterCounter = 0;
            if (job_data_list != null && job_data_list.Count > 0)
            {
                foreach (JobAvatarData job_data in job_data_list)
                {
                    if (job_data.CharaAvatarFlg == false)
                    {
                        ++characterAvaterCounter;
                    }
                }
            }

            foreach (uUserCard userCard in cards)
            {
                if (userCard == null)
                {
                    continue;
                }

                CardData card_data = masterDataManager.Instance.GetCardData(userCard.cardId);
                if (card_data == null)
                {
                    continue;
                }

                // PHISICAL selects originalPhysicalValue; any other selector uses
                // originalMagicValue.
                int param1 = phisicalOrMagic == PHISICAL ? userCard.originalPhysicalValue : userCard.originalMagicValue;

                // Each card's contribution comes from the avatar data together with job level,
                // card type, card kind and the avatar count.
                total += job_data_req.CalcValue(param1, job_level, card_data.CardTypeId, card_data.CardKindId, characterAvaterCounter);
            }
        }
        else
        {
            foreach (uUserCard userCard in cards)
            {
                if (userCard == null)
                {
                    continue;
                }

                CardData card_data = masterDataManager.Instance.GetCardData(userCard.cardId);
                if (card_data == null)
                {
                    continue;
                }

                int param1 = phisicalOrMagic == PHISICAL ? userCard.originalPhysicalValue : userCard.originalMagicValue;

                // Without a job the raw values are summed; for example, physical values 120 and 80
                // give 200.
                total += param1;
            }
        }

        return total;
	}

    /// <summary>
    /// カードの全合計コストを計算して返す
    /// </summary>
    /// <param name="cards"></param>
    /// <returns></returns>
    public static int calcCost( List<uUserCard> cards)
    {
        int total = 0;
        foreach (uUserCard userCard in cards)
        {
            if (userCard == null)
            {
                continue;
            }

            CardData card_data = masterDataManager.Instance.GetCardData(userCard.cardId);
            if (card_data != null)
            {
                // Cards with no card data add nothing; for example, costs 3 and 5 give 8.
                total += card_data.Cost;
            }
        }

        return total;
    }

    /// <summary>
    /// 全合計スキル効果を計算して返す
    /// </summary>
    /// <param name="cards"></param>
    /// <returns></returns>
    public static Dictionary<int, int> calcSkillValue(List<uUserCard> cards)
    {
        // All 18 keys start at 0, so callers can read any of them even when no skill applies.
        Dictionary<int, int> resultTable = new Dictionary<int, int>()
        {
            { 0,0},
			{ 1,0},
			{ 2,0},
			{ 3,0}, 
			{ 4,0},
			{ 5,0},
			{ 6,0},
			{ 7,0},
			{ 8,0},
			{ 9,0},
			{ 10,0},
			{ 11,0},
			{ 12,0},
			{ 13,0},
			{ 14,0},
			{ 15,0},
            { 16,0},
			{ 17,0},
		};


        Dictionary<int, CardData> dic = new Dictionary<int, CardData>();
        Dictionary<int, CardSkillEffectData> dicEffect = new Dictionary<int, CardSkillEffectData>();
        foreach (uUserCard userCard in cards)
        {
            if (userCard == null)
            {
                continue;
            }

            CardData card_data = masterDataManager.Instance.GetCardData(userCard.cardId);
            // Effects are keyed by userCardId, so repeated references to the same card count once.
            dic[userCard.userCardId] = card_data;
            // Only cards with a skill id and a nonzero skill level contribute; the level gates
            // inclusion but does not scale the value.
            if (card_data != null && card_data.CardSkillId != 0 && userCard.cardSkillLevel != 0)
            {
                CardSkillEffectData cs_data = masterDataManager.Instance.GetCardSkillEffectData(card_data.CardSkillId);
                dicEffect[userCard.userCardId] = cs_data;
            }
        }

        foreach (KeyValuePair<int, CardSkillEffectData> kvp in dicEffect)
        {
            if (kvp.Value == null)
            {
                continue;
            }
            // Each EffectValue is turned into a truncated percentage; 1500 gives 15 and 1550 gives
            // 15. Effect type 23 maps Param1 1, 2, 3 and 4 to keys 10, 14, 12 and 16.
            if (kvp.Value.EffectType == 23) //ギルド報酬アップ
            {
                if(kvp.Value.Param1==1) //通常クエスト報酬(ギルドクエストam報酬アップ)
                    resultTable[10]+= (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                else if (kvp.Value.Param1 == 2) //バトルタワー報酬(バトルタワーランキング報酬アップ)
                    resultTable[14] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                else if (kvp.Value.Param1 == 3) //レアレイド報酬(GP報酬アップ)
                    resultTable[12] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                else if (kvp.Value.Param1 == 4) //ポイント報酬
                    resultTable[16] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
            }
            else if (kvp.Value.EffectType == 33) // 属性情報参照スロット攻撃力アップ
            {
                // Attribute bits can combine; an attribute of 0x05 adds to both key 1 and key 5
                // (odd keys 1 to 9).
                if ((kvp.Value.EffectAttribute & 0x01) != 0) // HERO
                {
                    resultTable[1] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x02) != 0) // MAGIC
                {
                    resultTable[3] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x04) != 0) // BEAST
                {
                    resultTable[5] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x08) != 0) // MATERIAL
                {
                    resultTable[7] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x10) != 0) // DIVINE
                {
                    resultTable[9] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
            }
            else if (kvp.Value.EffectType == 34) // 種類情報参照デッキ攻撃力アップ
            {
                if (kvp.Value.Param1 == 1) // 忍耐
                {
                    resultTable[11] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                else if (kvp.Value.Param1 == 2) // 魔法
                {
                    // MAX_CARD_NUMBER is 15, so this writes key 15.
                    resultTable[MAX_CARD_NUMBER] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                else if (kvp.Value.Param1 == 3) // 歌唱
                {
                    resultTable[13] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                else if (kvp.Value.Param1 == 4) // コレクト
                {
                    resultTable[17] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
            }
            else // 属性情報参照デッキ攻撃力アップ
            {
                // Every other effect type, including any not matched above, adds to the even keys
                // 0 to 8 according to the attribute bits.
                if ((kvp.Value.EffectAttribute & 0x01) != 0) // HERO
                {
                    resultTable[0] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x02) != 0) // MAGIC
                {
                    resultTable[2] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x04) != 0) // BEAST
                {
                    resultTable[4] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x08) != 0) // MATERIAL
                {
                    resultTable[6] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
                if ((kvp.Value.EffectAttribute & 0x10) != 0) // DIVINE
                {
                    resultTable[8] += (int)(((float)kvp.Value.EffectValue) / 10000.0f * 100);
                }
            }
        }

        return resultTable;
    }
	
	/// <summary>
	/// 値を再計算する
	/// </summary>
	public void reCalc()
	{
		// Every slot-editing method ends here, so the four derived values always reflect the
		// current cards.
		this.phisicalValue = calcValue(this.DeckCategory, this.deckKind, this.cards, PHISICAL);
		this.magicValue = calcValue(this.DeckCategory, this.deckKind, this.cards, MAGIC);
		this.deckCost = calcCost(this.cards);
        this.totallSkillValueList = calcSkillValue(this.cards);
	}
}


/// <summary>
/// デッキひとつぶん総合ユーザーカード情報(ATTACKファイル)
/// </summary>
[Serializable]
public class uUserAttackCardDeck : uUserCardDeck
{
    /// <summary>
    /// The getter is pinned to ATTACK regardless of any value assigned through the inherited
    /// setter.
    /// </summary>
    public override DECK_KIND deckKind
    {
        get
        {
            return DECK_KIND.ATTACK;
        }
    }
}

/// <summary>
/// デッキひとつぶん総合ユーザーカード情報(DEFENSEファイル)
/// </summary>
[Serializable]
public class uUserDefenseCardDeck : uUserCardDeck
{
    /// <summary>
    /// The getter is pinned to DEFENSE regardless of any value assigned through the inherited
    /// setter.
    /// </summary>
    public override DECK_KIND deckKind
    {
        get
        {
            return DECK_KIND.DEFENSE;
        }
    }
}
