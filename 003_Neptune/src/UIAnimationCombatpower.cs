/*
 * Shows old and record combat power and plays the controller's sequence; Cancel sets a flag that
 * makes later Boot calls return early and cancels AMTweens, until Init clears the flag.
 */
using TMPro;
using UnityEngine;

public class UIAnimationCombatpower : MonoBehaviour
{
	[SerializeField]
	private AnimationTransformController controller;
	[SerializeField]
	private TextMeshPro oldPowerLabel;
	[SerializeField]
	private TextMeshPro recordPowerLabel;
	private bool isCancel;

	public void Init()
	{
		isCancel = false;
	}

	public bool IsCancel()
	{
		return isCancel;
	}

	public void Boot(string oldPower, string recordPower)
	{
		// Unity's == null check catches a destroyed component.
		if (this == null) return;
		if (isCancel) return;

		if (oldPowerLabel != null)
		{
			oldPowerLabel.text = oldPower;
		}
		if (recordPowerLabel != null)
		{
			recordPowerLabel.text = recordPower;
		}

		controller.AnimationSequence();
	}

	public void Cancel()
	{
		isCancel = true;
		AnimatorBase.CancelAMTweens(this.gameObject);
	}
}
