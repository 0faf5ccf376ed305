/*
 * Places a native NpWebView over this widget's on-screen area and relays its callbacks. Open
 * creates and sizes the view once and loads a URL with an OAuth GET header. Load reuses the
 * existing view. Close destroys it and runs automatically when the widget is disabled.
 * OnPageFinished triggers OnLoadEnd, and action events go to ActionEvent; the other callbacks only
 * log.
 */
using UnityEngine;
using System;
using Neptune.WebView;
using System.Collections.Generic;
using Neptune.OAuth;

[Serializable]
public class UIWebView : UIWidget, INpWebViewListener, INpActionListener
{
	private NpWebView webView = null;

	public bool isInitialized = false;
	public Action<string> ActionEvent = null;
	public Action OnLoadEnd;

	/// <summary>
	/// Converts world corners 0 and 2 to screen points and measures y from the top edge by
	/// subtracting from pixelHeight. Example: pixelHeight 1000 and corner 2 at y 800 give y = 200.
	/// The whole vector is divided by ResolutionManager.currentScale.
	/// </summary>
	private Vector4 rectScreenForNeptune {
		get {
			Vector4 ret = new Vector4 ();
			Vector3 left_top = anchorCamera.WorldToScreenPoint (worldCorners [0]);
			Vector3 right_bottom = anchorCamera.WorldToScreenPoint (worldCorners [2]);
			ret.x = left_top.x;
			ret.y = anchorCamera.pixelHeight - right_bottom.y;
			ret.z = right_bottom.x - left_top.x;
			ret.w = right_bottom.y - left_top.y;
			ret /= ResolutionManager.currentScale;
			return ret;
		}
	}

	public void OnActionEvent(string webEvent)
	{
		LogHelper.Log("WebEvent:"+webEvent);
		if (ActionEvent != null) {
			ActionEvent (webEvent);
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		Close ();
	}

	public void Open(string _url)
	{
		// The view is created only once per initialized period. Further Open calls are ignored
		// until Close resets the flag, so use Load to change the page.
		if(!isInitialized) {
			webView = new NpWebView();
			webView.SetHardwareAccelerated(true);
			webView.SetNpWebViewListener(gameObject, this);
			webView.SetActionListener(gameObject, this);
			Vector4 rect = rectScreenForNeptune;
			webView.ReSize(rect.x, rect.y, rect.z, rect.w);
			LogHelper.Log(rect.x +", "+ rect.y+", "+ rect.z+", "+ rect.w);
			webView.IsBound(false);
			webView.IsScroll(true);
			webView.SetBackgroundColor(49f, 49f, 49f, 1f);

			// The request header is built for a GET of this exact URL, which is why Load rebuilds
			// it for each new URL.
			Dictionary<string, string> header = NpOAuth.Instance.RequestHeaderDic ("GET", _url, null);
			webView.Open (_url, header, string.Empty);
			isInitialized = true;
		}
	}

	public void Load(string _url)
	{
		// Does nothing before Open has created the view.
		if (isInitialized) {
			Dictionary<string, string> header = NpOAuth.Instance.RequestHeaderDic ("GET", _url, null);
			webView.Open (_url, header, string.Empty);
		}
	}

	#region

	public void OnShouldOverrideUrlLoading(string url)
	{
		LogHelper.Log("OnShouldOverrideUrlLoading " + url);
	}

	public void OnPageStarted(string url)
	{
		LogHelper.Log("OnPageStarted " + url);
	}

	public void OnPageFinished(string url)
	{
		LogHelper.Log("LoadEnda" + url);
		if (OnLoadEnd != null)
			OnLoadEnd ();
	}

	public void OnReceivedError(string url)
	{
		LogHelper.Log("OnReceivedError" + url);
	}

	public void Close()
	{
		if(isInitialized)
		{
			// Clears the flag before destroying the view, so a later Open builds a new one.
			isInitialized = false;
			webView.Destroy();
		}
	}

	public void SetActive (bool _active) {
		if(isInitialized)
		{
			webView.SetActive(_active);
		}
	}

	/// <summary>
	/// Changing the widget height changes its corners, so the screen rect is recomputed and the
	/// view resized.
	/// </summary>
	public void SetHeight (int _h) {
		height = _h;
		Vector4 rect = rectScreenForNeptune;
		webView.ReSize(rect.x, rect.y, rect.z, rect.w);
	}

	#endregion

	#region

	public bool CanBack () {
		return webView.IsAccess(NpWebViewAccessType.Back);
	}

	public void BackPage () {
		webView.BackPage();
	}

	public bool CanNext () {
		return webView.IsAccess(NpWebViewAccessType.Next);
	}

	public void NextPage () {
		webView.NextPage();
	}

	#endregion
}
