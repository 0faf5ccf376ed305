/*
 * Shows a confirm dialog comparing the current and next My Atom level (level, mana cap, mana time,
 * blue crystal before and after paying needBlue). Confirming asks UIPartsMyAtom to level up and
 * closes every dialog.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMyAtomConfirm : UIDialog {
	[SerializeField]
	private UILabel label_now_level;

	[SerializeField]
	private UILabel label_new_level;

	[SerializeField]
	private UILabel label_now_manaMax;

	[SerializeField]
	private UILabel label_new_manaMax;

	[SerializeField]
	private UILabel label_now_manaTime;

	[SerializeField]
	private UILabel label_new_manaTime;
		
	[SerializeField]
	private UILabel label_now_crystal;

	[SerializeField]
	private UILabel label_new_crystal;
	
	[SerializeField]
	private UILabel label_useCrystal_Message;

	[SerializeField]
	private UITexture atomImage;

	protected override IEnumerator Init()
	{
		base.Init();

		var info = masterDataManager.Instance.MyAtomGetInfo;
		var now = info.now;
		var next = info.next;
		//---
		int _assetOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;		//ブルークリスタル
		// The blue crystal left after paying needBlue; not clamped, so it shows whatever the
		// difference is.
		int _afterBlue = _assetOwnNum - info.needBlue;
		
		this.label_now_crystal.text = NumberDisp.Instance.ConvNum(_assetOwnNum, 4, false, false);
		this.label_new_crystal.text = NumberDisp.Instance.ConvNum(_afterBlue, 4, false, false);
		
		//---

		this.label_now_level.text = now.level.ToString();
		this.label_new_level.text = next.level.ToString();
		
		this.label_now_manaMax.text = now.maxGrowMoney.ToString("#,0");
		this.label_new_manaMax.text = next.maxGrowMoney.ToString("#,0");
		
		this.label_now_manaTime.text = string.Format("{0:#0.0}秒", now.oneMoneyTime);
		this.label_new_manaTime.text = string.Format("{0:#0.0}秒", next.oneMoneyTime);

		//---
		string msg = masterDataManager.Instance.MessageForKey("MYATOM_CONFIRM_MESSAGE");

		// If the message key lookup returns its missing-key text, a built-in format string is used
		// instead; either way {0} receives needBlue.
		if(msg.StartsWith("no exist key")) {
			msg = "ブルークリスタルを{0:#,0}消費して\nLvUPしてよろしいですか？";
		}

		this.label_useCrystal_Message.text = string.Format(msg, new object[]{
			info.needBlue,
		});

		
		//---
		string path = UISupporter.GetThumbImageName(now.level);
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path, delegate(Material x)
		{
			this.atomImage.material = x;
		});
		yield break;
	}

	/// <summary>
	/// Triggers the level-up only when UIPartsMyAtom is present, but closes all dialogs in either
	/// case.
	/// </summary>
	private void OnClick_Exec()
	{
		if (UIPartsMyAtom.Instance != null)
		{
			UIPartsMyAtom.Instance.Levelup(true);
		}
		RsGUIManager.RemoveDialogAll(true, null);
	}
}
