/*
 * Shows the medal chain bonus for a win and for a loss, switching between the two on a timer.
 * SetData stores both bonuses and hides the object when both are zero or less. Otherwise it shows
 * the win figures, fades every label in and restarts the SwitchAnim coroutine. That coroutine
 * waits showTime, then, if there is a lose bonus, swaps to the lose figures and later back to the
 * win figures, each swap hidden behind a fade. All label text is rebuilt from the two stored bonus
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGChainBonus : MonoBehaviour
{
	[SerializeField]
	private float showTime = 4f;

	[SerializeField]
	private float fadeTime = 0.5f;

	[SerializeField]
	private bool IsRight;

	[SerializeField]
	private UILabel labelMedal;

	[SerializeField]
	private UILabel labelWinLose;

	/// <summary>
	/// Every non-null label in this list gets the same "＋N" text for the chosen outcome.
	/// </summary>
	[SerializeField]
	private List<UILabel> listLabelMedalNum;

	private int ChainBonusWin;

	private int ChainBonusLose;

	private Coroutine coroutine;

	private void SetLabelWinLose(bool isWin)
	{
		if ((UnityEngine.Object)labelWinLose)
		{
			labelWinLose.text = (isWin ? "勝利時" : "敗北時");
		}
	}

	private void SetLabelMedalNum(bool isWin)
	{
		foreach (UILabel listLabelMedalNum in this.listLabelMedalNum)
		{
			if (!(listLabelMedalNum == null))
			{
				listLabelMedalNum.text = "＋" + (isWin ? ChainBonusWin : ChainBonusLose);
			}
		}
	}

	public void SetData(int _winBonus, int _loseBonus)
	{
		// Calls with unchanged values do nothing, so the running switch cycle is not restarted;
		// for example, SetData(3, 1) twice keeps a single cycle going.
		if (_winBonus != ChainBonusWin || _loseBonus != ChainBonusLose)
		{
			ChainBonusWin = _winBonus;
			ChainBonusLose = _loseBonus;
			if (_winBonus <= 0 && _loseBonus <= 0)
			{
				base.gameObject.SetActive(value: false);
				if (coroutine != null)
				{
					RsUtil.StopCoroutineSafe(this, coroutine);
					coroutine = null;
				}
			}
			else
			{
				base.gameObject.SetActive(value: true);
				SetLabelWinLose(isWin: true);
				SetLabelMedalNum(isWin: true);
				TweenAlphaBegin(1f);
				if (coroutine != null)
				{
					StopCoroutine(coroutine);
					coroutine = null;
				}
				// Starting a fresh coroutine means each new pair of values begins with the win
				// figures shown for a full showTime.
				coroutine = RsUtil.StartCoroutineSafe(this, SwitchAnim());
			}
		}
	}

	private void TweenAlphaBegin(float alpha)
	{
		TweenAlpha.Begin(((Component)labelMedal).gameObject, fadeTime, alpha);
		TweenAlpha.Begin(((Component)labelWinLose).gameObject, fadeTime, alpha);
		foreach (UILabel listLabelMedalNum in this.listLabelMedalNum)
		{
			if ((UnityEngine.Object)listLabelMedalNum != (UnityEngine.Object)null)
			{
				TweenAlpha.Begin(((Component)listLabelMedalNum).gameObject, fadeTime, alpha);
			}
		}
	}

	private IEnumerator SwitchAnim()
	{
		while (true)
		{
			yield return new WaitForSeconds(showTime);
			// The field is read on each pass, so with no lose bonus the loop just keeps waiting
			// and the win figures stay up.
			if (ChainBonusLose <= 0)
			{
				continue;
			}
			// Fading to an alpha just above zero and waiting fadeTime lets the text swap happen
			// while the labels are effectively invisible.
			TweenAlphaBegin(0.003921569f);
			yield return new WaitForSeconds(fadeTime);
			SetLabelWinLose(isWin: false);
			SetLabelMedalNum(isWin: false);
			TweenAlphaBegin(1f);
			yield return new WaitForSeconds(showTime);
			TweenAlphaBegin(0.003921569f);
			yield return new WaitForSeconds(fadeTime);
			SetLabelWinLose(isWin: true);
			SetLabelMedalNum(isWin: true);
			TweenAlphaBegin(1f);
		}
	}
}
