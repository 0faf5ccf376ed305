using UnityEngine;

/// <summary>
/// ダイアログ：トワギルド　コイン交換所 トワコインクリック
/// </summary>
public class UIDialogToWaGuildCoin : UIDialog 
{
	/// <summary>
	/// コインクリック
	/// </summary>
	private void OnClick_Coin()
	{
		// Opens the coin exchange screen.
		RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop", true);
	}
}
