/*
 * Shows one candidate helper for a raid boss: level, nickname, last login, avatar, and friend and
 * member icons. Assigning AssistUserData stores the record and redraws at once. Assigning null
 * keeps whatever was displayed before.
 */
using UnityEngine;

public class UIViewRaidSupportSummary : MonoBehaviour {
	[SerializeField]
	public UITexture		textureUserIcon;
	[SerializeField]
	private UILabel 		Label_Rank;
	[SerializeField]
	private UILabel 		Label_UserName;
	[SerializeField]
	private UILabel 		Label_PowerNum;
	[SerializeField]
	private UILabel 		Label_LeagueName;
	[SerializeField]
	private UILabel 		Label_LastLogin;
	[SerializeField]
	private UICompositeToggle Obj_FriendIcon;
	[SerializeField]
	private UICompositeToggle Obj_MemberIcon;
	[SerializeField]
	private UITable Table_Icon;

	private uRaidbossAssistUserListData assistUserData;


	// ------------------------------------------------------------
	public uRaidbossAssistUserListData AssistUserData {
		get {
			return assistUserData;
		}
		set {
			assistUserData = value;
			ApplyParam ();
		}
	}

	// ------------------------------------------------------------
	private void ApplyParam()
	{
		// A null record leaves every widget as it was, so an earlier user's details stay on
		// screen.
		if (assistUserData == null) {
			return;
		}

		if (Label_Rank) {
			Label_Rank.text = string.Format ("{0}", assistUserData.level);
		}

		if (Label_UserName) {
			Label_UserName.text = string.Format ("{0}",assistUserData.nickname);
		}

		if (Label_PowerNum) {
			int RandomPower = UnityEngine.Random.Range (100000, 1000000);
			Label_PowerNum.text = "[ffff00]" + string.Format("{0:#,0}",RandomPower);
		}

		if (Label_LeagueName) {
			Label_LeagueName.text = "超級騎士";
		}

		if (Label_LastLogin) {
			Label_LastLogin.text = string.Format ("{0}", assistUserData.loginTime);
		}

		// The avatar is requested only when job data exists; otherwise the icon texture is left
		// unchanged.
		if (textureUserIcon && assistUserData.jobData != null ) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(assistUserData.jobData.jobAvatarId,
				(Texture2D x) => {
				textureUserIcon.mainTexture = x;
			});
		}

		if(Obj_FriendIcon){
			Obj_FriendIcon.booleanValue = assistUserData.isFriend;
		}

		if (Obj_MemberIcon) {
			Obj_MemberIcon.booleanValue = assistUserData.isMember;
		}

		if (Table_Icon) {
			// Asks the NGUI table to lay out its children again after the friend and member
			// toggles may have changed.
			Table_Icon.repositionNow = true;
		}
	}
}
