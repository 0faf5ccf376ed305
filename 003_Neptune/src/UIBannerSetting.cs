/*
 * Fetches the system banner list for one display place and spawns banner prefabs under this
 * object. Update reads the static flags _kill, _refresh_trigger and _hide, which every instance
 * shares. It starts the Request coroutine on APIAgent, whose callback fills indexMax. From then on
 * Update calls CreateNew every frame, and CreateNew only spawns when this object has no children.
 * Place 2 builds one social banner per list entry and pages between them through NextBanner and
 * PrevBanner; every other place builds a single normal banner. IsInitialized reports readiness
 * from the response flag and the first spawned banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBannerSetting : MonoBehaviour
{
	[SerializeField]
	private int displayPlaceIndex;

	[SerializeField]
	private bool isLoadWait;

	[SerializeField]
	private UIWidget slideParts;

	[SerializeField]
	private BoxCollider leftCollider;

	[SerializeField]
	private BoxCollider rightCollider;

	[SerializeField]
	private UITable tablePager;

	[SerializeField]
	private UICompositeToggle togglePager;

	[SerializeField]
	private List<GameObject> goPagerList;

	/// <summary>
	/// Indexed by displayPlaceIndex, so that value must stay within 0–13 or CreateNew throws when
	/// it builds the prefab path.
	/// </summary>
	private string[] prefabTable = new string[14]
	{
		"UIPartsBannerHomeBase",
		"UIPartsBannerBase",
		"UIPartsBannerSocialBase",
		"UIPartsBannerBase",
		"UIPartsBannerCastleBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase",
		"UIPartsBannerBase"
	};

	private float beforeLoadTime;

	private int index;

	private int indexMax;

	/// <summary>
	/// Delay in seconds that Request waits before calling the API: 0 on the first call, 1 after a
	/// filled or failed response, 10 after an empty place-2 response.
	/// </summary>
	private float _time;

	/// <summary>
	/// True from Start so the first Update sends a request; the failure callback sets it again to
	/// retry.
	/// </summary>
	private bool _get;

	private static bool _set_time;

	/// <summary>
	/// Static, so Reflesh or Display on any instance makes every UIBannerSetting clear its children
	/// and request again on its next eligible Update.
	/// </summary>
	private static bool _refresh_trigger = false;

	private static bool _hide;

	private static bool _kill;

	/// <summary>
	/// Set once a response has been handled; IsInitialized needs it to report that no banners came
	/// back.
	/// </summary>
	private bool _api;

	private List<UIPartsBannerBase> _normal_banner;

	private List<UIPartsBannerSocialBase> _social_banner;

	/// <summary>
	/// Handed to only the first social banner CreateNew spawns, then cleared.
	/// </summary>
	public bool _is_first;

	/// <summary>
	/// Blocks further arrow clicks until NextBanner or PrevBanner runs and clears it.
	/// </summary>
	private bool _isClick;

	public static void Reflesh()
	{
		_kill = true;
		_refresh_trigger = true;
	}

	/// <summary>
	/// Acts only when the value changes: hiding marks children for destruction, showing calls
	/// Reflesh so the list is fetched again.
	/// </summary>
	public static bool Display
	{
		get
		{
			return !_hide;
		}
		set
		{
			if (_hide != !value)
			{
				_hide = !value;
				if (_hide)
				{
					_kill = true;
				}
				else
				{
					Reflesh();
				}
			}
		}
	}

	private void Start()
	{
		index = 0;
		indexMax = 0;
		// These are static, so starting any instance also clears the hide and kill state for every
		// other instance.
		_hide = false;
		_kill = false;
		_time = 0f;
		_get = true;
		_isClick = false;
		_normal_banner = new List<UIPartsBannerBase>();
		_social_banner = new List<UIPartsBannerSocialBase>();
		_is_first = true;
		_api = false;
	}

	private void Update()
	{
		UIScreen currentScreen = RsGUIManager.currentScreen2;
		// Normally works only while this object sits under the current screen and that screen has
		// finished initializing.
		bool canUpdate = currentScreen != null && base.transform.IsChildOf(currentScreen.transform) && currentScreen.isInitialized;
		// Place 2 and load-wait banners always update, and once more than one banner is loaded
		// they drop pending kill and refresh requests so the carousel is not torn down.
		if (displayPlaceIndex == 2 || isLoadWait)
		{
			canUpdate = true;
			if (indexMax > 1)
			{
				_kill = false;
				_refresh_trigger = false;
			}
		}
		if (canUpdate)
		{
			if (_kill)
			{
				_kill = false;
				// CreateNew rebuilds only when no children remain, so clearing them here lets the
				// banner be spawned again.
				NGUITools.DestroyChildren(base.transform);
			}
			if (_refresh_trigger || _get)
			{
				_refresh_trigger = false;
				_get = false;
				index = 0;
				indexMax = 0;
				_api = false;
				// indexMax is zeroed first, so CreateNew waits until the response callback fills
				// it. The coroutine runs on APIAgent.Instance, not on this object.
				RsUtil.StartCoroutineSafe(APIAgent.Instance, Request());
			}
			if (indexMax > 0 && !_hide)
			{
				// Runs every frame; the child-count check in CreateNew keeps it from spawning
				// again while a banner exists.
				CreateNew();
			}
		}
	}

	private void CreateNew()
	{
		if (base.transform.childCount != 0)
		{
			return;
		}
		if (displayPlaceIndex == 2)
		{
			index = 0;
			// One social prefab per cached entry. With more than one entry only entry 0 gets the
			// hold flag: for 3 entries, banner 0 gets true and banners 1 and 2 get false.
			for (int i = 0; i < masterDataManager.Instance.SystemBannerList.bannerList.Count; i++)
			{
				GameObject bannerObject = RsGUIManager.CreateUI("Banner/" + prefabTable[displayPlaceIndex], base.gameObject);
				UIPartsBannerSocialBase socialBanner = bannerObject.GetComponent<UIPartsBannerSocialBase>();
				bool isSocialButtonOn = false;
				if (indexMax > 1 && i == 0)
				{
					isSocialButtonOn = true;
				}
				socialBanner.Setup(i, indexMax, isSocialButtonOn, _is_first, NextBanner, PrevBanner);
				_social_banner.Add(socialBanner);
				if (_is_first)
				{
					_is_first = false;
				}
			}
		}
		else
		{
			if (masterDataManager.Instance.SystemBannerList == null || masterDataManager.Instance.SystemBannerList.bannerList == null || masterDataManager.Instance.SystemBannerList.bannerList.Count == 0)
			{
				return;
			}
			GameObject bannerObject = RsGUIManager.CreateUI("Banner/" + prefabTable[displayPlaceIndex], base.gameObject);
			UIPartsBannerBase banner = bannerObject.GetComponent<UIPartsBannerBase>();
			// Setup returns false for a filtered event banner; that banner is not recorded and
			// index does not advance.
			if (banner.Setup(index, indexMax > 1))
			{
				_normal_banner.Add(banner);
				// Steps index round the list so the next rebuild shows the next entry: with
				// indexMax 3 it goes 0, 1, 2, 0.
				index++;
				if (index >= indexMax)
				{
					index = 0;
				}
			}
		}
	}

	private IEnumerator Request()
	{
		// Copied into a local before the wait; the callback may change _time while the coroutine
		// waits.
		if (_time > 0f)
		{
			float tm = _time;
			yield return new WaitForSeconds(tm);
		}
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestSystemBannerList request = new APIRequestSystemBannerList();
		// One bit per place: place 2 sends 4 and place 0 sends 1.
		request.displayPlaceBit = 1 << displayPlaceIndex;
		requestList.Add(request);
		// Places 0 and 2 also fetch friend-approve info, which UIPartsBannerBase.IsValidate reads
		// to filter event banners.
		if (displayPlaceIndex == 2 || displayPlaceIndex == 0)
		{
			requestList.Add(new APIRequestFriendApproveInfo());
		}
		yield return APIAgent.Instance.AccessHidden(requestList, delegate(APIResponseSystemBannerList req)
		{
			if (req != null)
			{
				if (req.bannerList != null)
				{
					LogHelper.Log("dev_log !!!!! Banner Request End");
					if (req.bannerList.Count > 0)
					{
						// The response is stored only when nothing is cached; otherwise the list
						// already cached is the one sorted and counted below.
						if (masterDataManager.Instance.SystemBannerList == null)
						{
							masterDataManager.Instance.SystemBannerList = req;
						}
						// Highest displayPriority first: priorities 1, 5, 3 become 5, 3, 1.
						masterDataManager.Instance.SystemBannerList.bannerList.Sort((APIResponseSystemBannerListData a, APIResponseSystemBannerListData b) => b.displayPriority - a.displayPriority);
						indexMax = masterDataManager.Instance.SystemBannerList.bannerList.Count;
						index = 0;
						_time = 1f;
						_api = true;
						if (displayPlaceIndex == 2)
						{
							// Shows one pager marker per banner, starting from the first.
							if (goPagerList != null && goPagerList.Count > 0)
							{
								for (int j = 0; j < indexMax; j++)
								{
									goPagerList[j].SetActive(true);
								}
							}
							if (togglePager != null)
							{
								togglePager.indexValue = 0;
							}
							if (tablePager != null)
							{
								tablePager.repositionNow = true;
							}
							if (leftCollider != null)
							{
								leftCollider.enabled = true;
							}
							if (rightCollider != null)
							{
								rightCollider.enabled = true;
							}
							// Several banners show the slide controls; a single banner hides them.
							if (indexMax > 1)
							{
								if (slideParts != null)
								{
									slideParts.alpha = 1f;
								}
							}
							else if (slideParts != null)
							{
								slideParts.gameObject.SetActive(false);
							}
						}
					}
					else
					{
						// Nothing is spawned for an empty list. Place 2 also drops the cache and
						// makes the next request wait 10 seconds.
						indexMax = 0;
						index = 0;
						if (displayPlaceIndex == 2)
						{
							masterDataManager.Instance.SystemBannerList = null;
							_time = 10f;
							_api = true;
							if (slideParts != null)
							{
								slideParts.gameObject.SetActive(false);
							}
						}
					}
				}
				else
				{
					indexMax = 0;
					index = 0;
					if (displayPlaceIndex == 2)
					{
						masterDataManager.Instance.SystemBannerList = null;
						_time = 10f;
						_api = true;
						if (slideParts != null)
						{
							slideParts.gameObject.SetActive(false);
						}
					}
				}
			}
		}, delegate
		{
			// Failure path: Update sees _get and requests again after a 1-second wait.
			_time = 1f;
			_get = true;
		});
	}

	/// <summary>
	/// Called by the current social banner after its fade, either on timeout or from an arrow
	/// click. It wraps index over the spawned banners and moves the pager modulo indexMax, then
	/// accepts clicks again.
	/// </summary>
	private void NextBanner()
	{
		index++;
		if (index >= _social_banner.Count)
		{
			index = 0;
		}
		_social_banner[index].ShowInit();
		if (togglePager != null)
		{
			int pageIndex = togglePager.indexValue + 1;
			if (pageIndex >= indexMax)
			{
				pageIndex = 0;
			}
			togglePager.indexValue = pageIndex;
		}
		_isClick = false;
	}

	/// <summary>
	/// Mirror of NextBanner: index 0 wraps to the last banner and pager page 0 wraps to indexMax -
	/// 1.
	/// </summary>
	private void PrevBanner()
	{
		index--;
		if (index < 0)
		{
			index = _social_banner.Count - 1;
		}
		_social_banner[index].ShowInit();
		if (togglePager != null)
		{
			int pageIndex = togglePager.indexValue - 1;
			if (pageIndex < 0)
			{
				pageIndex = indexMax - 1;
			}
			togglePager.indexValue = pageIndex;
		}
		_isClick = false;
	}

	/// <summary>
	/// Place 2 is ready when its first social banner has been shown, or when the API returned no
	/// banners. Other places also need _api, and then either an empty result or a shown first
	/// normal banner.
	/// </summary>
	public bool IsInitialized()
	{
		bool result = false;
		if (displayPlaceIndex == 2)
		{
			if (_social_banner != null)
			{
				if (_social_banner.Count > 0)
				{
					result = _social_banner[0].IsInitialized;
				}
				else if (_api && indexMax == 0)
				{
					result = true;
				}
			}
			else if (_api && indexMax == 0)
			{
				result = true;
			}
		}
		else if (_api)
		{
			if (indexMax == 0)
			{
				result = true;
			}
			else if (_normal_banner != null && _normal_banner.Count > 0)
			{
				result = _normal_banner[0].IsInitialized;
			}
		}
		return result;
	}

	private void OnClick_LeftArrow()
	{
		if (!_isClick)
		{
			_isClick = true;
			if (displayPlaceIndex == 2 && index < _social_banner.Count)
			{
				// SlideOut fades out the current banner and calls PrevBanner through its callback,
				// which clears _isClick.
				_social_banner[index].SlideOut(false);
			}
		}
	}

	private void OnClick_RightArrow()
	{
		if (!_isClick)
		{
			_isClick = true;
			if (displayPlaceIndex == 2 && index < _social_banner.Count)
			{
				_social_banner[index].SlideOut(true);
			}
		}
	}

	/// <summary>
	/// Re-sorts the cached list and refreshes each existing social banner's view without spawning
	/// or destroying any.
	/// </summary>
	public void RefleshView()
	{
		if (displayPlaceIndex == 2)
		{
			if (masterDataManager.Instance.SystemBannerList != null)
			{
				masterDataManager.Instance.SystemBannerList.bannerList.Sort(delegate(APIResponseSystemBannerListData a, APIResponseSystemBannerListData b)
				{
					return b.displayPriority - a.displayPriority;
				});
			}
			for (int i = 0; i < _social_banner.Count; i++)
			{
				_social_banner[i].RefleshView();
			}
		}
	}
}
