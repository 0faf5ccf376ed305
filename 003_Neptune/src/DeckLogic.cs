/*
 * Builds an automatic attack or defense deck from the player's cards under a card-count limit and
 * a cost limit. CreateAutoDeck loads the limits and the matching cards into a fresh instance.
 * SetAutoDeck then scores every card, writing a value and a value-per-cost rate onto the card
 * objects, and picks a strategy by priority type. Each strategy passes one or two candidate lists
 * to AddCards3Way, which fills the remaining slots and budget through AddCards and appends to
 * ResultList and ResultCost, so later calls see what earlier ones used. DeepCopyHelper clones an
 * object by a binary serialization round trip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

///----------------------------------------------------
/// <summary>
/// 自動デッキ関連の処理を行う
/// </summary>
///----------------------------------------------------
public class DeckLogic
{
	/// <summary>
	/// The chosen priority decides both how cards are scored and which selection strategy runs.
	/// </summary>
	private masterDataManager.eAutoPriorityType AutoPriorityType;
	private uUserCardDeck.DECK_KIND DeckKind;
	/// <summary>
	/// Job and avatar correction is applied only when both JobId and AvatarId are nonzero.
	/// </summary>
	private int JobId;
	private int AvatarId;

	/// <summary>
	/// Slot limit and cost limit of the deck, read from player status according to the deck kind.
	/// </summary>
	private int MaxCardNumber;
	private int MaxCost;

	/// <summary>
	/// Cards of the deck's kind; the scoring pass writes CalcDeckValue and CalcDeckRate onto these
	/// card objects, which are the same objects held in the master card list.
	/// </summary>
	private List<uUserCard> userCardList;
	/// <summary>
	/// Running result and its total cost; each AddCards3Way call appends to them, so a second pass
	/// only fills what the first pass left.
	/// </summary>
	private List<uUserCard> ResultList;
	private int ResultCost;

	///----------------------------------------------------
	/// <summary>
	/// 自動デッキ作成
	/// </summary>
	/// <returns></returns>
	///----------------------------------------------------
	public static List<uUserCard> CreateAutoDeck(masterDataManager.eAutoPriorityType autoPriorityType,
	                                             uUserCardDeck.DECK_KIND kind,
	                                             int JobId,
	                                             int AvatarId)
	{
		DeckLogic Instance = new DeckLogic();
		Instance.AutoPriorityType = autoPriorityType;
		Instance.DeckKind = kind;
		Instance.JobId = JobId;
		Instance.AvatarId = AvatarId;
		// Any kind other than ATTACK is built as a defense deck.
		if (kind == uUserCardDeck.DECK_KIND.ATTACK)
		{
			Instance.userCardList = masterDataManager.Instance.UserCardList.userCardList.FindAll(x => x.cardData.CardKindId == CardData.eCardKind.ATTACK);
			Instance.MaxCardNumber = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
			Instance.MaxCost = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;
		}
		else
		{
			Instance.userCardList = masterDataManager.Instance.UserCardList.userCardList.FindAll(x => x.cardData.CardKindId == CardData.eCardKind.DEFENSE);
			Instance.MaxCardNumber = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
			Instance.MaxCost = masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost;
		}
		// SetAutoDeck must run after the fields above are set, because both scoring and the limits
		// read them.
		Instance.SetAutoDeck();
		return Instance.ResultList;
	}

	///----------------------------------------------------
	/// <summary>
	/// 自動デッキ作成
	/// </summary>
	///----------------------------------------------------
	private void SetAutoDeck()
	{
		// Every card is scored before selection so that the sorts in AddCards3Way can compare
		// CalcDeckValue and CalcDeckRate; the default branch, used by the total, attribute and
		// type priorities, ranks cards by total value.
		foreach (var v in userCardList)
		{
			switch ( AutoPriorityType )
			{
				case masterDataManager.eAutoPriorityType.PHYSICS_VALUE:
					v.CalcDeckValue = GetUserCardPhysicalValueUseTypeCorrection(v);
					// The rate is value per point of cost, e.g. value 120 at cost 4 gives 30.
					v.CalcDeckRate = (float)v.CalcDeckValue / (float)v.cardData.Cost;
					break;
				case masterDataManager.eAutoPriorityType.MAGIC_VALUE:
					v.CalcDeckValue = GetUserCardMagicValueUseTypeCorrection(v);
					v.CalcDeckRate = (float)v.CalcDeckValue / (float)v.cardData.Cost;
					break;
				default:
					v.CalcDeckValue = GetUserCardTotalValueUseTypeCorrection(v);
					v.CalcDeckRate = (float)v.CalcDeckValue / (float)v.cardData.Cost;
					break;
			}
		}

		// A priority value not listed in the switch below leaves this list empty.
		ResultList = new List<uUserCard>();
		ResultCost = 0;

		// デッキ優先度によって分岐
		switch( AutoPriorityType )
		{
			case masterDataManager.eAutoPriorityType.TOTAL_VALUE:
			case masterDataManager.eAutoPriorityType.PHYSICS_VALUE:
			case masterDataManager.eAutoPriorityType.MAGIC_VALUE:
				SetAutoDeckRecommended();
				break;
			// 属性
			case masterDataManager.eAutoPriorityType.FIRE:
				SetAutoDeckAttribute(CardData.eCardAttribute.FIRE);
				break;
			case masterDataManager.eAutoPriorityType.ICE:
				SetAutoDeckAttribute(CardData.eCardAttribute.ICE);
				break;
			case masterDataManager.eAutoPriorityType.THUNDER:
				SetAutoDeckAttribute(CardData.eCardAttribute.THUNDER);
				break;
			case masterDataManager.eAutoPriorityType.LIGHT:
				SetAutoDeckAttribute(CardData.eCardAttribute.LIGHT);
				break;
			case masterDataManager.eAutoPriorityType.DARK:
				SetAutoDeckAttribute(CardData.eCardAttribute.DARK);
				break;
			// 種族
			case masterDataManager.eAutoPriorityType.FIGHTER:
				SetAutoDeckType(CardData.eCardType.FIGHTER);
				break;
			case masterDataManager.eAutoPriorityType.MAGIC:
				SetAutoDeckType(CardData.eCardType.MAGIC);
				break;
			case masterDataManager.eAutoPriorityType.SPEED:
				SetAutoDeckType(CardData.eCardType.SPEED);
				break;
			case masterDataManager.eAutoPriorityType.MACHINE:
				SetAutoDeckType(CardData.eCardType.MACHINE);
				break;
		}
	}

	///------------------------------------------------------
	/// <summary>
	/// 合計値取得
	/// </summary>
	///------------------------------------------------------
	private int GetUserCardTotalValueUseTypeCorrection(uUserCard UserCard)
	{
		int value = 0;
		// Without both ids the result is raw physical plus raw magic, e.g. 50 and 30 give 80; with
		// both ids each part is corrected separately before adding.
		if (JobId != 0 && AvatarId != 0) 
		{
			value += GetUserCardPhysicalValueUseTypeCorrection(UserCard);
			value += GetUserCardMagicValueUseTypeCorrection(UserCard);
		}
		else
		{
			value += UserCard.physicalValue;
			value += UserCard.magicValue;
		}
		return value;
	}

	///------------------------------------------------------
	/// <summary>
	/// 物理値取得
	/// </summary>
	///------------------------------------------------------
	private int GetUserCardPhysicalValueUseTypeCorrection(uUserCard UserCard)
	{
		int value = 0;
		if (JobId != 0 && AvatarId != 0) {
			uJobListData jobData = masterDataManager.Instance.GetUserJobData(JobId);
			JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(AvatarId);

			List<JobAvatarData> avatarDataList = masterDataManager.Instance.GetUserAvatarDataFromJobId(JobId);
			// Counts the job's avatars whose CharaAvatarFlg is false and passes that count to
			// CalcValue together with job level, card type and card kind; the lookups are repeated
			// on every call.
			int avatarEquipCount = 0;
			if (avatarDataList != null && avatarDataList.Count > 0) {
				foreach (JobAvatarData item in avatarDataList) {
					if (item.CharaAvatarFlg == false) {
						avatarEquipCount += 1;
					}
				}
			}

			value = avatarData.CalcValue(UserCard.physicalValue
			                             , jobData.level
			                             , UserCard.cardData.CardTypeId
			                             , UserCard.cardData.CardKindId
			                             , avatarEquipCount);
		} else {
			value = UserCard.physicalValue;
		}
		return value;
	}

	///------------------------------------------------------
	/// <summary>
	/// 魔法値取得
	/// </summary>
	///------------------------------------------------------
	private int GetUserCardMagicValueUseTypeCorrection(uUserCard UserCard)
	{
		int value = 0;
		if (JobId != 0 && AvatarId != 0) {
			uJobListData jobData = masterDataManager.Instance.GetUserJobData(JobId);
			JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(AvatarId);

			List<JobAvatarData> avatarDataList = masterDataManager.Instance.GetUserAvatarDataFromJobId(JobId);
			int avatarEquipCount = 0;
			if (avatarDataList != null && avatarDataList.Count > 0) {
				foreach (JobAvatarData item in avatarDataList) {
					if (item.CharaAvatarFlg == false) {
						avatarEquipCount += 1;
					}
				}
			}

			value = avatarData.CalcValue(UserCard.magicValue
			                             , jobData.level
			                             , UserCard.cardData.CardTypeId
			                             , UserCard.cardData.CardKindId
			                             , avatarEquipCount);
		} else {
			value = UserCard.magicValue;
		}
		return value;
	}

	///------------------------------------------------------
	/// <summary>
	/// 合計値推奨の自動デッキ
	/// </summary>
	///------------------------------------------------------
	private void SetAutoDeckRecommended()
	{
		// Passes userCardList itself, so the sorts inside reorder this field in place.
		AddCards3Way(userCardList);
	}

	///------------------------------------------------------
	/// <summary>
	/// 属性別の自動デッキ
	/// </summary>
	///------------------------------------------------------
	private void SetAutoDeckAttribute(CardData.eCardAttribute attribute)
	{
        // 指定した属性のToptalValueを取得する
        List<uUserCard> tempList = userCardList.FindAll(x => (x.cardData.Attribute & attribute) > 0);
        // A card matches when any of its attribute bits overlaps the requested one, so a card with
        // several attributes still counts.
        AddCards3Way(tempList);
        // Open slots are filled from the disjoint set of non-matching cards, against the cost
        // already spent, so no card can be added twice.
        if (ResultList.Count < MaxCardNumber)
        {
            // 消費コストの多い順を目指すようにしているのと、ついでに指定属性以外しか存在しない可能性も踏まえて再検索
            List<uUserCard> tempList2 = userCardList.FindAll(x => (x.cardData.Attribute & attribute) == 0);
            AddCards3Way(tempList2);
        }
	}

	///------------------------------------------------------
	/// <summary>
	/// 種族別の自動デッキ
	/// </summary>
	///------------------------------------------------------
	private void SetAutoDeckType(CardData.eCardType type)
	{
        // 指定した種族のToptalValueを取得する
        List<uUserCard> tempList = userCardList.FindAll(x => x.cardData.CardTypeId == type );
        // Exact type matches are placed first; any remaining slots are then filled from cards of
        // other types, with the same budget carry-over.
        AddCards3Way(tempList);
        if (ResultList.Count < MaxCardNumber)
        {
            // 消費コストの多い順を目指すようにしているのと、ついでに指定属性以外しか存在しない可能性も踏まえて再検索
            List<uUserCard> tempList2 = userCardList.FindAll(x => !(x.cardData.CardTypeId == type));
            AddCards3Way(tempList2);
        }
	}

	///----------------------------------------------------
	/// <summary>
	/// 3WayアルゴリズムでResultListにカードを追加するメソッド
	/// </summary>
	/// <param name="_baseList">対象とするリスト</param>
	///----------------------------------------------------
	private void AddCards3Way(List<uUserCard> _baseList)
	{
		// デッキに配置可能な残りの枚数 と 現在の残りのデッキコストを求める
		int remainCardNumber = MaxCardNumber - ResultList.Count;
		// Both remainders come from the running totals, so they shrink with each earlier call on
		// the same deck.
		int remainCost = MaxCost - ResultCost;
		Debug.LogWarning("AddCards3Way(cnt:" + _baseList.Count + ") _remainNum=" + remainCardNumber + " _remainCost=" + remainCost);

		List<uUserCard> tmpList1 = new List<uUserCard>();
		// The first try takes cards from highest value down and is accepted as is only when it
		// fills every remaining slot.
		_baseList.Sort((x, y) => y.CalcDeckValue - x.CalcDeckValue);
		var tempCost1 = AddCards(_baseList, remainCardNumber, remainCost, tmpList1);
		// E.g. 3 slots, cost 10, cards A value 9 cost 6, B value 8 cost 5, C value 3 cost 1: A is
		// taken, B no longer fits, C is taken, giving 2 cards, so the fallback below runs.
		if (tmpList1.Count >= remainCardNumber)
		{
			ResultList.AddRange(tmpList1);
			ResultCost += tempCost1;
		}
		else
		{
			// The fallback fills by rate, tops up with the most expensive cards that still fit,
			// and then upgrades picks by swapping.
			List<uUserCard> tmpList2 = new List<uUserCard>();
			// Equal rates compare as equal; the sort is not stable, so their relative order may
			// vary between runs.
			_baseList.Sort((x, y) => y.CalcDeckRate.CompareTo(x.CalcDeckRate));
			for (var i = 0; i < _baseList.Count; i++) {
				Debug.LogWarning("_baseList[" + i + "] val=" + _baseList[i].CalcDeckValue + " rate=" + _baseList[i].CalcDeckRate + " cost=" + _baseList[i].cardData.Cost);
			}
			var tempCost2 = AddCards(_baseList, remainCardNumber, remainCost, tmpList2);
			if (tmpList2.Count < remainCardNumber)
			{
				// Top-up in cost-descending order against the budget left after the rate pass;
				// AddCards skips cards already in tmpList2 and stops once the total count,
				// including earlier picks, reaches the slot limit.
				_baseList.Sort((x, y) => y.cardData.Cost - x.cardData.Cost);
				tempCost2 += AddCards(_baseList, remainCardNumber, remainCost - tempCost2, tmpList2);
			}

			Debug.LogWarning("_tmpList=" + tmpList2.Count + " _tmpCost=" + tempCost2);
			for (var i = 0; i < tmpList2.Count; i++) 
			{
				Debug.LogWarning("_tmpList[" + i + "] val=" + tmpList2[i].CalcDeckValue + " rate=" + tmpList2[i].CalcDeckRate + " cost=" + tmpList2[i].cardData.Cost);
			}

			if ( tmpList2.Count > 0 ) 
			{
				// Swap phase: candidates run from highest value down, while tmpList2 is kept
				// ascending so that index 0 is always its weakest pick.
				_baseList.Sort((x, y) => y.CalcDeckValue - x.CalcDeckValue);
				tmpList2.Sort((x, y) => x.CalcDeckValue - y.CalcDeckValue);
				foreach (uUserCard _after in _baseList)
				{
					if (tmpList2.Find(x => x.userCardId == _after.userCardId) != null)
					{
						continue;
					}

					// Because candidates descend in value, once the weakest pick is at least as
					// good as the current candidate, no later candidate can improve the deck.
					if (tmpList2[0].CalcDeckValue >= _after.CalcDeckValue)
					{
						break;
					}

					// A swap happens only if the extra cost fits the spare budget, e.g. weakest
					// pick value 3 cost 1, candidate value 9 cost 4, spare 4: the difference 3
					// fits, so they swap and the spare drops to 1.
					if (_after.cardData.Cost - tmpList2[0].cardData.Cost <= remainCost - tempCost2)
					{
						Debug.LogWarning(" change!! before val=" + tmpList2[0].CalcDeckValue + " rate=" + tmpList2[0].CalcDeckRate + " cost=" + tmpList2[0].cardData.Cost);
						Debug.LogWarning(" change!! after  val=" + _after.CalcDeckValue + " rate=" + _after.CalcDeckRate + " cost=" + _after.cardData.Cost);
						tempCost2 += _after.cardData.Cost - tmpList2[0].cardData.Cost;
						tmpList2[0] = _after;
						tmpList2.Sort((x, y) => x.CalcDeckValue - y.CalcDeckValue);
						Debug.LogWarning(" change!! _tmpCost=" + tempCost2);
					}
				}
			}

			// Appended strongest first after the swaps.
			tmpList2.Sort((x, y) => y.CalcDeckValue - x.CalcDeckValue);
			ResultList.AddRange(tmpList2);
			ResultCost += tempCost2;
		}
	}

	///----------------------------------------------------
	/// <summary>
	/// ResultListにカードを追加するメソッド
	/// </summary>
	/// <param name="_baseList">対象とするリスト</param>
	/// <param name="_remainCardNum">残りのデッキに配置可能な残りの枚数</param>
	/// <param name="_remainCost">残りのデッキコスト</param>
	/// <param name="_refList">結果を格納するリスト</param>
	///----------------------------------------------------
	private int AddCards(List<uUserCard> _baseList, int _remainCardNum, int _remainCost, List<uUserCard> _refList)
	{
		// Walks the list in its current order and skips cards that would exceed the budget or are
		// already in _refList. It stops as soon as _refList, counting any entries it already had,
		// reaches _remainCardNum, and returns only the cost added in this call.
		int tempCost = 0;
		foreach (uUserCard userCard in _baseList)
		{
			if (tempCost + userCard.cardData.Cost > _remainCost)
			{
				continue;
			}
			if (_refList.Find(x => x.userCardId == userCard.userCardId) != null)
			{
				continue;
			}
			else
			{
				_refList.Add(userCard);
				tempCost += userCard.cardData.Cost;
				if (_refList.Count >= _remainCardNum)
				{
					break;
				}
			}
		}
		return tempCost;
	}
}

public class DeepCopyHelper
{
    /// <summary>
    /// 任意のクラスインスタンスのディープコピーを行う
    /// 予め対象のクラスに [Serializable] を付与しておくこと
    /// </summary>
    /// <typeparam name="T">対象のクラス</typeparam>
    /// <param name="target">コピー元のインスタンス</param>
    /// <returns>コピーしたインスタンス</returns>
    public static T DeepCopy<T>(T target)
    {
        T result;
        // Serializes target into memory, rewinds to position 0 so deserialization reads from the
        // start, and casts the result back to T; the stream is closed in finally, and any
        // serialization exception still reaches the caller.
        BinaryFormatter b = new BinaryFormatter();
        MemoryStream mem = new MemoryStream();

        try
        {
            b.Serialize(mem, target);
            mem.Position = 0;
            result = (T)b.Deserialize(mem);
        }
        finally
        {
            mem.Close();
        }

        return result;
    }
}
