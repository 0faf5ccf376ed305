/*
 * Warns that an update is needed. It sets two toggles from the OS type and downloads a message
 * image while a loading dialog shows. Its buttons open outside pages, the store page, or an
 * inquiry page whose URL is fetched through an API call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Class: UpdateWarn表示用スクリーン.
/// </summary>
public class UIScreenUpdateWarn : UIScreen
{
	#region SerializeField
	/// <summary>アニメ.</summary>
	[SerializeField]
	private UICanvasWidgetBase canvas = null;

	/// <summary>メッセージ画像.</summary>
	[SerializeField]
	private UICompositeToggle Toggle_Message = null;

	/// <summary>ストアアイコン.</summary>
	[SerializeField]
	private UICompositeToggle Toggle_StoreIcon = null;

	/// <summary>メッセージ画像.</summary>
	[SerializeField]
	private UITexture MessageImage = null;
	#endregion

	/// <summary>AssetBundle.</summary>
	private RsAssetBundleController abController;

	/// <summary>
	/// Static entry point that lets callers show this screen without holding a reference to it.
	/// </summary>
	public static void ShowScreen()
	{
		RsGUIManager.ReqScreen<UIScreenUpdateWarn>("UIScreenUpdateWarn");
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		if( this.Toggle_Message )
		{
			// Toggle indices are the OS type value minus one, so an OsType of 1 selects index 0.
			this.Toggle_Message.indexValue = ((int) APIAgent.Instance.OsType) - 1;
		}

		if( this.Toggle_StoreIcon )
		{
			this.Toggle_StoreIcon.indexValue = ((int) APIAgent.Instance.OsType) - 1;
		}

		//--
		string _url = RsAssetBundleController.RemoteUrl + "versionup/versionup.png";
		UIDialogLoadingConnect.ShowDialog();
		// Polls the download each frame; the loading dialog stays up until it is done, whether it
		// succeeded or not.
		WWW _www = new WWW(_url);
		while(!_www.isDone) 
		{
			yield return null;
		}
		UIDialogLoadingConnect.HideDialog();

		//---
		if( _www.error == null && _www.texture != null)
		{
			// On an error or a missing texture, the image keeps whatever texture it already had.
			MessageImage.mainTexture = _www.texture;
		}
	}

	/// <summary>
	/// 非表示完了.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}

	/// <summary>
	/// Loコミュニティ.
	/// </summary>
	private void OnClick_Lobi()
	{
		Application.OpenURL( "http://official-site.example" );
	}

	/// <summary>
	/// GameGift.
	/// </summary>
	private void OnClick_GameGift()
	{
		Application.OpenURL( "http://official-site.example" );
	}

	/// <summary>
	/// Wiki.
	/// </summary>
	private void OnClick_Wiki()
	{
		Application.OpenURL( "http://avalon-omega.gamerch.com/" );
	}

	/// <summary>
	/// 公式サイト.
	/// </summary>
	private void OnClick_OfficialSite()
	{
		Application.OpenURL( "http://official-site.example" );
	}

	/// <summary>
	/// 配布場所.
	/// </summary>
	private void OnClick_Download()
	{
		// Opens the store page with the Android app id, whatever the device OS.
		Neptune.OpenApp.NpURL.OpenAppPageInAppStore(ConstantAddr.AppIdForAndroid());
	}

	private void OnClick_Inquiry()
	{
		var requestRequestGetCompassUrl = new APIRequestSystemGetCompassUrl();
		
		// The success handler reads the URL from masterDataManager rather than the response
		// argument and opens it only when it is set; the error handler does nothing.
		APIAgent.Instance.Access<uCompassUrl>(requestRequestGetCompassUrl
		                                      ,delegate (uCompassUrl res)
		                                      {
			
			
			if( masterDataManager.Instance.CompassUrl.compassUrl != null)
			{
				Application.OpenURL( masterDataManager.Instance.CompassUrl.compassUrl );
			}
		}
		                                      ,delegate(APIError e)
		                                      {
		}
		                                      , null, true
		                                      );
	}
}
