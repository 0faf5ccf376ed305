/// <summary>
/// Screen whose OnClickButton handler opens the dialog at "__Debug/UIDialogHissatuTest".
/// </summary>
public class UIScreenHissatuTest : UIScreen
{
	private void OnClickButton()
	{
		RsGUIManager.ReqDialog("__Debug/UIDialogHissatuTest");
	}
}
