/*
 * Alternates a toggle down a list. Apply finds this row's position among the children of its
 * parent's UIGrid, or failing that UITable, and sets the toggle true at positions 0, 2, 4 and so
 * on and false at odd positions.
 */
using UnityEngine;

/// <summary>
/// UIのリストに対して偶数列と奇数列を判定するクラス.
/// </summary>
public class UIListEvenOrOdd : MonoBehaviour
{
	/// <summary>UI偶数判定Toggle.</summary>
	[SerializeField]
	private UICompactToggle toggleEvenOrOdd;

	/// <summary>UI偶数判定Toggle.</summary>
	[SerializeField]
	private UICompositeToggle toggleEvenOrOddComposite;

	// 適用する.
	public virtual void Apply()
	{
		// With neither toggle there is nothing to set; when both are assigned, only the compact
		// toggle is written.
		if((toggleEvenOrOdd == null) && (toggleEvenOrOddComposite == null))
		{
			return;
		}

		Transform parent = this.gameObject.transform.parent;
		if(parent != null)
		{
			// :Griodそれぞれでの用意.
			UIGrid grid = parent.gameObject.GetComponent<UIGrid>();
			if(grid != null)
			{
				int i = 0;
				foreach(Transform t in grid.GetChildList())
				{
					if(t.gameObject == this.gameObject)
					{
						if(toggleEvenOrOdd)
						{
							toggleEvenOrOdd.actived = ((i % 2 == 0) ? true : false);
						}
						else if(toggleEvenOrOddComposite)
						{
							toggleEvenOrOddComposite.booleanValue = (i % 2 == 0);
						}
						break;
					}
					i++;
				}
				// Returns after the grid branch even if this row was not found, so the table is
				// checked only when the parent has no grid.
				return;
			}

			UITable uiTable = parent.gameObject.GetComponent<UITable>();
			// :UIGlidにはUITableのリストを取得する機能がないため処理の分散.
			if(uiTable != null)
			{
				int i = 0;
				foreach(Transform t in uiTable.GetChildList())
				{
					if(t.gameObject == this.gameObject)
					{
						if(toggleEvenOrOdd)
						{
							toggleEvenOrOdd.actived = ((i % 2 == 0) ? true : false);
						}
						else if(toggleEvenOrOddComposite)
						{
							toggleEvenOrOddComposite.booleanValue = (i % 2 == 0);
						}
						break;
					}
					i++;
				}
				return;
			}
		}
	}
}
