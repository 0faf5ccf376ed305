/*
 * Gacha avatar list item that passes SetData and StartAnim straight to the base class and adds a
 * handler that opens the avatar detail dialog, filled with this item's avatar id, card id and
 * owned flag.
 */
using System.Collections;
using UnityEngine;

public class UIPartsGachaAvatarItem : UIPartsGachaAvatarItemBase
{
	public override IEnumerator SetData(int _cardSeriesId, int _avatarId, bool _got, bool isShowTypeBonus, bool isCardSeriesId = true)
	{
		return base.SetData(_cardSeriesId, _avatarId, _got, isShowTypeBonus, isCardSeriesId);
	}

	public override void StartAnim()
	{
		base.StartAnim();
	}

	private void OnClick_AvatarDetail()
	{
		UIDialogGachaAvatarDetail uidialogGachaAvatarDetail = RsGUIManager.ReqDialog<UIDialogGachaAvatarDetail>("Gacha/UIDialogGachaAvatarDetail", true, null, null);
		// The dialog's fields are set only when ReqDialog returned an instance.
		if (uidialogGachaAvatarDetail != null)
		{
			uidialogGachaAvatarDetail.AvatarId = this.AvatarId;
			// CardId is only assigned by a SetData call made with isCardSeriesId false; otherwise
			// it keeps its earlier value.
			uidialogGachaAvatarDetail.CardId = this.CardId;
			uidialogGachaAvatarDetail.Got = this.Got;
		}
	}
}
