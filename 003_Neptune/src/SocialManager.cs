/*
 * Opens outside apps and web pages for social sharing: an invite-complete page keyed by user code,
 * LINE with an invite message, a Twitter post intent and a mailto link. The LINE path reads the
 * message and base URL from master data, then appends a two-digit invite type code. If LINE cannot
 * be opened, an OK dialog is shown instead.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// ソーシャルマネージャー
/// </summary>
public class SocialManager
{
	const string m_twitterUrl = "http://twitter.com/intent/tweet";
	const string m_inviteCompleteUrl = "http://invite.example/InviteComplete/?userCode=";

	#region Action
	static System.Action<int> s_twitterError;
	#endregion

	public SocialManager( MonoBehaviour mono ) { }

	/// <summary>
	/// 初回接続
	/// </summary>
	public static void FirstConnect( string _userCode ) {
		LogHelper.Log( "dev_log !!!!! FirstConnect : " + m_inviteCompleteUrl+_userCode );
		// The user code is appended as is, without URL escaping.
		string url = m_inviteCompleteUrl + _userCode;
		Application.OpenURL( url );
	}


	#region Line接続

	/// <summary>
	/// LINE接続
	/// </summary>
	public static void LineConnectForInvite() {
		// Without invite data in master data nothing opens, and no dialog is shown.
		if ( masterDataManager.Instance.FriendInvitedCreateUrl == null )
			return;

		string inviteMessage		= masterDataManager.Instance.FriendInvitedCreateUrl.inviteMessage;
		string url		= getInviteUrl( SocialFriendInviteData.INVITE_TYPE.LINE );
		// The message and URL are joined with one space so they are sent as a single text.
		string unionStr	= inviteMessage + " " + url;

		_lineConnect( unionStr );
	}

	/// <summary>
	/// LINE接続
	/// </summary>
	static void _lineConnect( string text ) {
		// A false result from OpenLINEApp is treated as LINE being absent on the device.
		if ( Neptune.OpenApp.NpURL.OpenLINEApp( text ) == true ) {
		} else {
			LineError();
		}
	}

	public static void LineError() {
		UIDialogMsg.ShowDialog( string.Empty , "端末にLINEが\nインストールされていません" , UIDialog.CommandType.OK , ( int x ) => { return; } , false , UIScreen.Tag.Impotant );
	}
	#endregion

	#region Twitter接続

	/// <summary>
	/// TwitterConnect
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="url">URL</param>
	public static void TwitterConnect( string message , string url ) {
		// Message and URL are joined with no separator, then UTF-8 escaped as a whole so spaces
		// and symbols fit the text query value.
		string _message = WWW.EscapeURL( message + url , Encoding.UTF8 );
		Application.OpenURL( m_twitterUrl + "?text=" + _message );
	}
	#endregion

	#region Mail接続

	/// <summary>
	/// Mail接続
	/// </summary>
	/// <param name="addres">メールアドレス</param>
	/// <param name="mailTitle">メールタイトル</param>
	/// <param name="message">メール本文</param>
	public static void OpenMailer( string addres , string mailTitle , string message ) {
		// Subject and body are escaped, but the address goes into the mailto link unchanged.
		string _mailTitle	= WWW.EscapeURL( mailTitle	, Encoding.UTF8 );
		string _message		= WWW.EscapeURL( message	, Encoding.UTF8 );
		Application.OpenURL
		(
			System.String.Format
			(
				"mailto:{0}?subject={1}&body={2}" ,
				addres ,
				_mailTitle ,
				_message
			)
		);
	}
	#endregion

	/// <summary>
	/// 招待URLを取得
	/// </summary>
	static string getInviteUrl( SocialFriendInviteData.INVITE_TYPE type ) {
		// The enum value becomes a zero-padded two-digit suffix, so 1 gives "01". Callers must
		// have checked FriendInvitedCreateUrl for null first.
		return
			masterDataManager.Instance.FriendInvitedCreateUrl.inviteUrl +
			string.Format( "{0:D2}" , (int)type );
	}
}
