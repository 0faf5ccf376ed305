/// <summary>
/// UIパーツ:チャット項目
/// </summary>
using UnityEngine;

public class UIPartsChatItem : MonoBehaviour
{
	[SerializeField] protected UITexture	textureUserIcon = null;	// ユーザーアイコン
	[SerializeField] protected UILabel		labelUserName = null;	// ユーザー名
	[SerializeField] protected UILabel		labelComment = null;	// コメント
	[SerializeField] protected UILabel		labelCommentTime = null;// 時刻
	[SerializeField] UITexture Texture_Stamp = null;			// チャットスタンプ
	[SerializeField] public UIButtonTween Button_DeleteComment;

	[SerializeField] UIButtonTween Button_GuildProf = null;		// 所属団員プロフページ遷移ボタン

	[SerializeField] UISprite      Sprite_GetElixer = null;     // 恵み追加か吹き出しのUISprite


	/// <summary>
	/// ギルドチャットメッセージデータ
	/// </summary>
	APISocketCallbackGuildChat _GuildChatData = null;
	/// <summary>
	/// Refreshes the item and hides the profile button only when a different object is assigned;
	/// assigning the same reference again does nothing.
	/// </summary>
	public APISocketCallbackGuildChat GuildChatData
	{
		get
		{
			return _GuildChatData;
		}
		set
		{
			if (_GuildChatData != value)
			{
				_GuildChatData = value;
				ApplyParam ();

				// ギルドチャットでは非表示
				if (Button_GuildProf)
				{
					Button_GuildProf.gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// ワールドチャットメッセージデータ
	/// </summary>
	uCommunityBbsInfoComment _WorldChatData = null;
	/// <summary>
	/// Unlike GuildChatData, this always refreshes. The profile button appears only for
	/// recruitment-thread comments.
	/// </summary>
	public uCommunityBbsInfoComment WorldChatData
	{
		get
		{
			return _WorldChatData;
		}
		set
		{
			_WorldChatData = value;
			ApplyParam ();

			// ワールドチャットは募集メッセージの場合のみ表示
			if (Button_GuildProf)
			{
				Button_GuildProf.gameObject.SetActive (value.IsOfferThreadComment);
			}
		}
	}

	/// <summary>
	/// チャットメッセージデータを反映
	/// </summary>
	void ApplyParam ()
	{
        int _userThumbnailId = 0;
		string _userName = string.Empty;
		int _messageType = (int)uCommunityBbsInfoComment.MESSAGE_TYPE.TEXT;
		string _comment = string.Empty;
		int _stampId = 0;
		string _commentTime = string.Empty;
		bool _stampGet = false;

		// Guild data wins when both are set. With neither set, the defaults give an empty text
		// message with icon ID 0.
		if (GuildChatData!=null)
		{
			_userThumbnailId = this.GuildChatData.jobAvatarId;
			_userName = GuildChatData.nickname;
			_messageType = GuildChatData.messageType;
			_comment = GuildChatData.comment;
			
			if (_messageType == (int)uCommunityBbsInfoComment.MESSAGE_TYPE.STAMP)
			{
				_stampId = GuildChatData.StampId;
			}
			_commentTime = UtilsOmega.ToTimeFormat (GuildChatData.createTime, "HH:mm");

			// Only guild messages can show the reward marker: when isReward is set, or when
			// chatFlg equals the Eigan post type.
			_stampGet = GuildChatData.isReward || GuildChatData.chatFlg == (int)uCommunityBbsInfoComment.POST_TYPE.Eigan;
		}
		else
		if (WorldChatData != null)
		{
			_userThumbnailId = WorldChatData.userData.jobData.jobAvatarId;
			_userName = WorldChatData.userData.nickname;
			_messageType = WorldChatData.messageType;
			_comment = WorldChatData.comment;
			
			if (_messageType == (int)uCommunityBbsInfoComment.MESSAGE_TYPE.STAMP)
			{
				// World stamps carry the stamp ID as the comment text; if it does not parse,
				// TryParse leaves 0.
				int.TryParse (WorldChatData.comment, out _stampId);
			}
			_commentTime = UtilsOmega.ToTimeFormat (WorldChatData.createTime, "HH:mm");
		}


		// アイコン
		if (textureUserIcon)
		{
            // The avatar texture is assigned when the asynchronous load calls back, not within
            // this method.
            RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_userThumbnailId, delegate (Texture2D tex){
				textureUserIcon.mainTexture = tex;
			});
		}


		// ユーザー名
		if (labelUserName)
		{
			labelUserName.text = _userName;
		}


		// メッセージ
		if (_messageType == (int)uCommunityBbsInfoComment.MESSAGE_TYPE.TEXT &&
			 labelComment)
		{
			// Measures the text at free size first. If it comes out wider than the original width,
			// it switches to wrapping at that width; for example, a 300-wide label holding
			// 450-wide text goes back to 300 and grows in height.
			int pWidth = labelComment.width;
			labelComment.overflowMethod = UILabel.Overflow.ResizeFreely;
			labelComment.text = _comment;
			if(labelComment.width > pWidth)
			{
				labelComment.overflowMethod = UILabel.Overflow.ResizeHeight;
				labelComment.width = pWidth;
			}
			// Labels 30 high or less move down by 10, and every call that reaches this point moves
			// the label again.
			if(labelComment.height <= 30)
			{
				RsUtil.AddLocalPosY(labelComment.transform, -10f);
			}
		}
		else
		if (_messageType == (int)uCommunityBbsInfoComment.MESSAGE_TYPE.ITEM_INFO && labelComment)
		{
			labelComment.text = _comment;
		}

		// スタンプ
		if (_messageType == (int)uCommunityBbsInfoComment.MESSAGE_TYPE.STAMP && 
			 Texture_Stamp)
		{
			RsSingleton<RsAssetManager>.Instance.LoadChatStampAsync (_stampId, delegate (Material mat) {
				Texture_Stamp.material = mat;
			});

		}


		// コメント時刻
		if (labelCommentTime)
		{
			labelCommentTime.text = _commentTime;
		}

		if (Sprite_GetElixer)
		{
			Sprite_GetElixer.gameObject.SetActive(_stampGet);
		}
	}

	/// <summary>
	/// 所属団員プロフページ遷移ボタンタップ
	/// </summary>
	void OnClick_GuildProf ()
	{
		// Only world messages carry a user ID to open.
		if (WorldChatData == null)
		{
			return;
		}

		// ターゲット団員ユーザーIDを設定
		masterDataManager.profileWork.TargetUserId = WorldChatData.userData.userId;
		UIDialogCommonProfile dialog = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile", false, delegate (int result)
			{
			},null);
	}
}
