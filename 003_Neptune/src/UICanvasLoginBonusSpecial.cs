/*
 * Picks the high-grade reward canvas when loginCount is exactly 2 and the normal one otherwise,
 * and sets the toggle's visual state to match.
 */
using UnityEngine;

public class UICanvasLoginBonusSpecial : UICanvasWidgetBase
{
	[SerializeField]
	UICompositeToggle toggle;
	[SerializeField]
	UICanvasLoginBonusSpecialNormal canvasNormal;
	[SerializeField]
	UICanvasLoginBonusSpecialHighGrade canvasHighGrade;

	public void Boot(uLoginBonusData special)
	{
		toggle.booleanValue = (special.loginCount == 2);
		if (toggle.booleanValue)
		{
			canvasHighGrade.Boot(special);
		}
		else
		{
			canvasNormal.Boot(special);
		}
	}



}
