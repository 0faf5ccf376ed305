/*
 * Writes a string to the Android system clipboard from Unity through the Java bridge. It reads the
 * running activity from UnityPlayer, takes the major version from the SystemInfo OS string, and
 * picks one of two clipboard calls by that number. Both calls run inside runOnUiThread.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Neptune.ClipBoard
{
	/// <summary>
	/// ネプチューン クリップボード/Android
	/// </summary>
	public class NpClipBoardAndroid
	{
		/// <summary>コンストラクタ</summary>
		public NpClipBoardAndroid ()
		{

		}

		/// <summary>保存</summary>
		static public void Save( string data , string fileName = "" )
		{
			//-----------------------
			//	実行環境取得
			//-----------------------
			AndroidJavaClass	_currentActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject	_activity = _currentActivity.GetStatic<AndroidJavaObject>("currentActivity");
			String				_os = SystemInfo.operatingSystem;

			//-----------------------
			//	OS情報文字列補正
			//-----------------------
			_os  = _os.Split( '/' )[ 0 ].Trim();
			// Worked example: "Android OS 10 / API-29" becomes "Android OS 10" after the '/' split
			// and is unchanged by the '.' split, so its last space-separated token, "10", is
			// parsed; a non-numeric last token makes int.Parse throw before anything is written.
			_os  = _os.Split( '.' )[ 0 ];
			var	 _osNo = _os.Split( ' ' );
			_os = _osNo[ _osNo.Length - 1 ];
			int  _versionNo = int.Parse(_os);// Androidバージョン情報

				// A major version below 3 takes the setText branch; 3 and above wraps the text in
				// a ClipData labelled "simple text" and calls setPrimaryClip.
				if( 3 > _versionNo ) {
				//---------------------
				//	クリップボード保存
				//---------------------
				_activity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
						{
							AndroidJavaObject		_clipboard = _activity.Call<AndroidJavaObject>( "getSystemService", "clipboard" );
							_clipboard.Call( "setText" , data );
						}));
				}
				else {
			//---------------------
			//	クリップボード保存
			//---------------------
			_activity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
					{
						AndroidJavaObject			_clipboard = _activity.Call<AndroidJavaObject>( "getSystemService", "clipboard" );
						AndroidJavaClass			_clipDataClass = new AndroidJavaClass ("android.content.ClipData");
						AndroidJavaObject			_dataObject = _clipDataClass.CallStatic<AndroidJavaObject>( "newPlainText", "simple text", data );
						 
						_clipboard.Call( "setPrimaryClip" , _dataObject );
					}));
			}

		}

	}
}
