using UnityEngine;

/// <summary>
/// Fills the ranking list by cloning a template panel under a root object.
/// </summary>
public class ViewObjRankingScroll : ColosseumBase
{
	[SerializeField]
	private GameObject mPanel;
	[SerializeField]
	private GameObject mRootObj;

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

		// Clones copy the template's active state, so the template must stay active until the loop
		// ends and be hidden afterwards.
		for (int i = 0; i < 9; i++) {
			GameObject obj = Instantiate (mPanel);
			obj.transform.parent = mRootObj.transform;
			// Setting transform.parent keeps world scale, so local scale is reset to 1 to match
			// the new parent.
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		mPanel.SetActive (false);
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
