using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：街　強化.
/// </summary>
public class UIDialogTownEnhance : UIDialog
{
	[SerializeField] private UILabel label_facilityTitle;
	[SerializeField] private UILabel label_facilityDescription;

	/// <summary>
	/// ダイアログ表示.
	/// </summary>
	/// <param name="_target"></param>
	/// <param name="_current"></param>
	/// <returns></returns>
	public static UIDialogTownEnhance ShowDialog(System.Collections.Generic.Dictionary<string, string> _target, GameObject _current)
	{
		// The dialog is requested first, so its labels exist before text is set.
		UIDialogTownEnhance ret = RsGUIManager.ReqDialog<UIDialogTownEnhance>("Town/UIDialogTownEnhance", false);
		// Dialog情報格納
		ret.label_facilityTitle.text = _target["title"];
		ret.label_facilityDescription.text = _target["description"];

		return ret;
	}

	/// <summary>
	/// 戻るボタン.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 遷移.
	/// </summary>
	private void OnClick_NextAction()
	{
	}
}
