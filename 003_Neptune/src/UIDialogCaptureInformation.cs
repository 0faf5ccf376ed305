/*
 * Shows the information banners. Init hides the shared banner display, requests banners for
 * display place 4096, and on success builds one scrollable, tappable entry per banner before
 * letting the canvas animate in. OnShown fades the canvas in and ends the UISupporter auto-play
 * that Init started. The back button fades out, restores the banner display and then closes the
 * dialog. Taps pass the m_isClick guard on their way to UISupporter, whose success and failure
 * callbacks clear it; co_WaitOpenURL marks a banner as seen or rewarded, waits for any reward
 * notice, saves, then opens the banner's URL.
 */
#pragma warning disable 109, 162, 168, 183, 219

using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Neptune.Flow;
using Neptune.Sound;
using Neptune.Common;

/// <summary>
/// ゲームサーバー情報ダイアログ
/// </summary>
public partial class UIDialogCaptureInformation : UIDialog
{
	/// <summary>
	/// バナー部分の基底
	/// </summary>
	[SerializeField]
	private GameObject bannerBase	= null;
	/// <summary>
	/// バナー部分のグリッド
	/// </summary>
	[SerializeField]
	private UIGrid bannerGrid		= null;
	/// <summary>
	/// バナー部分のスクロールビュー
	/// </summary>
	[SerializeField]
	private UIScrollView bannerScroll	= null;
	/// <summary>
	/// CanvasIn/Out制御
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas	= null;


	public System.Action	Callback	= null;

	/// <summary>
	/// Filled by cbSuccessForAPI; it stays null when the request fails, and CreateBannerList then
	/// adds nothing.
	/// </summary>
	private List<APIResponseSystemBannerListData>	m_bannerList	= null;

	private bool	m_isInit	= false;
	/// <summary>
	/// Set while a banner tap is being handled so that further taps are ignored until a UISupporter
	/// callback or co_WaitOpenURL clears it.
	/// </summary>
	private bool	m_isClick	= false;

