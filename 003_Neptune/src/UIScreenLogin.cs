/// <summary>
/// Screen whose OK click handler only calls ReqScreenSelectionMypage.
/// </summary>
public class UIScreenLogin : UIScreen
{
	private void OnClick_OK()
	{
		ReqScreenSelectionMypage();
	}
}
