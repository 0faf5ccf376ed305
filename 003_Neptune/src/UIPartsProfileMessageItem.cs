/*
 * Holds one message entry's data in the linked summary view and, on click, opens the profile
 * dialog for the author or the target user. Entries posted by the current player get their button
 * tween callbacks cleared.
 */
using UnityEngine;

public class UIPartsProfileMessageItem : MonoBehaviour
{
	[SerializeField]
	UIViewProfileMessageItem m_summary = null;

	public uUserBbsData UserBbsData
	{
		get{return m_summary.UserBbsData;}
		set
		{
			// Null assignments are ignored, so the previous data stays.
			if(value!=null){
				m_summary.UserBbsData = value;
				if (m_summary.UserBbsData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
				{
					var tw = GetComponent<UIButtonTween>();
					if (tw)
					{
						tw.callbackMask = UIButtonTween.CallbackMask.None;
					}
				}
			}
		}
	}

	private int _messageType;

	public int MessageType {
		get{ return _messageType; }
		set{ _messageType = value; }
	}

	public bool disableProfile = false;
	
	public void OnClick_UserProfile()
	{
		if (disableProfile)
			return;
		LogHelper.Log ("OnClick_UserProfile");
		// Type 0 opens the author's profile; any other value opens the target user's.
		if (MessageType == 0) {
			masterDataManager.profileWork.TargetUserId = UserBbsData.userId;
		} else {
			masterDataManager.profileWork.TargetUserId = UserBbsData.targetUserId;
		}
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, (System.Action<int>)null, null, false);
	}
}
