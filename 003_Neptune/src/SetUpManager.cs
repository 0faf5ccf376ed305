using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 起動時のセットアップ. The data is read from the local resources, so there is nothing to fetch
/// before the game starts: the set-up loads the master data and logs in, and the other setups report
/// themselves complete on the next frame.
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
		yield return Finish(progress, 100f, finish);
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
	/// Starts the downloads the game needs in the background. There are none, so the tasks are
	/// done at once and the callers go on without waiting for finish.
	/// </summary>
	public RsAssetBundleController.LoadTasks StartSetUpBackground(Action<float> progress, Action finish)
	{
		return new RsAssetBundleController.LoadTasks();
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