	protected override IEnumerator Init()
	{
		// Hidden here and set back to true only in FadeOut, after the fade-out has finished.
		UIBannerSetting.Display = false;
		// Paired with FinishAutoPlay in StartInitAnim, which runs once the fade-in completes.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		m_isInit = false;
		m_isClick = false;
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestSystemBannerList request = new APIRequestSystemBannerList();
		//「情報」の番号は「4096」
		request.displayPlaceBit = 4096;
		requestList.Add(request);
		bool isSuccess = false;
		bool isFailed = false;

		// The callbacks only set flags; the branch below runs after Access finishes and picks its
		// path from them.
		yield return APIAgent.Instance.Access<APIResponseSystemBannerList>
		(
			requestList,
			(res) =>
			{
				cbSuccessForAPI();
				isSuccess = true;
			},
			(error) =>
			{
				cbErrorForAPI(error);
				isFailed = true;
			}
		);
		// On failure the coroutine ends after InitFailed without calling CanvasIn. If neither
		// callback set a flag, it falls through to CanvasIn with no banners built.
		if (isSuccess)
		{
			yield return RsUtil.StartCoroutineSafe(this, CreateBannerList());
		}
		else if (isFailed)
		{
			yield break;
		}

		// アニメーション可能に
		canvas.CanvasIn();

		yield break;
	}
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}


	void cbSuccessForAPI()
	{
		// マスターの順番に並び替えて返す
		m_bannerList = masterDataManager.Instance.SystemBannerList.bannerList.OrderBy(x => x.displayPriority).ToList();
		LogHelper.Log(">@>@>@>@> total : " + m_bannerList.Count);
	}
	void cbErrorForAPI(APIError error)
	{
		InitFailed();
	}


	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// The base back handling runs only after the fade-out completes, so the dialog closes
		// after the animation.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		UIBannerSetting.Display = true;
		base.OnClick_BackButton();
	}

	/// <summary>
	/// One copy of bannerBase per banner, in m_bannerList order, under bannerGrid. A tap on a copy
	/// goes to OnClick_BannerButton with that banner's id and web view path.
	/// </summary>
	private IEnumerator CreateBannerList()
	{
		if (m_bannerList == null)
		{
			yield break;
		}
		foreach (APIResponseSystemBannerListData data in m_bannerList)
		{
			// Each copy of the bannerBase template is parented under the grid and then activated
			// explicitly.
			GameObject bannerObj = NGUITools.AddChild(bannerGrid.gameObject, bannerBase);
			bannerObj.SetActive(true);
			UIDragScrollView drag = bannerObj.GetComponentInChildren<UIDragScrollView>();
			if (drag != null)
			{
				// Lets a drag that starts on a banner scroll the shared bannerScroll.
				drag.scrollView = bannerScroll;
			}
			UITexture texture = bannerObj.GetComponentInChildren<UITexture>();
			if (texture != null)
			{
				// The material arrives later, so the callback re-checks texture in case the banner
				// object was destroyed in the meantime.
				RsSingleton<RsAssetManager>.Instance.LoadEventBannerAsync(data.bannerId, (Material x) => { if (texture != null) texture.material = x; });
			}
			UIButtonTween button = bannerObj.GetComponentInChildren<UIButtonTween>();
			if (button != null)
			{
				// Copied into locals so that each button's delegate keeps this banner's own id and
				// path.
				int bannerId = data.bannerId;
				string path = data.webViewPath;
				button.CallbackOnClick.Add(new EventDelegate(() => OnClick_BannerButton(bannerId, path)));
			}
			// Creates one banner per frame; the grid is laid out only once, after all banners are
			// added.
			yield return null;
		}
		bannerGrid.Reposition();
	}

	void OnClick_BannerButton(int _bannerId, string openUrlPath)
	{
		// Drops repeat taps while an earlier one is still being handled.
		if (m_isClick)
			return;
		m_isClick = true;
		// 4096 matches the display place used in Init's request.
		RsSingleton<UISupporter>.Instance.OnClick_BannerButton(_bannerId, 4096,
															   _success: () =>
		{
			// A success also releases the guard, so the same banner can be tapped again.
			m_isClick = false;
		},
	// API取得に失敗時
		_failure: () =>
		{
			// 通信に失敗したってことはクリックされてない扱いなので
			// クリックフラグフォルスしてボタンを戻す
			m_isClick = false;
		});
	}

	private IEnumerator co_WaitOpenURL(int _bannerId, string openUrlPath)
	{
		#region モニター系処理( 旧 )
		// The saved flags are true once set, so _isNew and _isReward are true only for banners not
		// yet marked.
		bool _isNew			= !RsSingleton<SaveDataManager>.Instance.GetNewEventBannerFlag(_bannerId);
		bool _isReward		= !RsSingleton<SaveDataManager>.Instance.GetRewardEventBannerFlag(_bannerId);
		int _monitorId		= 0;
		LogHelper.Log(">@>@>@>@> _isNew : " + _isNew);
		LogHelper.Log(">@>@>@>@> _isReward : " + _isReward);
		// Only a banner with a "firstClick" monitor whose MonitorValue equals its id can be new or
		// rewarded. Without one, both flags are cleared and the URL opens without waiting.
		MonitorData _Monitor	= masterDataManager.Instance.MasterMonitorList.Find(x => (x.Name == "firstClick" && x.MonitorValue == _bannerId));
		if(_Monitor != null)
		{
			_monitorId	= _Monitor.MonitorId;
		} else {
			_isNew		= false;
			_isReward	= false;
		}

		// Despite its prefix this is a local. Only the reward path sets it to false, until the
		// server reply or the notice dialog releases it.
		bool	m_isWaitNext	= true;
		if( _isReward )
		{
			m_isWaitNext = false;

			// サーバーに通知
			APIRequestSystemUserMonitor _request = new APIRequestSystemUserMonitor();
			_request.monitorId = _monitorId;
			APIAgent.Instance.AccessHidden<uUserMonitor>(
					_request,
					(uUserMonitor res) =>
					{
						if(res != null)
						{
							// With monitoringFlg 1 the wait is released only by the notice's
							// callback, so the URL opens after the notice closes.
							if(res.monitoringFlg == 1) // ご褒美受け取り
							{
								string _dialogMsg = "報酬";
								int cnt = 0;
								var _max = res.rewardList.rewardList.Count;
								bool _line = _max > 1;
								foreach(uUserMonitorRewardData _reward in res.rewardList.rewardList)
								{
									_dialogMsg = _reward.GetRewardNameWithNum();
									if (_line && cnt < _max - 1)
									{
										_dialogMsg += "\n";
									}
									cnt++;
								}

								// ダイアログ表示
								UIDialogNotice _dialog	= RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
								// callback releases the wait once the notice closes itself.
								_dialog.Boot(
									type				: UIDialogNotice.TYPE.MESSAGE_AUTO,
									message				: _dialogMsg + "が\nプレゼントボックスへ送られました",
									callback			: () =>
									{
										m_isWaitNext	= true;
									}
								);
							}
							else
							{
								m_isWaitNext = true;
							}
						}
						else
						{
							m_isWaitNext = true;
						}

						// 住民側の処理を停止させる為にバナーIDをリセット
						masterDataManager.eventWork.TapBannerId = 0;
						// 既読フラグ付け
						RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
						RsSingleton<SaveDataManager>.Instance.SetRewardEventBannerFlag(_bannerId, true);
					},
					(APIError e) =>
					{
						// A failed call releases the wait without setting the saved flags, so the
						// reward is requested again on the next tap.
						m_isWaitNext = true;
					}
				);

		}
		else if( _isNew )
		{
			// 既読フラグ付け
			RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
			m_isWaitNext = true;
		}
		else
		{
			m_isWaitNext = true;
		}
		#endregion

		// Polls once per frame until the wait is released.
		while (!m_isWaitNext)
		{
			yield return null;
		}
		// Saves the flags set above before the app opens the URL.
		RsSingleton<SaveDataManager>.Instance.Save();
		yield return null;
		Application.OpenURL(openUrlPath);
		yield return new WaitForSeconds(0.1f);
		// Clears the tap guard 0.1 s after the URL is opened.
		m_isClick		= false;
	}
}
