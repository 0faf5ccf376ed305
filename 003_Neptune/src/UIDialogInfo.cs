/*
 * A dialog whose lifecycle overrides only call the base class; OK closes it through the base
 * back-button behaviour.
 */
using UnityEngine;


/// <summary>
/// メンテナンス情報表示用のサンプル
/// </summary>
public class UIDialogInfo : UIDialog 
{
	#region ダイアログの機能テスト
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();

	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}
	private void OnClick_OK()
	{
		base.OnClick_BackButton();
	}
	#endregion// ダイアログの機能テスト
}
