/*
 * Forwards PresentId and PresentData directly to the serialized present summary and holds no state
 * of its own.
 */
using UnityEngine;

public class UIPartsGuildbattleMVPListItem : MonoBehaviour
{
	[SerializeField]
	private UIViewPresentSummary Script_PresentSummary;

	public int PresentId
	{
		get
		{
			return Script_PresentSummary.PresentId;
		}
		set
		{
			Script_PresentSummary.PresentId = value;
		}
	}

	public uPrizeListData PresentData
	{
		get
		{
			return Script_PresentSummary.PresentData;
		}
		set
		{
			Script_PresentSummary.PresentData = value;
		}
	}

}
