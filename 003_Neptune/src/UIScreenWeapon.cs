using UnityEngine;

/// <summary>
/// 武器画面クラス.
/// </summary>
public class UIScreenWeapon : UIScreen
{
	#region Monobehavior

	/// <summary>
	/// 初めて画面表示した直後.
	/// </summary>
	protected override void OnEnable()
	{
		// Forwards to UIScreen only; kept so the lifecycle points exist for this screen.
		base.OnEnable();
	}

	/// <summary>
	/// 非アクティブ時.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion

	#region
	/// <summary>
	/// 表示完了.
	/// </summary>
	protected override void OnShown()
	{
		// Shown and hidden events pass straight to the base screen with no extra handling.
		base.OnShown();
	}

	/// <summary>
	/// 表示終了.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}
	#endregion

	/// <summary>
	/// バックボタン処理.
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Back uses the default UIScreen navigation.
		base.OnClick_BackButton();
	}

	#region ボタンイベント

	/// <summary>
	/// デッキ編成.
	/// </summary>
	private void OnClick_Deck()
	{
		// Only deck editing opens a screen; the other button handlers here are empty and do
		// nothing when tapped.
		RsGUIManager.ReqScreen("UIScreenWeaponDeck");
	}

	/// <summary>
	/// 強化.
	/// </summary>
	private void OnClick_Upgrade()
	{
	}

	/// <summary>
	/// 覚醒.
	/// </summary>
	private void OnClick_OverLimit()
	{
	}

	/// <summary>
	/// スキル強化.
	/// </summary>
	private void OnClick_Skill()
	{
	}

	/// <summary>
	/// 分解.
	/// </summary>
	private void OnClick_Disassembly()
	{
	}

	/// <summary>
	/// すべて見るを押した時
	/// </summary>
	private void OnClick_ViewAll()
	{

	}
	#endregion
}
