/*
 * Shows a weekly yell summary as a time-span label and a count label. It raises click, press and
 * long-press events that pass this part as the sender.
 */
using UnityEngine;
using System;

public class UIPartsYellHistory_Weekly : MonoBehaviour {
	//ウィークリー概要

	public event Action<MonoBehaviour> OnClick;
	public event Action<MonoBehaviour> OnPress;
	public event Action<MonoBehaviour> OnLongPress;

	[SerializeField] private UILabel labelTimeSpan;
	[SerializeField] private UILabel labelYellCount;

	//----------------------------------------------------------------------
	// メソッド
	//----------------------------------------------------------------------

	public void ApplyParam(
		string _timeSpan,
		int _yellCount)
	{
		// Each label is optional. A missing label is skipped, and the other one is still filled.
		if (labelTimeSpan)
		{
			labelTimeSpan.text = _timeSpan;
		}

		if (labelYellCount)
		{
			labelYellCount.text = _yellCount.ToString();
		}
	}

	//================================================================================
	// イベントハンドラ
	//================================================================================

	#region イベントハンドラ
	protected virtual void OnClick_Parts()
	{
		// Each handler raises its event only when it has a subscriber, so an unsubscribed event is
		// skipped without error.
		if (this.OnClick != null) {
			this.OnClick(this);
		}
	}

	protected virtual void OnPress_Parts()
	{
		if (this.OnPress != null) {
			this.OnPress(this);
		}
	}

	protected virtual void OnLongPress_Parts()
	{
		if (this.OnLongPress != null) {
			this.OnLongPress(this);
		}
	}
	#endregion
}
