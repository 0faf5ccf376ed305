/*
 * Fills one card entry in a raid battle result: its rarity toggle, name, skill level, bonus damage
 * and icon. Assigning RaidAttackCardData looks up the card's master data by cardId and redraws the
 * view at once.
 */
using UnityEngine;

public class UIViewRaidBattleResultSkillActiveItem : MonoBehaviour
{
	/// <summary>
	/// The order matters because ApplyParam writes (int) of a value into the rank toggle's index.
	/// None is 0, N is 1 and so on up to SS at 5.
	/// </summary>
	enum eCardRank
	{
		None,
		N,
		R,
		RR,
		S,
		SS
	}
	
	[SerializeField]
	private UICompositeToggle toggleCardRank;
	[SerializeField]
	private UILabel labelCardName;
	[SerializeField]
	private UILabel labelSkillLv;
	[SerializeField]
	private UILabel labelSkillDamage;
	[SerializeField]
	private UITexture textureCard;

  // ------------------------------------------------------------
  uBattleDeckData m_RaidAttackCardData;
  public uBattleDeckData RaidAttackCardData
  {
    get
    {
      return m_RaidAttackCardData;
    }

    set
    {
      m_RaidAttackCardData = value;

      ApplyParam();
    }
  }
  
  // ------------------------------------------------------------
	void ApplyParam()
	{
		CardData cardData = masterDataManager.Instance.GetCardData(m_RaidAttackCardData.cardId);

		if (toggleCardRank) {
			// Any rarity outside STAR1 to STAR5 falls back to N, so the toggle never receives
			// index 0.
			eCardRank listedit = eCardRank.N;
			switch( cardData.Rare ){
			case CardData.eCardRare.STAR1 :
				listedit = eCardRank.N;
				break;
			case CardData.eCardRare.STAR2 :
				listedit = eCardRank.R;
				break;
			case CardData.eCardRare.STAR3 :
				listedit = eCardRank.RR;
				break;
			case CardData.eCardRare.STAR4 :
				listedit = eCardRank.S;
				break;
			case CardData.eCardRare.STAR5 :
				listedit = eCardRank.SS;
				break;
			default:
				listedit = eCardRank.N;
				break;
			}
			// For example, a STAR3 card maps to RR, and the toggle index becomes 3.
			toggleCardRank.indexValue = (int)listedit;
		}
		if (labelCardName) {
			labelCardName.text = cardData.Name;
		}
		if (labelSkillLv) {
			labelSkillLv.text = "SLv." + m_RaidAttackCardData.cardSkillLevel;
		}
		if (labelSkillDamage) {
			// Bonus damage is shown with a leading plus and thousands separators, for example
			// 12500 becomes "+12,500".
			labelSkillDamage.text = "+" + string.Format("{0:#,0}", m_RaidAttackCardData.plusDamage);
		}
		if (textureCard) {
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(m_RaidAttackCardData.cardId,
				textureCard,
				( Texture2D x ) => {
					textureCard.mainTexture = x;
				},
				true
			);
		}
	}
}
