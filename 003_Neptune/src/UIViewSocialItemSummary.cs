/*
 * Displays one social message: the sender's nickname, avatar, the time the message was posted and,
 * for YELL messages, a chat stamp. Assigning SocialItemData stores the item and redraws at once.
 */
using UnityEngine;
using System;

public class UIViewSocialItemSummary : MonoBehaviour
{
  // ------------------------------------------------------------
  [SerializeField]
  protected UITexture textureUserIcon;
  [SerializeField]
  protected UILabel labelUserName;
  [SerializeField]
  protected UILabel labelComment;
  [SerializeField]
  protected UILabel labelCommentTime;
  [SerializeField]
  private UITexture Texture_Stamp;

  uSocialMessageItem socialItemData;
  public uSocialMessageItem SocialItemData
  {
    get
    {
      return socialItemData;
    }

    set
    {
      socialItemData = value;
      ApplyParam();
    }
  }

  // ------------------------------------------------------------
  void ApplyParam()
  {
        if (SocialItemData.type == uSocialMessageItem.MessageType.YELL) {
            if (Texture_Stamp) {
                // For a YELL the message text is a numeric stamp id. Convert.ToInt32 throws a
                // FormatException if the text is not a number.
                RsSingleton<RsAssetManager>.Instance.LoadChatStampAsync (Convert.ToInt32 (SocialItemData.message),
                    (Material x) => {
                        Texture_Stamp.material = x;
                    });
            }
        }

		if ( labelUserName )
		{
			labelUserName.text = SocialItemData.nickname;
		}

        if (textureUserIcon)
        {
            RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(SocialItemData.jobAvatarId,
              (Texture2D x) =>
              {
                  textureUserIcon.mainTexture = x;
              }
            );
        }

        if(labelCommentTime){
            // DateTime.Parse uses the current culture and throws on unparseable text. Only the
            // 24-hour time of day is shown, for example "14:05:09", and the date is dropped.
            System.DateTime dt = System.DateTime.Parse(SocialItemData.createTime);
			labelCommentTime.text = dt.ToString("HH:mm:ss");
        }
	}
}
