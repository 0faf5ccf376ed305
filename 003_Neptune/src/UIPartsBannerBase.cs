/*
 * Shows one entry of the cached system banner list. Setup picks the entry, rejects event banners
 * while friend receipts are at their maximum, and sets the count sprite and the view. With hold
 * set, Update fades the view in 3 seconds after Show. A click forwards the banner id and place bit
 * to UISupporter.
 */
using UnityEngine;

public class UIPartsBannerBase : MonoBehaviour
{
	[SerializeField]
	private UIViewBannerSummary view;

	[SerializeField]
	private UISprite spriteCount;

	private int _index;

	private bool _hold;

	private float _time;

	public bool IsInitialized;

	private APIResponseSystemBannerListData data;

	private void Start()
	{
	}

	private void Update()
	{
		// Only with hold, meaning more than one banner: Show at 10 s triggers FadeIn once time
		// passes 13 s.
		if (_hold && _time > 0f && Time.time - _time > 3f)
		{
			_time = 0f;
			view.FadeIn();
		}
	}

	private bool IsValidate(APIResponseSystemBannerListData data)
	{
		// Event banners are rejected when the cached friend-approve info reports its receive
		// maximum.
		if (data.IsEventBanner)
		{
			APIResponseFriendApproveInfo friendApproveInfo = masterDataManager.Instance.friendApproveInfo;
			if (friendApproveInfo.IsReceiveMax)
			{
				return false;
			}
		}
		return true;
	}

	public bool Setup(int index, bool hold)
	{
		IsInitialized = false;
		_index = index;
		_hold = hold;
		int count = masterDataManager.Instance.SystemBannerList.bannerList.Count;
		// An index past the list falls back to entry 0.
		if (_index >= count)
		{
			_index = 0;
		}
		data = masterDataManager.Instance.SystemBannerList.bannerList[_index];
		if (!IsValidate(data))
		{
			return false;
		}
		if ((bool)spriteCount)
		{
			spriteCount.gameObject.SetActive(data.IsShowCount);
			int loginNum = masterDataManager.Instance.SystemBannerList.loginNum;
			// Counts down a 7-login cycle: loginNum 9 gives 7 - 2 = 5, and the result always lies
			// in 1–7. That number is the sprite name.
			int daysLeft = 7 - loginNum % 7;
			spriteCount.spriteName = daysLeft.ToString();
		}
		if (view != null)
		{
			view.viewUpdate(_index, false, false);
		}
		return true;
	}

	public void Show()
	{
		_time = Time.time;
		IsInitialized = true;
	}

	public void Hide()
	{
		IsInitialized = false;
		Object.Destroy(base.gameObject);
	}

	public void OnClick_Banner()
	{
		if (data != null && !view.IsFade)
		{
			// Pushes the timer 10 seconds ahead, so the fade fires about 13 seconds after the
			// click.
			_time = Time.time + 10f;
			RsSingleton<UISupporter>.Instance.OnClick_BannerButton(data.bannerId, data.displayPlaceBit);
		}
	}
}
