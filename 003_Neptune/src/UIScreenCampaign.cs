using UnityEngine;

/// <summary>
/// キャンペンダイアログ制御.
/// </summary>
public class UIScreenCampaign : UIScreen
{
	#region 入力.

	/// <summary>
	/// キャンペン画面を閉じて前の画面にもどる
	/// 前の画面がイベントの場合はイベント画面へ戻る.
	/// </summary>
	void OnClick_OK()
	{
		// Goes to the home page in every case; nothing here checks which screen came before.
		ReqScreenSelectionMypage(true);
	}// OnClick_OK()

	#endregion
}// class UIScreenCampaign : UIScreen
