/*
 * Shows one member's avatar icon and nickname, and keeps the user so that tapping the row opens
 * the single-user assist effect dialog for that user's id. SetData must run before any click,
 * because OnClick_Self reads the stored user.
 */
using UnityEngine;

public class UIPartsGVGAssistEffectMemberItem : MonoBehaviour
{
	[SerializeField]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private UILabel Label_Nickname;

	private GVGStatus.User UserStatus;

	public bool SetData(GVGStatus.User _user)
	{
		UserStatus = _user;

		if(Texture_AvatarIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_user.jobAvatarId,xTex=>{Texture_AvatarIcon.mainTexture=xTex;});
		}


		if(Label_Nickname)
		{
			Label_Nickname.text = _user.nickname;
		}

		return true;
	}

	private void OnClick_Self()
	{
		var DialogObj = RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>("Guild/UIDialogGVGAssistEffectSingle", true, null, null);
		DialogObj.TargetUserId = UserStatus.userId;
	}
}
