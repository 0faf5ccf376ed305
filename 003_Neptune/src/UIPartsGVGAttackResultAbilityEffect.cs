/*
 * Renders one ability effect line of an attack result. It shows the ability title, or an empty
 * string when the ability is unknown, and the effect value formatted by effect kind, with an
 * optional separator line.
 */
using UnityEngine;

public class UIPartsGVGAttackResultAbilityEffect : MonoBehaviour
{
	[SerializeField]
	private GameObject Obj_Line;

	[SerializeField]
	private UILabel Label_AbilityName;

	[SerializeField]
	private UILabel Label_EffectValue;

	public void SetData(APISocketCallbackGvGBattleAbilityEffect _abilityEffect, bool _withLine = false)
	{
		AbilityData AbilityData = masterDataManager.Instance.GetAbilityData(_abilityEffect.abilityId);
		AbilityEffectData EffectData = masterDataManager.Instance.GetAbilityEffectData(_abilityEffect.effectType);
		
		if( Obj_Line ) Obj_Line.SetActive(_withLine);
		if( Label_AbilityName ) Label_AbilityName.text = AbilityData == null ? string.Empty :AbilityData.AbilityTitle;
		if( Label_EffectValue )
		{
			if( EffectData == null )
			{
				Label_EffectValue.text = "0";
			}
			else if(EffectData.IsBadgeUp)
			{
				// The "+#;-#;0" format always shows a sign: 5 gives "+5", -5 gives "-5", 0 gives
				// "0".
				Label_EffectValue.text = _abilityEffect.effectValue.ToString("+#;-#;0");
			}
			else if(EffectData.IsBadgeDown)
			{
				// Badge-down values are negated first, so a stored 5 shows as "-5".
				Label_EffectValue.text = (_abilityEffect.effectValue * -1).ToString("+#;-#;0");
			}
			else
			{
				// Other effect kinds use digit grouping without a plus sign, so 12345 shows as
				// "12,345".
				Label_EffectValue.text = _abilityEffect.effectValue.ToString("#,0;-#,0;0");
			}
		}
	}

}
