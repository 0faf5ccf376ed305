/*
 * Shows one message-board post: the author's avatar icon, nickname, post time and comment text.
 * All of it is filled from a uUserBbsData whenever a different object is assigned to UserBbsData.
 */
using UnityEngine;

public class UIViewProfileMessageItem : MonoBehaviour {
    /// <summary>
    /// アバターアイコンテクスチャ
    /// </summary>
    [SerializeField]
    private UITexture textureAvatarIcon;

    /// <summary>
    /// ユーザー名
    /// </summary>
    [SerializeField]
    private UILabel labelUserName;

    /// <summary>
    /// 投稿時間
    /// </summary>
    [SerializeField]
    private UILabel labelPostTime;

    /// <summary>
    /// メッセージ
    /// </summary>
    [SerializeField]
    private UILabel labelComment;

    private uUserBbsData _userBbsData;
    public uUserBbsData UserBbsData
    {
        get { return this._userBbsData; }
        set
        {
            // The check compares references, so reassigning the same object, even with changed
            // fields, does not redraw.
            if (this._userBbsData != value)
            {
                this._userBbsData = value;
                ApplyParam();
            }
        }
    }

    private void ApplyParam()
    {
        if (textureAvatarIcon)
        {
            // The icon is loaded asynchronously, and the texture is set only when the asset
            // manager's callback runs.
            RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(this._userBbsData.jobAvatarId, (Texture2D texture) =>
            {
                textureAvatarIcon.mainTexture = texture;
            });
        }
        if (labelUserName)
        {
            labelUserName.text = this._userBbsData.nickname;
        }
        if (labelPostTime)
        {
            // createTime is shown as the raw string, with no parsing or reformatting.
            labelPostTime.text = this._userBbsData.createTime;
        }

        if (labelComment)
        {
            labelComment.text = this._userBbsData.comment;
        }
    }
}
