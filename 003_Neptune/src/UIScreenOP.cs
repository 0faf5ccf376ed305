using UnityEngine;

/// <summary>
/// UIScreen opスキップに使用
/// </summary>
public class UIScreenOP : UIScreen
{
	//OKボタンが押された時の処理
	private void OnClick_OK()
	{
		// Passing true here is the only thing this screen does; the OK button leads straight to
		// the my page screen.
		ReqScreenSelectionMypage(true);
	}
}
