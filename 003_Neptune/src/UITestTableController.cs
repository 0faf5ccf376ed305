/*
 * A sample table of 30 cells that calls Build with 10 on start. It instantiates the prefab for
 * each row, lays even rows out at half scale, and destroys each removed cell.
 */
using UnityEngine;

public class UITestTableController : UITableViewController
{
    public GameObject prefab;

    protected override void Start() {
		base.Start ();
		StartCoroutine( Build (10));

	}

    protected override int numberOfCell ()
	{
		return 30;
	}

    /// <param name="index"></param>
    protected override UITableViewController.CellData cellForRowAtIndexPath (int index)
	{
		GameObject obj = Instantiate (prefab) as GameObject;
		Vector3 scale = Vector3.one;
		if (index % 2 == 0) {
			scale = new Vector3 (0.5f, 0.5f, 1f);
		}
		return new UITableViewController.CellData (obj, scale);
	}

    /// <param name="index"></param>
    /// <param name="obj"></param>
    protected override void cellRemove (int index, GameObject obj)
	{
		Destroy (obj);
	}
}
