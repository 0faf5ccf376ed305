/*
 * Shows a card icon with a mana amount; "N0" formats 1500 as "1,500" with no decimals.
 */
using UnityEngine;

public class UIPartsGachaAutoDecomp : MonoBehaviour
{
	[SerializeField] UITexture TextureCard;
	[SerializeField] UILabel LabelMana;

	private void Awake()
	{

	}

	public void Initialize(int cardId, int Mana)
	{
		RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(cardId, TextureCard, delegate(Texture2D x) 
		{
			TextureCard.mainTexture = x;
		});

		LabelMana.text = "" + string.Format("{0:N0}", Mana);
	}
}
