/*
 * Applies an item-evolution response to locally cached data and stores the response on the manager
 * singleton. Using the base card and step set in masterDataManager.Parameter, it deducts the
 * step's item and money cost. It then swaps the card to its evolved form and recomputes its
 * status. Finally it re-sorts the card list for the base card's kind.
 */
using System.Collections.Generic;

/// <summary>
/// アイテム進化
/// </summary>
public class uCardItemEvolution : APIResponseBase
{
	public string warningMessage;
	public List<uRewardListData> rewardList;

	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.CardItemEvolution = this;

		// Item消費

		// カードレベルも更新しておく
		uUserCard userCard = masterDataManager.Instance.GetUserCard (masterDataManager.Parameter.m_nBaseCard);
		CardData cardData = masterDataManager.Instance.GetCardData (userCard.cardId);
		uAssetData assetData = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item,
                                                                                       cardData.CardId,
                                                                                       masterDataManager.Parameter.m_nSelectEvolutionStep);

		// Item
		foreach( uAssetItemData itemData in assetData.itemList ){
			// Subtracts each required count from the first owned item whose itemId matches.
			masterDataManager.Instance.UserItemList.userItemList.Find( x => x.itemId == itemData.data.ItemId ).itemLife -= itemData.num;
		}

		// Money
		masterDataManager.Instance.UserStatus.playerInfo.gamemoney -= assetData.money;

		// 進化したらパラメータもリセットされます
		int evolutionStep = masterDataManager.Parameter.m_nSelectEvolutionStep > cardData.LastEvolutionStep ? cardData.LastEvolutionStep : masterDataManager.Parameter.m_nSelectEvolutionStep;
		// The step above is clamped to the card's last step, so for example selected 5 with
		// LastEvolutionStep 3 looks up step 3 within the same series.
		CardData evoData = masterDataManager.Instance.GetCardDataEvolution(cardData.CardSeriesId, evolutionStep );
        // When no evolved card is found, the card stays as it was, but the cost above has already
        // been deducted.
        if( evoData != null ){
			userCard.cardId       = evoData.CardId;
			userCard.cardSkillId  = evoData.CardSkillId;
			userCard.cardData     = evoData;

            // 進化したカードシリーズと、ベースのカードシリーズが一緒だったら
			if( cardData.CardSeriesId == evoData.CardSeriesId ) {
				// ステータスを更新しておく
				userCard = masterDataManager.Instance.GetCardStatusValue(userCard.level, evoData, userCard);
			}
			// 違ったらリセット
			else {
				// ステータスを更新しておく
				userCard = masterDataManager.Instance.GetCardStatusValue(1, evoData, userCard);
				// Within the same series, the current level is kept. A different series restarts
				// at level 1, and skill level is also set to 1.
				userCard.cardSkillLevel = 1;	// カードレベルだけリセットされる
			}
        }

		// ソートしなおし
		if( cardData.CardKindId == CardData.eCardKind.ATTACK ) {
			// The kind comes from the pre-evolution card. ATTACK uses the attack sort settings;
			// any other kind uses the defense settings.
			masterDataManager.SetUserCardListSort (
				CardData.eCardKind.ATTACK,
				masterDataManager.attackCardSortEquipFlg,
				masterDataManager.attackCardSortBitDisplay,
				masterDataManager.attackCardSortTargetSort,
				masterDataManager.attackCardSortOrderBy
				);
		} else {
			masterDataManager.SetUserCardListSort (
				CardData.eCardKind.DEFENSE,
				masterDataManager.defenseCardSortEquipFlg,
				masterDataManager.defenseCardSortBitDisplay,
				masterDataManager.defenseCardSortTargetSort,
				masterDataManager.defenseCardSortOrderBy
				);
		}
	}
}
