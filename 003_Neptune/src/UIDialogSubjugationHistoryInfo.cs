using System.Collections;
using System.Collections.Generic;
using UI;

/// <remarks>
///  実際の　各レイドの情報は 各レイドのダイアログを追加して行う予定とする
/// </remarks>
public class UIDialogSubjugationHistoryInfo : UIDialog
{
	// アニメータークラス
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
	/// コールバック：ダイアログ開始後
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
	public override void OnClick_BackButton()
	{
		// A loading barrier is shown before going back to cover the transition.
		UIDialogLoadingBarrier.ShowDialog(0);
		// 一つ戻る
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 通常レイド
	/// </summary>
	private void OnClick_NormalRaid()
	{
		RsGUIManager.ReqDialog("UIDialogMonsterSubjugationBeatoffHistory");
	}

	/// <summary>
	/// レアレイド
	/// </summary>
	private void OnClick_RareRaid()
	{
		// Rare raid only shows a not-yet-available message.
		string message = "現在公開されていません";

		UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, null);
	}

}
