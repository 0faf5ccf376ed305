/*
 * Shows a door challenge result with a single total label capped at 10,000, fading in from black.
 * SetResult sets the title, information and failure visuals from the result code and starts
 * WaitTimer. After showTouchObjectTime, WaitTimer plays the count-stop animation if the cap was
 * hit, then enables the touch object and sets m_IsEnd. OnClick_End then runs callBack once.
 */
using System.Collections;
using UnityEngine;

public class UIDialogDoorChallengeResultNew : UIDialog
{
	[SerializeField]
	private UITexture textureBg;

	[SerializeField]
	private UICompositeToggle toggle_Title;

	[SerializeField]
	private UICompositeToggle toggle_Infomation;

	[SerializeField]
	private UILabel Label_Point;

	[SerializeField]
	private UILabel Label_PointTmp;

	[SerializeField]
	private GameObject countStopAnimation;

	[SerializeField]
	private GameObject touchObject;

	[SerializeField]
	private GameObject faildTitle;

	[SerializeField]
	private AnimationTransformController closeAlpha;

	private bool m_IsEnd;

	public System.Action callBack;

	[SerializeField]
	private float showTouchObjectTime = 2f;

	[SerializeField]
	private float countStopAnimationStayTime = 3.5f;

	protected override IEnumerator Init()
	{
		m_IsEnd = false;
		yield break;
	}

	protected override void OnShown()
	{
		UISupporter.FadeBlackIn(0.5f);
		base.OnShown();
	}

	public void OnClick_End()
	{
		if (m_IsEnd)
		{
			if (callBack != null)
			{
				callBack();
				// The close fade is only started when a callback is assigned.
				closeAlpha.gameObject.SetActive(value: true);
			}
			m_IsEnd = false;
		}
	}

	/// <summary>
	/// Result 3 hides the background and switches the title toggle; result 1 marks failure. Each
	/// optional object is checked before use.
	/// </summary>
	public void SetResult(int result, int tmpPoint, int nowPoint)
	{
		if ((bool)textureBg)
		{
			textureBg.gameObject.SetActive(result != 3);
		}
		// Started before the labels are set; this is harmless because the coroutine reads
		// Label_Point only after its first wait.
		RsUtil.StartCoroutineSafe(this, WaitTimer());
		if ((bool)toggle_Title)
		{
			toggle_Title.SetBooleanValue(result == 3);
		}
		if ((bool)toggle_Infomation)
		{
			toggle_Infomation.SetBooleanValue(result == 1);
		}
		if ((bool)faildTitle)
		{
			faildTitle.SetActive(result == 1);
		}
		// The sum is clamped: with tmpPoint 500 and nowPoint 9,800, the total 10,300 shows as
		// 10,000. The temporary label keeps the raw 500.
		int totalPoint = nowPoint + tmpPoint;
		if (totalPoint >= 10000)
		{
			totalPoint = 10000;
		}
		Label_Point.text = $"{totalPoint:#,0}";
		Label_PointTmp.text = $"{tmpPoint:#,0}";
	}

	private IEnumerator WaitTimer()
	{
		yield return new WaitForSeconds(showTouchObjectTime);
		if (Label_Point.text.Equals("10,000"))
		{
			countStopAnimation.gameObject.SetActive(value: true);
			yield return new WaitForSeconds(countStopAnimationStayTime);
		}
		touchObject.SetActive(value: true);
		m_IsEnd = true;
	}
}
