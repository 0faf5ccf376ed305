using UnityEngine;

/// <summary>
/// リザルトポップアップ
/// </summary>
public class UIDialogCombatHistory :  UIDialog
{
	#region Member variable
	#endregion // Member variable

	/// <summary>
	/// 初回表示時イベント.
	/// </summary>
	protected override void OnEnable()
	{
		// Each override only forwards to UIDialog, so this dialog behaves exactly like the base
		// dialog.
		base.OnEnable();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}


	/// <summary>
	/// 表示アニメ終了時イベント.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
	}

	/// <summary>
	/// 非表示アニメ終了時イベント.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}

	/// <summary>
	/// 戻る処理.
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Back handling is the base behaviour with nothing extra here.
		base.OnClick_BackButton();
	}
}
//-------------------------------------------------------------
