using System.Collections;
using System.Collections.Generic;
using UI;

/// <remarks>
/// 各レイドのダイアログに遷移する前にこちらを引っ掛ける
/// </remarks>
public class UIDialogSubjugationRaidInfo : UIDialog
{
	// アニメーター
	[UnityEngine.SerializeField]
	private UICanvasWidgetBase canvasAnim = null;

	/// <summary>
	/// ダイアログ開始処理
	/// </summary>
	protected override IEnumerator Init()
	{
		this.canvasAnim.CanvasIn();
		
		yield return null;
	}

	/// <summary>
	/// ダイアログ開始後
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// ダイアログ開始アニメ
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeIn());
		yield return new UnityEngine.WaitForSeconds(0.4f);
	}
	/// <summary>
	/// 戻るボタンが押された時の処理
	/// </summary>
	/// <param name="button">Button.</param>
	public override void OnClick_BackButton ()
	{
		// A loading barrier is shown before going back to cover the transition.
		UIDialogLoadingBarrier.ShowDialog (0);
		// 一つ戻る
		base.OnClick_BackButton ();
	}
	
	/// <summary>
	/// エリアボス一覧画面を呼び出し
	/// </summary>
	private void OnClick_AreaMonster()
	{
		// Both buttons open dialogs by resource path.
		RsGUIManager.ReqDialog ("Town/UIDialogSubjugationRaidAreaInfo");
	}
	
	/// <summary>
	/// キングボス一覧画面を呼び出し
	/// </summary>
	private void OnClick_KingMonster()
	{
		RsGUIManager.ReqDialog ("Town/UIDialogSubjugationRaidKingInfo");
	}    
}
