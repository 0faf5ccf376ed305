/*
 * Shows the result of a door challenge for one of four outcomes and animates the point labels
 * before letting the player dismiss the dialog. A caller first calls SetResult, which picks the
 * panel through Toggle_Main, fills the labels and starts iTween value tweens whose update
 * callbacks rewrite the labels every frame. SetResult also starts WaitTimer, which waits until the
 * tweens should have finished. If any point label then reads the capped value, it plays the
 * count-stop animation. It then shows touchObject and sets m_IsEnd. OnClick_End only invokes
 * callBack once m_IsEnd is set, and clears it so the callback runs once per result.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogDoorChallengeResult : UIDialog
{
	[SerializeField]
	private UICompositeToggle Toggle_Main;

	[SerializeField]
	private UILabel Label_Success_Num;

	[SerializeField]
	private UILabel Label_Success_PointTmp;

	[SerializeField]
	private UILabel Label_Failure_Point;

	[SerializeField]
	private UILabel Label_Failure_PointTmp;

	[SerializeField]
	private UILabel Label_TakeAway_Point;

	[SerializeField]
	private UILabel Label_TakeAway_PointTmp;

	[SerializeField]
	private UILabel Label_SubSpace_Point;

	[SerializeField]
	private UILabel Label_SubSpace_PointTmp;

	[SerializeField]
	private GameObject countStopAnimation;

	[SerializeField]
	private GameObject touchObject;

	private int m_Result;

	private int m_Value1;

	private int m_Value2;

	private bool m_IsEnd;

	public Action callBack;

	protected override IEnumerator Init()
	{
		m_IsEnd = false;
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	/// <summary>
	/// Clicks before WaitTimer finishes are ignored; resetting m_IsEnd blocks a second callBack
	/// invocation on repeated taps.
	/// </summary>
	public void OnClick_End()
	{
		if (m_IsEnd)
		{
			if (callBack != null)
			{
				callBack();
			}
			m_IsEnd = false;
		}
	}

	/// <summary>
	/// result selects the panel index (0 to 3); value1 is the temporary points and value2 the
	/// current points, both shown with comma grouping.
	/// </summary>
	public void SetResult(int result, int value1, int value2)
	{
		Toggle_Main.SetIndexValue(result);
		m_Result = result;
		m_Value1 = value1;
		m_Value2 = value2;
		float tweenTime = 1f;
		float startDelay = 4f;
		switch (result)
		{
		// Success only shows the numbers without animation, so the touch wait is a fixed 3
		// seconds.
		case 0:
			Label_Success_Num.text = $"{value1:#,0}";
			Label_Success_PointTmp.text = $"{value2:#,0}";
			RsUtil.StartCoroutineSafe(this, WaitTimer(3f));
			break;
		// Failure drains the temporary points in two halves: at 4s from value1 to value1/2, at 6s
		// from value1/2 to 0, while the main total gains only half. With value1 = 300 and value2 =
		// 9,900, the total tweens to 10,050 but displays 10,000.
		case 1:
		{
			Label_Failure_PointTmp.text = $"{value1:#,0}";
			Label_Failure_Point.text = $"{value2:#,0}";
			float delay = startDelay;
			RsiTween.ValueTo(base.gameObject, FailureValue1UpdateCallback, m_Value1, m_Value1 / 2, tweenTime, iTween.EaseType.spring, delay);
			delay = startDelay + 2f;
			RsiTween.ValueTo(base.gameObject, FailureValue1UpdateCallback, m_Value1 / 2, 0f, tweenTime, iTween.EaseType.spring, delay);
			delay = startDelay + 2f;
			RsiTween.ValueTo(base.gameObject, FailureValue2UpdateCallback, m_Value2, m_Value2 + m_Value1 / 2, tweenTime, iTween.EaseType.spring, delay);
			// Waits 4 + 2 + 1 = 7 seconds, when the last tweens started at 6s have run their 1
			// second.
			RsUtil.StartCoroutineSafe(this, WaitTimer(startDelay + 2f + tweenTime));
			break;
		}
		// Take-away moves all of value1 into the total, both tweens starting together after 4
		// seconds.
		case 2:
		{
			Label_TakeAway_PointTmp.text = $"{value1:#,0}";
			Label_TakeAway_Point.text = $"{value2:#,0}";
			float delay = startDelay;
			RsiTween.ValueTo(base.gameObject, TakeAwayValue1UpdateCallback, m_Value1, 0f, tweenTime, iTween.EaseType.spring, delay);
			delay = startDelay;
			RsiTween.ValueTo(base.gameObject, TakeAwayValue2UpdateCallback, m_Value2, m_Value2 + m_Value1, tweenTime, iTween.EaseType.spring, delay);
			// 4s delay plus 1s tween gives a 5 second wait.
			RsUtil.StartCoroutineSafe(this, WaitTimer(startDelay + tweenTime));
			break;
		}
		case 3:
		{
			Label_SubSpace_PointTmp.text = $"{value1:#,0}";
			Label_SubSpace_Point.text = $"{value2:#,0}";
			float delay = startDelay;
			RsiTween.ValueTo(base.gameObject, SubSpaceValue1UpdateCallback, m_Value1, 0f, tweenTime, iTween.EaseType.spring, delay);
			delay = startDelay;
			RsiTween.ValueTo(base.gameObject, SubSpaceValue2UpdateCallback, m_Value2, m_Value2 + m_Value1, tweenTime, iTween.EaseType.spring, delay);
			RsUtil.StartCoroutineSafe(this, WaitTimer(startDelay + tweenTime));
			break;
		}
		default:
			RsUtil.StartCoroutineSafe(this, WaitTimer(3f));
			break;
		}
	}

	/// <summary>
	/// Floors the tweened float so the label never shows a fraction or rounds up early.
	/// </summary>
	private void FailureValue1UpdateCallback(float v)
	{
		Label_Failure_PointTmp.text = $"{Mathf.FloorToInt(v):#,0}";
	}

	/// <summary>
	/// The displayed total is capped at 10,000. WaitTimer detects the cap by comparing this label's
	/// text.
	/// </summary>
	private void FailureValue2UpdateCallback(float v)
	{
		float a = v;
		if (a > 10000f)
		{
			a = 10000f;
		}
		Label_Failure_Point.text = $"{Mathf.FloorToInt(a):#,0}";
	}

	private void TakeAwayValue1UpdateCallback(float v)
	{
		Label_TakeAway_PointTmp.text = $"{Mathf.FloorToInt(v):#,0}";
	}

	private void TakeAwayValue2UpdateCallback(float v)
	{
		float a = v;
		if (a > 10000f)
		{
			a = 10000f;
		}
		Label_TakeAway_Point.text = $"{Mathf.FloorToInt(a):#,0}";
	}

	private void SubSpaceValue1UpdateCallback(float v)
	{
		Label_SubSpace_PointTmp.text = $"{Mathf.FloorToInt(v):#,0}";
	}

	private void SubSpaceValue2UpdateCallback(float v)
	{
		float a = v;
		if (a > 10000f)
		{
			a = 10000f;
		}
		Label_SubSpace_Point.text = $"{Mathf.FloorToInt(a):#,0}";
	}

	/// <summary>
	/// Adds 0.25 seconds of slack past the tween end before reading the labels. All three point
	/// labels are checked whatever the result, so a capped label on any panel triggers the
	/// count-stop animation and an extra wait of 3.5 seconds.
	/// </summary>
	private IEnumerator WaitTimer(float time)
	{
		yield return new WaitForSeconds(time + 0.25f);
		if (Label_Failure_Point.text.Equals("10,000") || Label_TakeAway_Point.text.Equals("10,000") || Label_SubSpace_Point.text.Equals("10,000"))
		{
			countStopAnimation.gameObject.SetActive(value: true);
			yield return new WaitForSeconds(3.5f);
		}
		touchObject.SetActive(value: true);
		m_IsEnd = true;
	}
}
