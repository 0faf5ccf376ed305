using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 起動時のセットアップ. The master data is read from the local resources: the set-up loads it, logs
/// in, and reads the asset bundle manifest that the server names and the sizes that a download is
/// weighed against; the first start's download (StartSetUpBackground) fetches in the background the
/// bundles that the title, the opening and the tutorial's first part need, and the screenshot's setup
/// reports itself complete on the next frame.
/// </summary>
public class SetUpManager : RsSingleton<SetUpManager>
{
	/// <summary>
	/// Whether the logo screen is showing behind the setup; nothing here shows differently for it.
	/// </summary>
	public void SetBack(bool isBack)
	{
	}

	/// <summary>
	/// progress gets the percentage done, 0 to 100; finish runs once the setup is over.
	/// </summary>
	public void StartSetUp(Action<float> progress, Action finish)
	{
		RsUtil.StartCoroutineSafe(this, SetUp(progress, finish));
	}

	private IEnumerator SetUp(Action<float> progress, Action finish)
	{
		yield return masterDataManager.Instance.LoadAllMaster();
		yield return Login();
		yield return UISupporter.UpdateAssetBundle();
		yield return DownloadSizes();
		yield return Finish(progress, 100f, finish);
	}

	/// <summary>
	/// The sizes that a download is weighed against: from GameAssetDownloadMinSize on, it shows the
	/// mole game (the logo screen's first download too), from ShowAssetDownloadMinSize on, its progress.
	/// </summary>
	private IEnumerator DownloadSizes()
	{
		APIRequestDatabaseUnityConstList request = new APIRequestDatabaseUnityConstList();
		request.unityKeyList = new List<string>();
		request.unityKeyList.Add("ShowAssetDownloadMinSize");
		request.unityKeyList.Add("GameAssetDownloadMinSize");
		yield return APIAgent.Instance.AccessHiddenForever(request, delegate(uDataBaseUnityConst res)
		{
		}, delegate(APIError error)
		{
		});
	}

	/// <summary>
	/// The login, with the user's status beside it, as the tutorial's end sends them: its reply sets
	/// the login that the logo screen reads when the set-up is over, and the status the user's id,
	/// which APIAgent hands to the requests about the user's own profile and NpOAuth holds as the
	/// signed-in user (the socket's me, the own posts of the chats). A failed login shows the
	/// request's error dialog and is asked again until it succeeds.
	/// </summary>
	private IEnumerator Login()
	{
		bool loggedIn = false;
		while (!loggedIn)
		{
			bool answered = false;
			APIRequestSystemLogin login = new APIRequestSystemLogin();
			login.osType = (int)APIAgent.Instance.OsType;
			login.osVersion = Neptune.Common.NpDeviceInfo.GetOSVersion();
			login.modelName = Neptune.Common.NpDeviceInfo.GetPlatform();
			login.appVersion = 7100800.ToString();
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(login);
			requestList.AddRange(APIAgent.Instance.GetUserStatusRequestList());
			APIAgent.Instance.Access<uLogin>(requestList, delegate
			{
				APIAgent.Instance.SetUserId(masterDataManager.Instance.UserStatus.playerInfo.userId);
				Neptune.OAuth.NpOAuth.Instance.UserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
				loggedIn = true;
				answered = true;
			}, delegate
			{
				answered = true;
			});
			while (!answered)
			{
				yield return null;
			}
		}
	}

	public void StartSetUpScreenshot(Action finish)
	{
		RsUtil.StartCoroutineSafe(this, Finish(null, 0f, finish));
	}

	/// <summary>
	/// Starts the first start's download in the background: the bundles of the first load's and the
	/// initial sounds', atlases' and fonts' labels, the title's, the opening's and the tutorial's first
	/// part's (TutorialManager's own download takes the tutorial on from TUTORIAL_B), that are not yet
	/// cached. progress gets the rate done, 0 to 1, and finish runs once they came; with none to fetch
	/// the tasks are done at once and the callers go on without waiting for finish.
	/// </summary>
	public RsAssetBundleController.LoadTasks StartSetUpBackground(Action<float> progress, Action finish)
	{
		string low = PerformanceManager.isLowPerformance ? "_LOW" : string.Empty;
		string[] labels = new string[] {
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.FirstLoad),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitSE),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitAtlas),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitFont),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitTMesh),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Title),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP1) + low,
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP_PROLOGUE) + low,
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A) + low,
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A_P1) + low,
		};
		RsAssetBundleController.LoadTasks tasks = RsSingleton<RsAssetManager>.Instance.DownloadLabel(labels);
		if (tasks.MaxTasks > 0)
		{
			RsUtil.StartCoroutineSafe(this, Background(tasks, progress, finish));
		}
		return tasks;
	}

	private IEnumerator Background(RsAssetBundleController.LoadTasks tasks, Action<float> progress, Action finish)
	{
		while (!tasks.IsDone)
		{
			if (progress != null)
			{
				progress((tasks.CurrentTask + tasks.ChildProgress) / tasks.MaxTasks);
			}
			yield return null;
		}
		yield return Finish(progress, 1f, finish);
	}

	private IEnumerator Finish(Action<float> progress, float percent, Action finish)
	{
		yield return null;
		if (progress != null)
		{
			progress(percent);
		}
		if (finish != null)
		{
			finish();
		}
	}
}
