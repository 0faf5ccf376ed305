/*
 * Shows a job summary with two overlaid widgets, bonus and owned count, that swap visibility every
 * 8 seconds once StartAnim runs. SetData stops any running swap and resets to the bonus widget
 * fully shown and the owned-count widget at near-zero alpha.
 */
using System.Collections;
using UnityEngine;

public class UIPartsGachaAvatarJobInfoItem : MonoBehaviour
{
	public void SetData(int _jobId)
	{
		if (this.AnimCoroutine != null)
		{
			base.StopCoroutine(this.AnimCoroutine);
		}
		this.JobId = _jobId;
		// An unchanged job id calls Reset on the summary instead of assigning the same id again.
		if (this.JobSummary.JobId == this.JobId)
		{
			this.JobSummary.Reset();
		}
		else
		{
			this.JobSummary.JobId = this.JobId;
		}
		this.BonusWidget.gameObject.SetActive(true);
		this.OwnNumWidget.gameObject.SetActive(true);
		this.BonusWidget.alpha = 1f;
		this.OwnNumWidget.alpha = 0.003921569f;
	}

	public void StartAnim()
	{
		this.AnimCoroutine = RsUtil.StartCoroutineSafe(this, this.SwitchAnim());
	}

	/// <summary>
	/// Loops until the coroutine is stopped; each 0.5-second cross-fade follows an 8-second wait.
	/// </summary>
	private IEnumerator SwitchAnim()
	{
		for (;;)
		{
			yield return new WaitForSeconds(8f);
			global::TweenAlpha.Begin(this.BonusWidget.gameObject, 0.5f, 0.003921569f);
			global::TweenAlpha.Begin(this.OwnNumWidget.gameObject, 0.5f, 1f);
			yield return new WaitForSeconds(8f);
			global::TweenAlpha.Begin(this.BonusWidget.gameObject, 0.5f, 1f);
			global::TweenAlpha.Begin(this.OwnNumWidget.gameObject, 0.5f, 0.003921569f);
		}
		yield break;
	}

	[SerializeField]
	private UIWidget BonusWidget;

	[SerializeField]
	private UIWidget OwnNumWidget;

	[SerializeField]
	private UIViewMyJobSummary JobSummary;

	private int JobId;

	private Coroutine AnimCoroutine;
}
