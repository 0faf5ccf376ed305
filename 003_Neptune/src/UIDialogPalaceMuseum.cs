/*
 * Opens the museum for targetUserId. A negative id fails Init at once. For the player's own id the
 * self toggle is on. Otherwise a header shows a nickname taken from UserProfile. Init then
 * requests the card museum list, the job avatar list and the ability list one after another, each
 * yielded before the next, and any error calls InitFailed. Finally it shows the first tab through
 * OnTabChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using USR;

public class UIDialogPalaceMuseum : UIDialog {

	[SerializeField] private UIDialogPalaceMuseumArmsCollection dialogArms;
	[SerializeField] private UIDialogPalaceMuseumAvatarCollection dialogAvatar;
	[SerializeField] private UIDialogPalaceMuseumMaterialCollection dialogMaterial;

	[SerializeField] private UICompositeToggle toggleMySelf;

	[SerializeField] private UILabel labelOtherName;

	/// <summary>
	/// -1 means unset, so the opener must assign a non-negative id before Init runs.
	/// </summary>
	public int targetUserId = -1;

	protected override IEnumerator Init ()
	{
		if (targetUserId < 0) {
			InitFailed();
			yield break;
		}
		if (targetUserId == masterDataManager.Instance.UserStatus.playerInfo.userId) {
			toggleMySelf.booleanValue = true;
		} else {
			toggleMySelf.booleanValue = false;
			// The nickname is wrapped in an NGUI color tag that [-] closes.
			labelOtherName.text = "[ff9900]" + masterDataManager.Instance.UserProfile.userData.nickname + "[-]の資料館";
		}

		//カードコレクションデータ
		APIRequestCardMuseumList requestCollection = new APIRequestCardMuseumList();
		requestCollection.targetUserId = targetUserId;
		// The success callbacks are empty, so the response is not read here.
		yield return APIAgent.Instance.Access<uCardMuseumList>(requestCollection,
			res => {  },
			e => { InitFailed(); });

		//アパレルコレクション
		APIRequestJobAvatarList requestApparel = new APIRequestJobAvatarList();
		requestApparel.targetUserId = targetUserId;
		yield return APIAgent.Instance.Access<uJobAvatarList>(requestApparel,
			res => { },
			error => {InitFailed(); });

		//素材コレクション
		APIRequestAbilityList requestAbility = new APIRequestAbilityList();
		requestAbility.targetUserId = targetUserId;
		yield return APIAgent.Instance.Access<uAbilityList>(requestAbility,
			res => { },
			error => {InitFailed(); });

		OnTabChange(0);
	}

	/// <summary>
	/// Hides all three sub-dialogs, then shows and initializes only the one chosen: 0 for arms, 1
	/// for avatar, 2 for material. Any other index leaves all three hidden.
	/// </summary>
	private void OnTabChange(int index)
	{
		dialogArms.gameObject.SetActive(false);
		dialogAvatar.gameObject.SetActive(false);
		dialogMaterial.gameObject.SetActive(false);
		switch (index) {
		case 0:
			dialogArms.gameObject.SetActive(true);
			dialogArms.Init();
			break;
		case 1:
			dialogAvatar.gameObject.SetActive(true);
			dialogAvatar.Init();
			break;
		case 2:
			dialogMaterial.gameObject.SetActive(true);
			dialogMaterial.Init();
			break;
		}
	}
}
