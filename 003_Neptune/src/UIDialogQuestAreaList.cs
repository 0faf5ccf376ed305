using UnityEngine;

/// <summary>
/// ワールドA一覧リスト画面
/// （ステージクリア時に一定数ステージクリアすると表示される画面）
/// </summary>
public class UIDialogQuestAreaList : UIDialog
{
	#region Member variable

	#endregion // Member variable
	
	/// <summary>
	/// 初回表示時イベント.
	/// </summary>
	protected override void OnEnable()
	{
		// Each override only forwards to UIDialog, so the base class controls how this dialog is
		// shown and closed.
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
		//戻るボタン制御
		base.OnClick_BackButton();
	}
}
//-------------------------------------------------------------
