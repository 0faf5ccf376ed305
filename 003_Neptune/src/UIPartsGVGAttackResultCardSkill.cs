/*
 * Renders one deck card's line in an attack result. It shows the card icon, rarity, name, skill
 * level and extra damage, with an optional separator line.
 */
using UnityEngine;

public class UIPartsGVGAttackResultCardSkill : MonoBehaviour
{
	[SerializeField]
	private GameObject Obj_Line;

	[SerializeField]
	private UITexture Texture_CardIcon;

	[SerializeField]
	private UICompositeToggle Toggle_Rare;

	[SerializeField]
	private UILabel Label_CardName;

	[SerializeField]
	private UILabel Label_SkillLv;

	[SerializeField]
	private UILabel Label_Damange;

	public void SetData(uBattleDeckData _card, bool _withLine = false)
	{
		CardData CurCardData = masterDataManager.Instance.GetCardData(_card.cardId);

		if( Obj_Line ) Obj_Line.SetActive(_withLine);
		if( Texture_CardIcon )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(CurCardData.CardId,Texture_CardIcon,xTex=>{Texture_CardIcon.mainTexture=xTex;},true);
		}
		// The rarity enum starts one above the toggle index, so rarity value 1 selects toggle
		// entry 0.
		Toggle_Rare.indexValue = (int)CurCardData.Rare - 1;
		Label_CardName.text = CurCardData.Name;
		// Skill level 3 gives "SLv.3", and plusDamage 1500 gives "1,500".
		Label_SkillLv.text = string.Format("SLv.{0}", _card.cardSkillLevel);
		Label_Damange.text = _card.plusDamage.ToString("#,0");
	}


}
