/*
 * One page of the place-2 banner carousel. Setup stores its list index, the banner count, the hold
 * flag and the next/prev callbacks from UIBannerSetting. Show starts a timer, and Update fades the
 * view after 5 seconds and calls nextCallback to advance. SlideOut does the same at once in either
 * direction on an arrow click. The button collider is enabled only between Show and the fade.
 */
using System;
using UnityEngine;

public class UIPartsBannerSocialBase : MonoBehaviour
{
	[SerializeField]
	private UIViewBannerSummary view;

	[SerializeField]
	private BoxCollider BtnCollider;

	private int _index;

	private bool _hold;

	private int _max = 1;

	private float _time;

	private APIResponseSystemBannerListData data;

	private Action nextCallback;

	private Action prevCallback;

	private Action changeCallback;

	public bool IsInitialized;

	private bool m_isBaseHold;

	private void Start()
	{
		BtnCollider.enabled = false;
	}

	private void Update()
	{
		// Auto-advance: shown at 20 s, it fades and calls next at 25 s, unless a fade is already
		// running.
		if (_hold && _time > 0f && !view.IsFade && Time.time - _time > 5f)
		{
			_time = 0f;
			BtnCollider.enabled = false;
			view.FadeIn();
			if (nextCallback != null)
			{
				nextCallback();
			}
		}
	}

	public void RefleshView()
	{
		_time = Time.time;
		if (view != null)
		{
			view.Refresh(false);
		}
	}

	public void Setup(int index, int max, bool hold, bool isFirst = false, Action _nextCallback = null, Action _prevCallback = null)
	{
		IsInitialized = false;
		_index = index;
		_max = max;
		_hold = hold;
		m_isBaseHold = hold;
		nextCallback = _nextCallback;
		prevCallback = _prevCallback;
		int count = masterDataManager.Instance.SystemBannerList.bannerList.Count;
		if (_index >= count)
		{
			_index = 0;
		}
		data = masterDataManager.Instance.SystemBannerList.bannerList[_index];
		if (view != null)
		{
			view.viewUpdate(_index, true, isFirst);
		}
	}

	public void ShowInit()
	{
		if (view != null)
		{
			view.FadeOut();
		}
	}

	public void Show()
	{
		// A single banner with no base hold stays put; otherwise the auto-advance timer starts.
		if (_index == 0 && _max == 1 && !m_isBaseHold)
		{
			_hold = false;
			_time = 0f;
		}
		else
		{
			_hold = true;
			_time = Time.time;
		}
		IsInitialized = true;
		BtnCollider.enabled = true;
	}

	public void Hide()
	{
		// Only a holding banner resets itself and runs the callback that SlideOut stored.
		if (_hold)
		{
			_time = 0f;
			_hold = false;
			IsInitialized = false;
			BtnCollider.enabled = false;
			if (changeCallback != null)
			{
				changeCallback();
			}
		}
	}

	public void SlideOut(bool _isRight = false, Action _callback = null)
	{
		// The timer restarts even when a running fade makes the rest of this call do nothing.
		_time = Time.time;
		if (!view.IsFade)
		{
			changeCallback = _callback;
			BtnCollider.enabled = false;
			view.FadeIn();
			if (_isRight)
			{
				if (nextCallback != null)
				{
					nextCallback();
				}
			}
			else if (prevCallback != null)
			{
				prevCallback();
			}
		}
	}

	public void OnClick_Banner()
	{
		if (data != null && !view.IsFade)
		{
			RsSingleton<UISupporter>.Instance.OnClick_BannerButton(data.bannerId, data.displayPlaceBit);
		}
	}
}
