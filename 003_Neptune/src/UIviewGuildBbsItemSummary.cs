/*
 * Displays one board post: the poster's avatar, name, message and post time. Assigning a
 * ChatItemData that differs from the current one redraws the item at once. ChatId only stores the
 * id and triggers nothing.
 */
using UnityEngine;

public class UIViewGuildBbsItemSummary : MonoBehaviour
{
	// 掲示板アイテム画像アイコン
	[SerializeField]
	protected	UITexture	textureUserIcon;
	// チーム名
	[SerializeField]
	protected	UILabel		labelUserName;
	// コメント
	[SerializeField]
	protected	UILabel		labelComment;
	// 投稿時間
	[SerializeField]
	protected	UILabel		labelCommentTime;

		// 掲示板idデータ読み取り用
	private int				_id;

		// 掲示板データ読み取り用
	private GuildChatData	_ChatItemData;

	/** ユニークID プロパティ. */
	public int ChatId
	{
		get
		{
			return _id;
		}
		set
		{
			// Only stores the id; unlike ChatItemData, it does not redraw.
			if ( _id != value )
			{
				_id = value;
			}
		}
	}

	public GuildChatData ChatItemData
	{
		get
		{
			return _ChatItemData;
		}
		set
		{
			// Assigning the same reference again skips the redraw.
			if ( _ChatItemData != value )
			{
				_ChatItemData = value;

				// 自動で反映
				ApplyParam();
			}
		}
	}
	
	// Use this for initialization
	protected void Start ()
	{
	}
	
	// Update is called once per frame
	protected void Update ()
	{
	}

	/// <summary>
	/// Reads fields from _ChatItemData without a null check, so ChatItemData must be non-null
	/// whenever this runs.
	/// </summary>
	private void ApplyParam()
	{
		LogHelper.Log("UIViewGuildChatItemSummary ApplyParam");

		if( textureUserIcon )
		{
			// A userIconId of 7 loads "Images/Avater/Avater_7"; a missing resource leaves the icon
			// with a null texture.
			string path = "Images/Avater/Avater_" + _ChatItemData.userIconId;
			Texture2D texture = Resources.Load(path, typeof(Texture2D)) as Texture2D;
			textureUserIcon.mainTexture = texture;
		}
		
		if( labelUserName )
		{
			labelUserName.text   = _ChatItemData.userName;
		}

		if( labelComment )
		{
			labelComment.text = _ChatItemData.message;
		}

		if( labelCommentTime )
		{
			labelCommentTime.text = _ChatItemData.postTime;
		}
	}
}
