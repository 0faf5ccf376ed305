/// <summary>
/// スキル強化の取得結果
/// </summary>
public class APIResponseCardSkillFusion : APIResponseBase {
	/// <summary>
	/// Applies a skill level-up to the local data, using the base card and target skill level that
	/// APIRequestCardSkillFusion.PreProc left in masterDataManager.Parameter.
	/// </summary>
	public override void PostProc(string activityId)
	{
		uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.Parameter.m_nBaseCard);

		CardData card = masterDataManager.Instance.GetCardData(userCard.cardId);

		// The costs are looked up by the requested skill level, before the LastSkillLevel cap
		// below is applied.
		uAssetData rNeedAssetData = masterDataManager.Instance.GetCardSkillNeedAssetList(card.CardId, masterDataManager.Parameter.m_nSelectSkillLevel);

		// Each needed item is found in the user's item list by its item ID, and its itemLife is
		// lowered by the needed count; for example, 5 held minus 3 needed leaves 2.
		foreach (uAssetItemData aItemData in rNeedAssetData.itemList)
		{
			masterDataManager.Instance.UserItemList.userItemList.Find(delegate (uUserItemListData x) { return x.itemId == aItemData.data.ItemId; }).itemLife -= (int)aItemData.num;
		}

		masterDataManager.Instance.UserStatus.playerInfo.gamemoney -= rNeedAssetData.money;

		userCard.cardSkillLevel = masterDataManager.Parameter.m_nSelectSkillLevel;
		if (userCard.cardSkillLevel > CardData.LastSkillLevel) {
			userCard.cardSkillLevel = CardData.LastSkillLevel;
		}

		// Only the list for this card's kind is re-sorted, with that kind's stored sort settings.
		if(card.CardKindId == CardData.eCardKind.ATTACK){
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
