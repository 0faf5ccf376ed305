using UnityEngine;

/// <summary>
/// Fills the results list by cloning a template panel, in the same way as the ranking list.
/// </summary>
public class ViewObjResultsScroll : ColosseumBase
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

		// The template must stay active while cloning, or the clones start inactive.
		for (int i = 0; i < 9; i++) {
			GameObject obj = Instantiate (mPanel);
			obj.transform.parent = mRootObj.transform;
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
