/*
 * Gacha prize list entry. The caller fills the public fields and then calls SetView, which loads
 * the card icon, switches the New, rank and avatar badges, and picks the prize rank frame.
 */
using UnityEngine;

public class UIPartsGachaAdditionalPrizeList : UIParts
{
	[SerializeField] private UITexture Texture_Card;
	[SerializeField] private GameObject Icon_New;
	[SerializeField] private GameObject Icon_Rank;
	[SerializeField] private GameObject Icon_PlusAvatar;
	[SerializeField] private UICompositeToggle Icon_Prize;


	[HideInInspector]
	public int imageId;
	[HideInInspector]
	public bool isAutoDecomp;
	[HideInInspector]
	public bool isNew;
	[HideInInspector]
	public bool isMore3rd;
	[HideInInspector]
	public bool isWithAvatar;
	[HideInInspector]
	public int prizeRankId;

	public void SetView(int i)
	{
		if(Texture_Card)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(imageId, Texture_Card, delegate(Texture2D x) 
			{
				Texture_Card.mainTexture = x;
			});
		}

		// Unlike Texture_Card, the three badge objects are not checked for null and must be
		// assigned.
		Icon_New.SetActive(isNew);
		Icon_Rank.SetActive(isMore3rd);
		Icon_PlusAvatar.SetActive(isWithAvatar);
		
		SetPrizeRank();
	}

	private void SetPrizeRank()
	{
		// Ids 0 to 4 select the toggle index of the same number; 5 and every other value,
		// negatives included, select index 5.
		switch(prizeRankId)
		{
		    case 0: Icon_Prize.SetIndexValue(0); break;
		    case 1: Icon_Prize.SetIndexValue(1); break;
		    case 2: Icon_Prize.SetIndexValue(2); break;
		    case 3: Icon_Prize.SetIndexValue(3); break;
		    case 4: Icon_Prize.SetIndexValue(4); break;
		    case 5:
		    default: Icon_Prize.SetIndexValue(5); break;
		}
	}
}
