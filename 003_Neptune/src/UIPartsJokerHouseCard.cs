/*
 * Draws one Joker House card. InitUI waits a frame and, only for an open card, shows either the
 * joker face for number 14 or the suit, number and reward item loaded from the asset fields. The
 * public fields are read by InitUI, so they must be set before it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsJokerHouseCard : MonoBehaviour
{
	public enum CARD_TYPE
	{
		NONE = 0,		// 無
		DIAMOND,		// ダイヤ
		HEART,			// ハート
		CLOVER,			// クローバー
		SPADE,			// スペード
		JOKER,			// ジョーカー
	}

	[SerializeField] private UISprite spriteCard;

	[SerializeField] private UICompositeToggle cardMarkToggle;

	[SerializeField] private UICompositeToggle cardNumberToggle;

	[SerializeField] private List<UILabel> labelCardNumber;

	[SerializeField] private UITexture textureItem;

	public CARD_TYPE cardType;

	public int cardNum;

	public bool isOpen;

	public int assetCategoryId;
	public int assetNum;
	public int assetValue;

	public IEnumerator InitUI()
	{
		yield return null;

		if(isOpen)
		{
			// 14 is the joker: only the card sprite changes, and the mark, number and item are
			// hidden.
			if(cardNum==14)
			{
				cardMarkToggle.gameObject.SetActive(false);
				cardNumberToggle.gameObject.SetActive(false);
				textureItem.gameObject.SetActive(false);
				spriteCard.spriteName = "EventJokerHouse01_Card_Joker";
			}
			else
			{
				cardMarkToggle.gameObject.SetActive(true);
				cardNumberToggle.gameObject.SetActive(true);
				textureItem.gameObject.SetActive(true);
				spriteCard.spriteName = "EventJokerHouse01_Card_WhiteGrada";

				yield return null;

				// CARD_TYPE starts at DIAMOND = 1, so the mark index is zero-based, e.g. CLOVER
				// (3) gives 2.
				cardMarkToggle.indexValue = (int)cardType - 1;
		
				// Number style index 0 is used for diamonds and hearts, and 1 for the other suits.
				if(cardType == CARD_TYPE.DIAMOND || cardType == CARD_TYPE.HEART)
				{
					cardNumberToggle.indexValue = 0;
				}
				else
				{
					cardNumberToggle.indexValue = 1;
				}
				
				foreach(UILabel _label in labelCardNumber)
				{
					_label.text = cardNum.ToString();
				}
				
				AssetSupport.LoadAsync(textureItem, (masterDataManager.eAssetCategory)assetCategoryId, assetValue, x => textureItem.mainTexture = x, null, x => textureItem.material = x, assetNum, true);
			}
		}
	}
}
