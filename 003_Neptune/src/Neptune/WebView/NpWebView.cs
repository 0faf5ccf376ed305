using System.Collections.Generic;
using UnityEngine;

namespace Neptune.WebView
{
	/// <summary>
	/// 画面上に重ねる WebView. There is no native view here: a page opens blank at once, and
	/// there is no history to move through.
	/// </summary>
	public class NpWebView
	{
		private INpWebViewListener listener;

		public void SetHardwareAccelerated(bool enable)
		{
		}

		public void SetNpWebViewListener(GameObject gameObject, INpWebViewListener listener)
		{
			this.listener = listener;
		}

		public void SetActionListener(GameObject gameObject, INpActionListener listener)
		{
		}

		public void ReSize(float x, float y, float width, float height)
		{
		}

		public void IsBound(bool bound)
		{
		}

		public void IsScroll(bool scroll)
		{
		}

		public void SetBackgroundColor(float r, float g, float b, float a)
		{
		}

		public void Open(string url, Dictionary<string, string> header, string postData)
		{
			UnityEngine.Debug.Log("NpWebView Open " + url);
			if (listener != null)
			{
				listener.OnPageStarted(url);
				listener.OnPageFinished(url);
			}
		}

		public void SetActive(bool active)
		{
		}

		public bool IsAccess(NpWebViewAccessType type)
		{
			return false;
		}

		public void BackPage()
		{
		}

		public void NextPage()
		{
		}

		public void Destroy()
		{
			listener = null;
		}
	}
}
