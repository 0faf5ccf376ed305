public class UIScreenMaintenance : UIScreen
{
	private void OnClick_Reload()
	{
		// Range(0,5) returns 0 to 4, so a tap reloads with a four in five chance and otherwise
		// does nothing.
		if (UnityEngine.Random.Range(0, 5) != 0)
		{
			UIScreen.ReqScreenSelectionTop();
		}
	}
}
