using UnityEngine;

/// <summary>
/// Source of a UITableViewWrapper's rows: how many there are, the object for one row, and what
/// to do with a row's object once it scrolls out.
/// </summary>
public interface UITableViewListener
{
	int NumberOfCell();

	GameObject CellForRowAtIndexPath(int index);

	void CellRemove(int index, GameObject obj);
}
