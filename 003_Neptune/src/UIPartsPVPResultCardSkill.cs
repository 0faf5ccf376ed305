/*
 * Fills one card row of a PVP result from master data: an asynchronous icon load, then rarity,
 * name, skill level and bonus damage for whichever parts are assigned.
 */
using UnityEngine;

public class UIPartsPVPResultCardSkill : MonoBehaviour
{
	[SerializeField]private UITexture Texture_CardIcon;
	[SerializeField]private UICompositeToggle Toggle_Rare;
	[SerializeField]private UILabel Label_CardName;
	[SerializeField]private UILabel Label_SkillLv;
	[SerializeField]private UILabel Label_Damage;

	public void SetData(uBattleDeckData _card)
	{
		CardData Data = masterDataManager.Instance.GetCardData(_card.cardId);
		if(Texture_CardIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(Data.CardId, Texture_CardIcon, 
				(result) =>{ Texture_CardIcon.mainTexture = result;  }
				);
		}
		// Rarity counts from 1 and toggle indices from 0, so Rare 1 selects index 0.
		if(Toggle_Rare){ Toggle_Rare.indexValue = ((int)Data.Rare)-1; }
		if(Label_CardName){ Label_CardName.text = Data.Name; }
		if(Label_SkillLv){ Label_SkillLv.text = "SLv."+_card.cardSkillLevel; }
		// Shown with a plus sign and group separators: 12345 becomes +12,345.
		if(Label_Damage){ Label_Damage.text = string.Format("+{0:#,0}",_card.plusDamage); }
	}
}
