/*
 * Fills one effect row with an icon loaded asynchronously by effect type, the ability title
 * followed by the effect message, and a short second message. The ability lookup result is used
 * without a check, so callers pass only effects whose ability exists in master data.
 */
using UnityEngine;

public class UIPartsGVGAssistEffectItem : MonoBehaviour
{
	[SerializeField]
	private UITexture Texture_EffectIcon;

	[SerializeField]
	private UILabel Label_EffectMessage;

	[SerializeField]
	private UILabel Label_EffectMessageShort;

	public bool SetData(APISocketCallbackGvGEffectData _effect)
	{
		AbilityData AbData = masterDataManager.Instance.GetAbilityData(_effect.abilityId);

		if(Texture_EffectIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAbilityEffectTypeIconAsync(_effect.effectType,xTex=>{Texture_EffectIcon.mainTexture=xTex;});
		}

		if(Label_EffectMessage)
		{
			// With title "X" and message "Y", the label reads "X Y".
			Label_EffectMessage.text = string.Format("{0} {1}", AbData.AbilityTitle, _effect.EffectMessage);
		}

		if(Label_EffectMessageShort)
		{
			Label_EffectMessageShort.text = _effect.EffectMessage2;
		}

		return true;
	}
}
