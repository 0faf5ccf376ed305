/*
 * Shows one entry of a friend's action history: nickname, time, message, avatar, a NEW marker and
 * a yell toggle. Assigning ActionData redraws the row through ApplyParam. The yell click sends a
 * request; on success the player's daily greet count goes down and the toggle turns off. A
 * thumbnail click opens the poster's profile unless the post is the player's own.
 */
using System;
using UnityEngine;

public class UIPartsFriendTrend : MonoBehaviour
{
	/*
	 * Textの参照
	 * メンバ参照
	 */
	[SerializeField]
	private UILabel labelUserName;
	[SerializeField]
	private UILabel labelTrendTime;
	[SerializeField]
	private UILabel labelTrendDetail;
	[SerializeField]
	private UITexture textureUserIcon;        // ユーザーIcon
	[SerializeField]
	private GameObject m_objNew;
	public UICompactToggle toggleYellButton;		// イエルボタン

	private uFriendActionHistoryData _actionData;	// 行動ログデータ
	public  uFriendActionHistoryData ActionData {
		get {
			return _actionData;
		}
		set {
			if( _actionData != value )
			{
				_actionData = value;
			}

			// ApplyParam runs even when the same object is assigned again, so setting ActionData
			// twice redraws the row from its current fields.
			ApplyParam();
		}
	}

	private enum NewPlg : int
	{
		OLD = 0,
		NEW = 1,
	}

	public void ApplyParam()
	{
		labelUserName.text = _actionData.nickname;
		// DateTime.Parse throws if createTime is not a parseable date string, and then the
		// message, icon, marker and toggle below are not updated.
		labelTrendTime.text = UISupporter.GetDateStringFull( DateTime.Parse(_actionData.createTime) );
		labelTrendDetail.text = _actionData.message;
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync
		(
			_actionData.jobAvatarId,
			(x)=>
			{
				textureUserIcon.mainTexture = x ;
			}
		);

		// A newFlg of 1 shows the NEW marker; any other value hides it.
		if( (NewPlg)_actionData.newFlg == NewPlg.NEW )
		{
			// NEWの表示
			m_objNew.gameObject.SetActive(true);
		}
		else
		{
			// NEWの非表示
			m_objNew.gameObject.SetActive(false);
		}

		// イエルボタンの表示
		if( _actionData.isGreet == 1 )
		{
			toggleYellButton.actived = true;
		}
		else
		{
			toggleYellButton.actived = false;
		}
	}
	
	// エールを送る
	private void OnClick_YellButton()
	{
		// The request carries only the row's userId. The error handler does nothing, so a failed
		// send leaves the toggle and the greet count as they were.
		APIRequestUserAreSend request = new APIRequestUserAreSend();
		request.targetUserId	= _actionData.userId;
		APIAgent.Instance.Access<APIResponseBase>( request as APIRequestBase
		                                          ,(res)=>
		                                          {
			cbSuccessForUserAreSend( );
		}
		                                          ,(e)=>
		                                          {
			cbErrorForUserAreSend( );
		}
		);
	}

	// エールに成功したら呼ばれます
	void cbSuccessForUserAreSend()
	{
		// コンファームを上げた状態にする
		masterDataManager.Instance.Mypage.userInfo.todayGreetCnt--;

		// トグルを殺す
		toggleYellButton.actived = false;

		// OKダイアログ
		UIDialogMsg.ShowDialog( string.Empty , "エールを送りました", UIDialog.CommandType.OK, (ret) => { });
	}

	// エールに失敗したら呼ばれます
	void cbErrorForUserAreSend( )
	{
	}
	
	// サムネイルをクリック
	private void OnClick_Thumb()
	{
		// 自分の投稿文章だった場合何もしません
		if( _actionData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId )
		{
			return ;
		}

		// プロフィールリクエスト
		masterDataManager.profileWork.TargetUserId = _actionData.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}
}
