/// <summary>
/// 強化の取得結果
/// </summary>
public class APIResponseCardFusion : APIResponseBase {
	/// <summary>
	/// Applies a level-up to the local data, using the base card and target level that
	/// APIRequestCardFusion.PreProc left in masterDataManager.Parameter.
	/// </summary>
	public override void PostProc(string activityId)
	{
		uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.Parameter.m_nBaseCard);

		CardData card = masterDataManager.Instance.GetCardData(userCard.cardId);

		// The target is capped at the card's MaxLevel: a request for 60 on a card with MaxLevel 50
		// uses 50.
		int lLevel = masterDataManager.Parameter.m_nSelectLevel > card.MaxLevel ? card.MaxLevel : masterDataManager.Parameter.m_nSelectLevel;

		// The cost is taken while userCard still has its old level, before GetCardStatusValue and
		// the level change below.
		int lAssetMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(userCard, lLevel);
		masterDataManager.Instance.UserStatus.playerInfo.gamemoney -= lAssetMoney;

		// 目標のレベルまで強化する
		userCard = masterDataManager.Instance.GetCardStatusValue(lLevel, card, userCard);
		userCard.level = lLevel;

		// Only the list for this card's kind is re-sorted, with that kind's stored sort settings;
		// any kind other than ATTACK uses the defense settings.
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

		//ユーザーカードデッキ情報再計算
		masterDataManager.Instance.UserCardDeckInfo.Reflesh();
	}
};
