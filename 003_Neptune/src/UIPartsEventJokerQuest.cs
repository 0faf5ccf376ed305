using UI;
using UnityEngine;

/// <summary>
/// quest list cell for event category.
/// </summary>
public class UIPartsEventJokerQuest : UIPartsEventQuestBase
{
	/// <summary>
	/// Window object for the Joker house.
	/// </summary>
	public GameObject goJokerHouseWindow;
    public UITexture texJokerReward;
}
