using UnityEngine;

/// <summary>
/// Shows the overall win/loss total.
/// </summary>
public class ViewObjResults : ColosseumBase
{
	[SerializeField]
	private UILabel mResult;

	// Use this for initialization
	protected override void OnAwake ()
	{
	}

	// Use this for initialization
	protected override void OnStart ()
	{
		ApplyParam ();
	}

	private void ApplyParam ()
	{	
		int win = 150;
		int lose = 45;

		if (mResult != null) {
			// No group separators here, e.g. "150勝 45敗".
			mResult.text = win.ToString("D") + "勝 " + lose.ToString("D") +"敗";
		}
	}
		
	// Update is called once per frame
	protected override void OnUpdate ()
	{
	}

	// Use this for destroy
	protected override void OnDestroy ()
	{
	}
}
