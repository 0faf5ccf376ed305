/*
 * Wraps a countdown timer part. It starts either from a count of remaining seconds or from an end
 * time, and the end-time form also registers the callback run when the countdown finishes.
 */
using System;
using UnityEngine;

public class UIPartsPVPPromoCountDown : MonoBehaviour
{
	[SerializeField]
	private UIPartsCountDownTimer Parts_CDTimer;

	public void SetData(int _remainSec)
	{
		Parts_CDTimer.SetRemineTime(_remainSec);
	}

	public void SetData(DateTime _endTime, Action callback)
	{
		Parts_CDTimer.SetEndTime(_endTime);
		Parts_CDTimer.CountdownFinishCallback = callback;
	}
}
