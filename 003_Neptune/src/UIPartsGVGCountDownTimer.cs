/*
 * Colours the remaining-time label red below 180, yellow below 300 and white otherwise, then lets
 * the base class draw it.
 */
using UnityEngine;

public class UIPartsGVGCountDownTimer : UIPartsCountDownTimer
{
	protected override void SetLabel()
	{
		labelRemainTime.color = Color.white;
		if (displayingRemainTime < 180)
		{
			labelRemainTime.color = Color.red;
		}
		else if (displayingRemainTime < 300)
		{
			labelRemainTime.color = Color.yellow;
		}
		base.SetLabel();
	}
}
