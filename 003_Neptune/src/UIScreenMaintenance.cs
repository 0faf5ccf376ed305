/// <summary>
/// Screen whose reload handler only calls UIScreen.ReqScreenSelectionTop.
/// </summary>
public class UIScreenMaintenance : UIScreen
{
	private void OnClick_Reload()
	{
		UIScreen.ReqScreenSelectionTop();
	}
}
