using UnityEngine;

/// <summary>
/// 宮殿博物館（メニュー）.
/// </summary>
public class UIDialogPalaceMuseumMenu : UIDialog {
	/// <summary>
	/// 戻るボタン
	/// </summary>
	public override void OnClick_BackButton ()
	{
		// Override only forwards to the base dialog.
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 武器図鑑.
	/// </summary>
	private void OnClick_ArmsCollection ()
	{
		// Each collection opens as a new dialog above this menu.
		RsGUIManager.ReqDialog("Palace/UIDialogPalaceMuseumArmsCollection");
	}

	/// <summary>
	/// アバター図鑑.
	/// </summary>
	private void OnClick_AvatarCollection ()
	{
		RsGUIManager.ReqDialog("Palace/UIDialogPalaceMuseumAvatarCollection");
	}

	/// <summary>
	/// マテリアル図鑑.
	/// </summary>
	private void OnClick_MaterialCollection ()
	{
		RsGUIManager.ReqDialog("Palace/UIDialogPalaceMuseumMaterialCollection");
	}
};
