/*
 * Fills a purchase confirmation panel for the good held in
 * masterDataManager.guildWork.CurrentGoodData. It shows the good's icon, name, effect and price,
 * the player's owned GP, and an ability info toggle. ApplyParam is public and is not called from
 * this class, so the panel shows data only after a caller invokes it.
 */
using UnityEngine;

public class UIViewGuildBuyConfirmSummary : MonoBehaviour
{
	[SerializeField]
	protected	UITexture	textureItemIcon;
	[SerializeField]
	protected	UILabel		labelItemName;
	[SerializeField]
	protected	UILabel		labelItemEffect;
	[SerializeField]
	protected	UILabel		labelNeedGP;
	[SerializeField]
	protected	UILabel		labelOwnedGP;
	[SerializeField]
	protected	UICompactToggle		toggleAbilityInfo;

	public	void ApplyParam()
	{
		LogHelper.Log("UIViewGuildBuyConfirmSummary ApplyParam");

		if( textureItemIcon )
		{
			// An icon id of 5 loads "Images/Avater/Avater_5". If nothing is found the texture is
			// null and the icon is cleared.
			string path = "Images/Avater/Avater_" + masterDataManager.guildWork.CurrentGoodData.ItemIconId;
			Texture2D texture = Resources.Load(path, typeof(Texture2D)) as Texture2D;
			textureItemIcon.mainTexture = texture;
		}
		if( labelItemName )
		{
			labelItemName.text   = masterDataManager.guildWork.CurrentGoodData.ItemName;
		}
		if( labelItemEffect )
		{
			labelItemEffect.text = masterDataManager.guildWork.CurrentGoodData.ItemEffect;
		}
		if( labelNeedGP )
		{
			// A price of 1200 shows as "価格 1,200GP".
			labelNeedGP.text = "価格 " + string.Format("{0:#,0}", masterDataManager.guildWork.CurrentGoodData.ItemPrice) + "GP";
		}
		if( labelOwnedGP )
		{
			labelOwnedGP.text = "所持GP " + string.Format("{0:#,0}", masterDataManager.guildWork.OwnedGP);
		}
		if( toggleAbilityInfo )
		{
			// A statusUpType of 0 deactivates the ability toggle, and any other value activates
			// it.
			if (masterDataManager.guildWork.CurrentGoodData.statusUpType == 0)
			{
				toggleAbilityInfo.Deactive( true, true );
			}
			else
			{
				toggleAbilityInfo.Active( true, true );
			}
		}
	}
}
