/*
 * Shows a countdown panel while the player has an overdrive effect. SetMyEffect hides the panel at
 * once when no overdrive entry exists, only moves the timer's end time when the panel is already
 * showing, and otherwise starts a delayed show. When the countdown finishes, the timer callback
 * fades the widget out and deactivates it. The Show flag, shared by these paths, decides whether a
 * call updates the panel or starts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIPartsGVGOverDrivePanel : MonoBehaviour
{
	[SerializeField]
	UIWidget WidgetAll;

	[SerializeField]
	UIPartsCountDownTimer CDTimer;

	// 表示しているか
	bool Show = false;

	/// <summary>
	/// 自分がオーバードライブ状態かどうか表示
	/// </summary>
	public void SetMyEffect(List<APISocketCallbackGvGEffectData> effectList, float _delay = 0.0f)
	{
		// 空ならプレハブごとキャンセル
		APISocketCallbackGvGEffectData myOverDriveEffect = null;
		if (effectList != null)
		{
		    myOverDriveEffect = effectList.Find(x => x.IsOverDrive);
		}
        if (myOverDriveEffect == null)
		{
			Show = false;
			WidgetAll.gameObject.SetActive( false );
			return;
		}

		// Show turns true only once ShowSelf has passed its delay, so a call made during the delay
		// reaches this check with Show still false.
		if(Show)
		{
			// 既に動いているならアップデート
			CDTimer.SetEndTime ( myOverDriveEffect.EffectEndTime );
			return;
		}

		RsUtil.StartCoroutineSafe(this, ShowSelf(myOverDriveEffect.EffectEndTime, _delay));
	}

	/// <summary>
	/// 表示
	/// </summary>
	IEnumerator ShowSelf(DateTime _endTime, float _delay)
	{
		if(_delay > 0.0f )
		{
			yield return new WaitForSeconds(_delay);
		}

		// Effects with under one second left are not shown, and Show stays false.
		if((_endTime - DateTime.Now).TotalSeconds < 1.0d)
		{
			yield break;
		}

		Show = true;

		WidgetAll.gameObject.SetActive(true);

		// Stops any running iTween and restores full alpha, in case an earlier fade-out left the
		// widget transparent.
		iTween.Stop(WidgetAll.gameObject);
		WidgetAll.alpha = 1.0f;

		CDTimer.SetEndTime ( _endTime );
		// The countdown finishing is what hides the panel; nothing else in this component hides it
		// while an effect is active.
		CDTimer.CountdownFinishCallback = HideSelf;

	}

	/// <summary>
	/// 非表示
	/// </summary>
	void HideSelf()
	{
		Show = false;
		RsUtil.StartCoroutineSafe(this, HideCoroutine());
	}

	IEnumerator HideCoroutine()
	{
		TweenAlpha.Begin(WidgetAll.gameObject, 0.28f, 0.0f);
		// This wait is slightly longer than the 0.28 s fade, so the widget is deactivated only
		// after it is fully transparent.
		yield return new WaitForSeconds(0.3f);

		WidgetAll.gameObject.SetActive(false);
	}

	void OnClick_OverDriveTowa()
	{
		UIDialogGVGOverDriveTowa _screen
		= RsGUIManager.ReqDialog<UIDialogGVGOverDriveTowa>("Guild/UIDialogGVGOverDriveTowa", true);
	}
}
