using UnityEngine;

/// <summary>
/// クエストエリアクリア画面
/// （ステージクリア時に一定数ステージクリアすると表示される画面）
/// </summary>
public class UIDialogQuestAreaClear : UIDialog
{
	#region Member variable
	#endregion // Member variable
	
	/// <summary>
	/// 初回表示時イベント.
	/// </summary>
	protected override void OnEnable()
	{
		// Each override only passes through to UIDialog.
		base.OnEnable();
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void OnDisable()
	{
		// Disabling has nothing beyond the base behaviour.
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
		base.OnClick_BackButton();
	}

	/// <summary>
	/// エリア一覧に戻るボタン処理
	/// </summary>
	void OnClick_BackMap()
	{

	}
}
//-------------------------------------------------------------
