/*
 * On awake it sends user status, an optional login bonus, my-page and const-list requests as one
 * hidden batch, and starts separate my-page loads that set UISupporter flags. Init waits for that
 * batch. On error it calls InitFailed. When no bonus exists it goes to my page and calls
 * InitFailed. Otherwise it pools the bonus prefabs. Once shown, ShowNoticeLoginBonus runs in
 * order: the tutorial-entry dialog, the campaign canvas until OnCall_FinishCampaign is called, the
 * day-specific bonus dialog, and finally GoToMyPage. OnDestroy releases the prefabs Init pooled.
 */
using System.Collections;
using System.Collections.Generic;

public class UIScreenLoginBonus : UIScreen
{
	private bool wwwFinish;

	private bool wwwError;

	private bool isExistCampaign;

	private bool isFinishCampaign;

	protected override void OnAwake()
	{
		base.OnAwake();
		// Defaults to cancelled. It is cleared only when the access history allows a LOGIN_BONUS
		// access now, and that access is then recorded with InsertForTime before the request is
		// added.
		UISupporter.IsLoginBonusCancel = true;
		UISupporter.IsMypageLoad = false;
		UISupporter.IsMypageFlavorLoad = false;
		wwwFinish = false;
		wwwError = false;
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestUserStatus());
		if (APIAgent.InstanceHistory.IsAccessUpdateForTime(APIAgentAccessHistory.ID.LOGIN_BONUS))
		{
			UISupporter.IsLoginBonusCancel = false;
			APIAgent.InstanceHistory.InsertForTime(APIAgentAccessHistory.ID.LOGIN_BONUS);
			list.Add(new APIRequestUserLoginBonus());
		}
		APIRequestUserMypage apiObject = new APIRequestUserMypage();
		list.Add(apiObject);
		APIRequestDatabaseUnityConstList constListRequest = new APIRequestDatabaseUnityConstList();
		constListRequest.unityKeyList = new List<string>();
		constListRequest.unityKeyList.Add("loginBonusBlueCrystalList");
		constListRequest.unityKeyList.Add("weeklyLoginBonusFlag");
		list.Add(constListRequest);
		// Both callbacks set wwwFinish, so Init's wait loop ends either way; wwwError tells Init
		// which case happened.
		APIAgent.Instance.AccessHidden<uUserStatus>(list, delegate
		{
			wwwFinish = true;
		}, delegate
		{
			wwwFinish = true;
			wwwError = true;
		});
		// Does the full my-page load when the MYPAGE_ALL history allows it, otherwise the
		// flavor-only basis load. Success sets IsMypageLoad, and failures leave it false as set
		// above.
		if (APIAgent.InstanceHistory.IsAccessUpdateForTime(APIAgentAccessHistory.ID.MYPAGE_ALL))
		{
			APIAgent.InstanceHistory.InsertForTime(APIAgentAccessHistory.ID.MYPAGE_ALL);
			APIAgent.Instance.AccessBasisMyPageAll(delegate
			{
				UISupporter.IsMypageLoad = true;
			}, delegate
			{
			});
		}
		else
		{
			APIAgent.Instance.AccessBasisMyPageFlavor(delegate
			{
				UISupporter.IsMypageLoad = true;
			}, delegate
			{
			});
		}
		APIAgent.Instance.AccessMyPageFlavor(delegate
		{
			UISupporter.IsMypageFlavorLoad = true;
		}, delegate
		{
		});
	}

	protected override IEnumerator Init()
	{
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001, 1f, isForce: true);
		UIDialogLoadingConnect.SetIgnoreHide(isIgnoreHide: true);
		while (!wwwFinish)
		{
			yield return null;
		}
		if (wwwError)
		{
			InitFailed();
			yield break;
		}
		// No bonus to show: GoToMyPage requests the my-page screen, then InitFailed is called and
		// Init ends without pooling anything.
		if (!UISupporter.IsExistLoginBonus)
		{
			GoToMyPage();
			InitFailed();
			yield break;
		}
		UIDialogLoadingConnect.SetForceHide();
		List<int> list = UILoginBonus.GetCampainPlayLoginIdList();
		// Kept so OnDestroy releases the campaign prefab only when it was pooled here.
		isExistCampaign = list.Count > 0;
		if (isExistCampaign)
		{
			RsGUIManager.PoolPrefabUI<UIPartsLoginBonusCampaign>("LoginBonus/UIPartsLoginBonusCampaign");
		}
		RsGUIManager.PoolPrefabUI<UICanvasLoginBonusNormal>("LoginBonus/UICanvasLoginBonusNormal");
		RsGUIManager.PoolPrefabUI<UICanvasLoginBonusTrailer>("LoginBonus/UICanvasLoginBonusTrailer");
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, ShowNoticeLoginBonus());
	}

	/// <summary>
	/// Releases the prefabs pooled in Init, the campaign one only if isExistCampaign was set.
	/// AvatarUtil's cache is cleared only when its instance exists.
	/// </summary>
	protected override void OnDestroy()
	{
		AnimatorManager.ClearCacheObject();
		if ((bool)RsSingleton<AvatarUtil>.Instance)
		{
			RsSingleton<AvatarUtil>.Instance.ClearCache();
		}
		if (isExistCampaign)
		{
			RsGUIManager.ReleasePrefabUI("LoginBonus/UIPartsLoginBonusCampaign");
		}
		RsGUIManager.ReleasePrefabUI("LoginBonus/UICanvasLoginBonusNormal");
		RsGUIManager.ReleasePrefabUI("LoginBonus/UICanvasLoginBonusTrailer");
		base.OnDestroy();
	}

	private void GoToMyPage()
	{
		// Reports the bonus as received only if one existed. Both the success and failure results
		// are ignored, and the my-page screen is requested regardless.
		if (UISupporter.IsExistLoginBonus)
		{
			APIRequestUserReceivedLoginBonus apiObject = new APIRequestUserReceivedLoginBonus();
			APIAgent.Instance.AccessHidden<uUserReceivedLoginBonus>(apiObject, delegate
			{
			}, delegate
			{
			});
		}
		System.Action<UIScreenMyPage> action = delegate
		{
		};
		RsGUIManager.ReqScreen<UIScreenMyPage>("UIScreenMyPage", true, false, false, action);
	}

	private IEnumerator ShowNoticeLoginBonus()
	{
		bool isFinish = false;
		// On tutorial entry, waits until the Avalon dialog's callback sets isFinish, then clears
		// the flag so this dialog shows once.
		if (UISupporter.IsTutorialEntry)
		{
			UIDialogLoginBonus_Avalon_01 avalonDialog = RsGUIManager.ReqDialog<UIDialogLoginBonus_Avalon_01>("LoginBonus/UIDialogLoginBonus_Avalon_01", true, delegate
			{
				isFinish = true;
			});
			while (!isFinish)
			{
				yield return null;
			}
			UISupporter.IsTutorialEntry = false;
		}
		List<int> playLoginIds = UILoginBonus.GetCampainPlayLoginIdList();
		// The campaign canvas is created under this screen and given this screen and the IDs. It
		// is then waited on until OnCall_FinishCampaign sets isFinishCampaign, and destroyed
		// afterwards.
		if (playLoginIds.Count > 0)
		{
			isFinishCampaign = false;
			UIPartsLoginBonusCampaign canvas = RsGUIManager.CreateUI<UIPartsLoginBonusCampaign>("LoginBonus/UIPartsLoginBonusCampaign", base.gameObject);
			canvas.Boot(this, playLoginIds);
			canvas.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
			while (!isFinishCampaign)
			{
				yield return null;
			}
			canvas.CanvasOut();
			UnityEngine.Object.Destroy(canvas.gameObject);
		}
		// isFinish is reused for the bonus dialog, so it is reset after the tutorial dialog may
		// have set it.
		isFinish = false;
		string dialogName = GetDialogName();
		UIDialogLoginBonus dialog = RsGUIManager.ReqDialogWithTag<UIDialogLoginBonus>(dialogName, true, delegate
		{
			isFinish = true;
		});
		while (!isFinish)
		{
			yield return null;
		}
		GoToMyPage();
	}

	/// <summary>
	/// Maps UILoginBonus.GetNowScene to a dialog prefab path; any scene other than FIRST, SECOND
	/// and WITH_15DAYS gets the normal dialog.
	/// </summary>
	private string GetDialogName()
	{
		switch (UILoginBonus.GetNowScene())
		{
		case UILoginBonus.SCENE.FIRST:
			return "LoginBonus/UIDialogLoginBonusFirst";
		case UILoginBonus.SCENE.SECOND:
			return "LoginBonus/UIDialogLoginBonus2Day";
		case UILoginBonus.SCENE.WITH_15DAYS:
			return "LoginBonus/UIDialogLoginBonusWith15Days";
		default:
			return "LoginBonus/UIDialogLoginBonusNormal";
		}
	}

	/// <summary>
	/// Ends the campaign wait loop in ShowNoticeLoginBonus; the canvas receives this screen through
	/// Boot.
	/// </summary>
	public void OnCall_FinishCampaign()
	{
		isFinishCampaign = true;
	}
}
