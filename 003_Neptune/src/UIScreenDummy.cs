/*
 * Placeholder screen whose OK button requests the selection my-page screen.
 */
using CounterBoard;
using DebugMode;
using UnityEngine;

public class UIScreenDummy : UIScreen
{
	private void OnClick_OK()
	{
		ReqScreenSelectionMypage();
	}
}
