/*
 * Refreshes the event point and gacha stone labels from UIAvalonWar's strings each time UpdateUI
 * is called; unset labels are skipped.
 */
using UnityEngine;

public class UIPartsEventAvalonWar : UIPartsEventQuestBase
{

	#region SerializeField

	[SerializeField]
	UILabel labelPoint;

	[SerializeField]
	UILabel labelGachaStone;

	#endregion


	#region public function and coroutine

	public void UpdateUI()
	{
		if (labelPoint) labelPoint.text = UIAvalonWar.AvalonWarPointString;
		if (labelGachaStone) labelGachaStone.text = UIAvalonWar.GachaStoneNumString;
	}

	#endregion

}
