/// <summary>
/// 精霊お気に入りの取得結果
/// </summary>
public class APIResponseCardLock : APIResponseBase {
	/// <summary>
	/// Applies the lock flag change to the local data, using the card ID and flag that
	/// APIRequestCardLock.PreProc left in masterDataManager.Parameter.
	/// </summary>
	public override void PostProc(string activityId)
	{
		uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.Parameter.m_nBaseCard);

		switch (masterDataManager.Parameter.m_nCardLockFlg)
		{
			// 0 clears favo, 1 sets favo, and 2 sets leader and leaves favo as it is; no case
			// clears leader.
			case 0:
				userCard.statusFlgs &= ~uUserCard.eStatusFlgs.favo;

				break;
			case 1:

				userCard.statusFlgs |= uUserCard.eStatusFlgs.favo;

				break;
			case 2:

				userCard.statusFlgs |= uUserCard.eStatusFlgs.leader;

				break;
			// An unknown flag is logged, and the method returns before the list update and the
			// re-sort.
			default:
				LogHelper.LogWarning("illigal flg = " + masterDataManager.Parameter.m_nCardLockFlg + ", cardId = " + userCard.cardId);
				return;
		}

		// The new flags are copied onto the matching UserCardList entry, found by userCardId,
		// before the list for that card's kind is re-sorted.
		masterDataManager.Instance.UserCardList.userCardList.Find(delegate (uUserCard x)
		{
			return x.userCardId == userCard.userCardId;
		}).statusFlgs = userCard.statusFlgs;

		if(userCard.cardData.CardKindId == CardData.eCardKind.ATTACK){
			masterDataManager.SetUserCardListSort(CardData.eCardKind.ATTACK
			                                      , masterDataManager.attackCardSortEquipFlg
			                                      , masterDataManager.attackCardSortBitDisplay
			                                      , masterDataManager.attackCardSortTargetSort
			                                      , masterDataManager.attackCardSortOrderBy);
		}
		else{
			masterDataManager.SetUserCardListSort(CardData.eCardKind.DEFENSE
			                                      , masterDataManager.defenseCardSortEquipFlg
			                                      , masterDataManager.defenseCardSortBitDisplay
			                                      , masterDataManager.defenseCardSortTargetSort
			                                      , masterDataManager.defenseCardSortOrderBy);
		}
	}
};
