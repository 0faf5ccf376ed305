using System;
using UnityEngine;

/// <summary>
/// タイムライン・バナーからの画面遷移
/// </summary>
public static class TimelineManager
{
	/// <summary>
	/// 新着表示を消す画面
	/// </summary>
	public enum PAGE_ID
	{
		SOCIAL_TOP,
		GUILD_TOP,
		GUILD_APPLY,
		GUILD_TROPHY,
		JOB_TOP,
	}

	/// <summary>
	/// Clears the new-arrival marks of the timeline entries that lead to the page; none are kept
	/// on this device.
	/// </summary>
	public static void checkTimelineFlgDelete(PAGE_ID pageId)
	{
	}

	/// <summary>
	/// Opens the web page when there is a path; a redirect id with no page has no screen to go to
	/// here, so only the callback runs.
	/// </summary>
	public static void ReqTransitionFromIdOrWebViewPath(int redirectId, Action callback = null, string webViewPath = null)
	{
		if (!string.IsNullOrEmpty(webViewPath))
		{
			UIDialogWebView.ShowDialog(string.Empty, webViewPath, UIDialog.CommandType.OK, null);
		}
		else
		{
			Debug.Log("TimelineManager: no screen for redirect id " + redirectId);
		}
		if (callback != null)
		{
			callback();
		}
	}
}
