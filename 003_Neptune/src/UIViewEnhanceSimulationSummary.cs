using UnityEngine;

/// <summary>
/// 鍛錬のシミュレーション. For the card in masterDataManager.smithWork and the process in
/// CurrentCardInventoryType (enhance, limit break or skill up), works out the mana the next step
/// needs, against the mana the player owns, and shows both.
/// </summary>
public class UIViewEnhanceSimulationSummary : MonoBehaviour
{
	[SerializeField]	private		UILabel		labelRequiredMoney;		//! 必要マナ
	[SerializeField]	private		UILabel		labelGameMoney;			//! 所持マナ

	private int additonalLevel;

	/// <summary>
	/// 所持マナ
	/// </summary>
	public int gameMoney { get; private set; }

	/// <summary>
	/// 必要マナ
	/// </summary>
	public int RequiredMoney { get; private set; }

	/// <summary>
	/// 強化で上げられる最大のレベル数: up to the card's max level, and no more than the owned mana pays for.
	/// </summary>
	public int maxAdditionalLevel { get; private set; }

	/// <summary>
	/// 強化で上げるレベル数
	/// </summary>
	public int AdditonalLevel
	{
		get { return additonalLevel; }
		set
		{
			additonalLevel = value;
			ApplyParam();
		}
	}

	/// <summary>
	/// パラメータのデータを更新する
	/// </summary>
	public void ApplyParam()
	{
		uUserStatusData status = (masterDataManager.Instance.UserStatus == null) ? null : masterDataManager.Instance.UserStatus.playerInfo;
		gameMoney = (status != null) ? status.gamemoney : 0;
		RequiredMoney = 0;
		maxAdditionalLevel = 0;
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				{
					uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);
					CardData cardData = (userCard != null) ? masterDataManager.Instance.GetCardData(userCard.cardId) : null;
					if (cardData == null)
					{
						break;
					}
					RequiredMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(userCard, userCard.level + additonalLevel);
					while (userCard.level + maxAdditionalLevel < cardData.MaxLevel
						&& masterDataManager.Instance.GetCardExperienceTargetLevelMoney(userCard, userCard.level + maxAdditionalLevel + 1) <= gameMoney)
					{
						++maxAdditionalLevel;
					}
				}
				break;
			case masterDataManager.ProcessType.LimitBreak:
				{
					uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
					CardData cardData = (userCard != null) ? masterDataManager.Instance.GetCardData(userCard.cardId) : null;
					if (cardData != null)
					{
						CardEvolutionNeedAssetData.eEvolutionType type = (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard) ? CardEvolutionNeedAssetData.eEvolutionType.Card : CardEvolutionNeedAssetData.eEvolutionType.Item;
						RequiredMoney = masterDataManager.Instance.GetCardEvolutionNeedAssetList(type, userCard.cardId, cardData.EvolutionStep + 1).money;
					}
				}
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				{
					uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
					if (userCard != null)
					{
						RequiredMoney = masterDataManager.Instance.GetCardSkillNeedAssetList(userCard.cardId, userCard.cardSkillLevel + 1).money;
					}
				}
				break;
		}
		if (labelRequiredMoney != null) labelRequiredMoney.text = RequiredMoney.ToString();
		if (labelGameMoney != null) labelGameMoney.text = gameMoney.ToString();
	}
}
