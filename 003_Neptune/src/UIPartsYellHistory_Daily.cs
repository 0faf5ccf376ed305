/*
 * Stores a yell-history record in a sibling UIVIewYellHistorySummary component and raises click,
 * press and long-press events that pass this part as the sender.
 */
using UnityEngine;
using System;

public class UIPartsYellHistory_Daily : MonoBehaviour {
	//デイリー詳細

	public event Action<MonoBehaviour> OnClick;
	public event Action<MonoBehaviour> OnPress;
	public event Action<MonoBehaviour> OnLongPress;

	private UIVIewYellHistorySummary _viewYellHistorySummary;

	public uUserAreData UserAreData
	{
		set
		{
			// A null value is ignored, so the earlier record stays. Without the component, the
			// setter does nothing and the getter returns null.
			if (viewYellHistorySummary && value != null)
			{
				viewYellHistorySummary.UserYellData = value;
			}
		}
		get
		{
			return viewYellHistorySummary ? viewYellHistorySummary.UserYellData : null;
		}
	}

	//----------------------------------------------------------------------
	// アクセサ
	//----------------------------------------------------------------------

	private UIVIewYellHistorySummary viewYellHistorySummary
	{
		get
		{
			// GetComponent runs until the component is found, and the result is then cached for
			// later calls.
			_viewYellHistorySummary = _viewYellHistorySummary ?? GetComponent<UIVIewYellHistorySummary>();
			return _viewYellHistorySummary;
		}
	}

	//================================================================================
	// イベントハンドラ
	//================================================================================

	#region イベントハンドラ
	protected virtual void OnClick_Parts()
	{
		// Each handler raises its event only when it has a subscriber, and passes this part as the
		// sender.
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
