/*
 * Keeps a vertical list of NGUI cells as children of this object inside a scrolling UIPanel,
 * creating only the rows near the visible area and dropping rows that scroll out. Subclasses
 * supply the row range, placeholder heights, cell objects and disposal through the virtual
 * methods, and Rebuild lays out a first window of rows around a start row. Each frame Update first
 * reconciles a changed row range, then checks whether the first or last cell is visible and
 * extends that end with AddUp or AddBottom; LateUpdate then trims cells off the opposite end
 * through Remove. Children stay in row order, with optional terminator objects at either end.
 * Cells added at an end are placed against the edge of the current end child, or at tableTopOffset
 * when the table is empty, and Update and LateUpdate skip while mStarted is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITableViewController : MonoBehaviour
{
	/// <summary>
	/// Replaced in FindScrollView by the UIScrollView on the nearest parent UIPanel's GameObject.
	/// </summary>
	[SerializeField]
	public UIScrollView scrollView;
	[SerializeField]
	public UIPanel panel;

	/// <summary>
	/// Extra margin in pixels: Rebuild fills downward until the summed row heights pass
	/// baseBounds.y plus this, and upward until more than this much lies above the start row; each
	/// cell's UIAttachItems.height also gets this value.
	/// </summary>
	[SerializeField]
	public float height = 100;
	[SerializeField]
	public float width;
	
	/// <summary>
	/// Width and height of the table area; a zero component is replaced by the panel's view size in
	/// FindScrollView, and x sets placeholder width, alignment span and pivot shift.
	/// </summary>
	[SerializeField]
	public Vector2 baseBounds = Vector2.zero;

	/// <summary>
	/// Placement origin for the first cell when the table has no children; copied to basePosition
	/// by Init and Rebuild.
	/// </summary>
	[SerializeField]
	public Vector2 tableTopOffset = Vector2.zero;

	/// <summary>
	/// Shifts every cell left by none, half or all of baseBounds.x for Left, Center or Right, see
	/// SetNewCell.
	/// </summary>
	[SerializeField]
	public Pivot pivot;

	[SerializeField]
	public Pivot cellAlignment;

	public enum Direction
	{
		Down,
		Up,
	}

	private Direction direction;
	private int columns = 1;
	/// <summary>
	/// x is added to each cell's horizontal position; y is the vertical gap between neighbouring
	/// cells and is counted into Rebuild's height sums.
	/// </summary>
	[SerializeField]
	public Vector2 padding = Vector2.zero;
	private bool hideInactive = true;
	private bool mAutoFind = true;
	private bool mStarted;

	private bool m_visible;

	/// <summary>
	/// min and max are the first and last rows now present as children; minimam and maximam are the
	/// full row range from topNumberOfCell and numberOfCell, e.g. top 5 with 10 rows gives 5..14.
	/// index is the start row in Rebuild and, in Update, the row of the end cell last found
	/// visible.
	/// </summary>
	private int index;
	private int baseIndex;
	private int minimam;
	private int maximam;
	private int min;
	private int max;

	private bool mInit;
	private Vector2 basePosition = Vector2.zero;

	protected int CurrentIndex
	{
		get
		{
			return index;
		}
	}

	public int Min
	{
		get
		{
			return min;
		}
	}

	public int Max
	{
		get
		{
			return max;
		}
	}

	protected int DisplayingMinIndex
	{
		get
		{
			return min;
		}
	}
	protected int DisplayingMaxIndex
	{
		get
		{
			return max;
		}
	}
	private bool baseBefore;
	private bool mReposition;
	/// <summary>
	/// Row count seen at the last Rebuild or range check; AddUp adds the bottom terminator only
	/// when it is 1.
	/// </summary>
	private int nowNumberOfCell;
	/// <summary>
	/// True while a bottom terminator is believed present, so checkCellRedraw does not add a second
	/// one.
	/// </summary>
	private bool isBottomTerminate;
	private int mRemake;
	private Transform now;

	/// <summary>
	/// Prefabs instantiated as first and last children when row minimam or maximam is present; they
	/// carry no UIAttachItems, which is how the scans tell them from cells.
	/// </summary>
	[SerializeField]
	public GameObject HeaderTerminator;
	[SerializeField]
	public GameObject BottomTerminator;

	protected virtual void Start()
	{
		Init();
	}

	/// <summary>
	/// Runs once and later calls return at once. mStarted stays set until Rebuild clears it, so no
	/// scrolling work happens before a Rebuild.
	/// </summary>
	private void Init()
	{
		if (!mInit)
		{
			mInit = true;
			mStarted = true;

			columns = 1;
			FindScrollView();
			nowNumberOfCell = numberOfCell();
			enabled = true;

			addUpList = new List<int>();
			addBottomList = new List<int>();
			removeUpList = new List<int>();
			removeBottomList = new List<int>();
			requestCellSet = new List<int>();
			basePosition = tableTopOffset;
		}
	}

	/// <summary>
	/// Update fills the add lists and LateUpdate the remove lists with the sibling position or row
	/// of the end to extend or trim; AddCell and Remove act on exactly one entry, and a count above
	/// one only logs a warning.
	/// </summary>
	private List<int> addUpList;
	private List<int> addBottomList;
	private List<int> removeUpList;
	private List<int> removeBottomList;

	protected virtual void Update()
	{
		if (mStarted)
		{
			return;
		}
		// A changed row range is handled first, so the end checks below see the pruned children.
		checkCellRedraw();

		mReposition = false;
		int childCount = transform.childCount;

		addUpList.Clear();
		addBottomList.Clear();
		removeUpList.Clear();
		removeBottomList.Clear();

		// After the scan btmIndex holds the sibling position of the first cell child and topIndex
		// that of the last; terminators are skipped.
		int btmIndex = 9999;
		int topIndex = 0;
		for (int i = 0; i < childCount; i++)
		{
			Transform t2 = transform.GetChild(i);
			UIAttachItems uit = t2.GetComponent<UIAttachItems>();
			if (uit != null)
			{
				if (btmIndex > i)
				{
					btmIndex = i;
				}
				topIndex = i;

				// A placeholder whose row was requested through RequestCellSetting is swapped for
				// its real cell, and the row leaves the request set so the pass below does not see
				// it.
				if (uit.empty && requestCellSet.Contains(uit.index))
				{
					ChangeCell(uit);
					requestCellSet.Remove(uit.index);
				}
			}
		}
		// Requested rows with no placeholder child: the cell is fetched and handed straight to
		// cellRemove, so the request is dropped.
		foreach (int i in requestCellSet)
		{
			CellData d = cellForRowAtIndexPath(i);
			if (d != null)
			{
				cellRemove(i, d.Object);
			}
		}
		requestCellSet.Clear();

		if (childCount > 0)
		{
			Transform minimamChild = transform.GetChild(btmIndex);
			UIAttachItems mmitem = minimamChild.GetComponent<UIAttachItems>();
			// A visible topmost cell that is the first built row, with rows above it, marks the
			// top end for extension; the bottom end below works the same way against maximam.
			if (mmitem != null && mmitem.IsVisible(panel))
			{
				index = mmitem.index;
				if (index == min && index > minimam)
				{
					addUpList.Add(btmIndex);
				}
			}
			minimamChild = transform.GetChild(topIndex);
			mmitem = minimamChild.GetComponent<UIAttachItems>();
			if (mmitem != null && mmitem.IsVisible(panel))
			{
				index = mmitem.index;
				if (index == max && index < maximam)
				{
					addBottomList.Add(topIndex);
				}
			}
		}
		baseBefore = false;
		AddCell();
	}

	/// <summary>
	/// Runs after Update in the same frame and reads the add lists Update just filled: once an end
	/// was extended, the opposite end cell is queued for trimming if it is no longer visible.
	/// </summary>
	private void LateUpdate()
	{
		if (mStarted)
		{
			return;
		}
		int childCount = transform.childCount;

		int btmIndex = 9999;
		int topIndex = 0;
		for (int i = 0; i < childCount; i++)
		{
			Transform t2 = transform.GetChild(i);
			UIAttachItems uit = t2.GetComponent<UIAttachItems>();
			if (uit != null)
			{
				if (btmIndex > i)
				{
					btmIndex = i;
				}
				topIndex = i;
			}
		}

		if (addUpList.Count > 0 && topIndex > 0)
		{
			if (!checkVisible(transform.GetChild(topIndex)))
			{
				removeBottomList.Add(max);
			}
		}
		// btmIndex is 0, or 1 when a header terminator occupies position 0.
		if (addBottomList.Count > 0 && btmIndex <= 1)
		{
			if (!checkVisible(transform.GetChild(btmIndex)))
			{
				removeUpList.Add(min);
			}
		}

		Remove();
	}

	/// <summary>
	/// Keeps the tallest measured cell height and publishes it to the static
	/// UIAttachItems.panelHeight; the value only grows.
	/// </summary>
	private void CheckCellHeight(float height)
	{
		if (cellHeightMax < height)
		{
			cellHeightMax = height;
			UIAttachItems.panelHeight = cellHeightMax;
		}
	}

	/// <summary>
	/// Linear scan for the sibling position of the child showing row index; -1 when no child has
	/// it.
	/// </summary>
	private int getChildCountByIndex(int index)
	{
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform t2 = transform.GetChild(i);
			int idx = getIndexByChild(t2.gameObject);
			if (idx == index)
			{
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Children without UIAttachItems, such as terminators, get a fixed negative marker instead of
	/// a row.
	/// </summary>
	private int getIndexByChild(GameObject obj)
	{
		UIAttachItems uit = obj.GetComponent<UIAttachItems>();
		if (uit != null)
		{
			return uit.index;
		}
		return -99999;
	}

	private bool checkVisible(Transform obj)
	{
		if (obj != null)
		{
			UIAttachItems uit = obj.GetComponent<UIAttachItems>();
			return uit.IsVisibleOn(panel);
		}
		return false;
	}

	/// <summary>
	/// Compares the current row range with the stored minimam..maximam and, when it moved, drops
	/// out-of-range children and fixes terminators; returns true when cells were present and
	/// handled. Example: stored 0..19, now 0..14, cells 10..17 present: rows 15..17 go, max becomes
	/// 14 and a bottom terminator is added. With no cell children the new range is only recorded
	/// and nothing is built until Rebuild.
	/// </summary>
	private bool checkCellRedraw()
	{
		int now = numberOfCell();
		if (now < 0)
		{
			now = 0;
		}
		int top = topNumberOfCell();
		int btm = now + top - 1;

		bool ret = false;

		List<Transform> removeList = new List<Transform>();
		Transform headerTerminatorInchild = null;
		Transform bottomTerminatorInchild = null;
		if (minimam != top || maximam != btm)
		{
			int checkCount = 0;
			int childCount = transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				Transform t2 = transform.GetChild(i);
				UIAttachItems uit = t2.GetComponent<UIAttachItems>();
				if (uit != null)
				{
					checkCount += 1;
					if (uit.index < top || uit.index > btm)
					{
						removeList.Add(t2);
					}
				}
				else
				{
					// A header terminator at position 0 is obsolete when the range grew upward
					// (old minimam above the new top); likewise a last-position bottom terminator
					// when it grew downward.
					if (minimam > top && i == 0)
					{
						headerTerminatorInchild = t2;
					}
					if (maximam < btm && i == childCount - 1)
					{
						bottomTerminatorInchild = t2;
					}
				}
			}

			if (headerTerminatorInchild)
			{
				UnityEngine.Object.Destroy(headerTerminatorInchild.gameObject);
			}
			if (bottomTerminatorInchild)
			{
				UnityEngine.Object.Destroy(bottomTerminatorInchild.gameObject);
				isBottomTerminate = false;
			}
			if (checkCount > 0)
			{
				// Every cell fell outside the new range, so the table is rebuilt from row 0, which
				// Rebuild clamps into the new range.
				if (checkCount == removeList.Count)
				{
					//full rebuild
					StartCoroutine(Build(0));
				}
				else
				{
					foreach (Transform t2 in removeList)
					{
						// Forced removal without terminator handling; RemoveObject unparents at
						// once, so the rescan below sees only kept cells.
						RemoveObject(t2.gameObject, true, false);
					}

					int childs = transform.childCount;
					// min and max start at opposite ends of the range so the scan narrows them to
					// the kept rows.
					max = top;
					min = btm;

					for (int i = 0; i < childs; i++)
					{
						Transform t2 = transform.GetChild(i);
						UIAttachItems uit = t2.GetComponent<UIAttachItems>();
						if (uit != null)
						{
							if (uit.index < min)
							{
								min = uit.index;
							}
							if (uit.index > max)
							{
								max = uit.index;
							}
						}
					}
					if (childs > 0)
					{
						// minimam and maximam still hold the old range here: a terminator is added
						// where the new range's end is shown and none is there yet.
						if (HeaderTerminator != null)
						{
							if (min == top && transform.GetChild(0).GetComponent<UIAttachItems>() != null)
							{
								GameObject headerBorder = Instantiate(HeaderTerminator) as GameObject;
								AddTopCell(headerBorder.transform, Vector3.one);
							}
						}
						if (BottomTerminator != null)
						{
							if (max == btm && !isBottomTerminate)
							{
								GameObject bottomBorder = Instantiate(BottomTerminator) as GameObject;
								AddBottomCell(bottomBorder.transform, Vector3.one);
								isBottomTerminate = true;
							}
						}
					}
				}
				ret = true;
			}
			if (ret)
			{
				// Ends the scroll view's press state after the children changed under it.
				scrollView.Press(false);
			}
		}
		nowNumberOfCell = now;
		maximam = btm;
		minimam = top;
		return ret;
	}

	/// <summary>
	/// The whole Rebuild runs on the first step, so StartCoroutine completes it before returning.
	/// </summary>
	public IEnumerator Build(int startIndex, int offset = 0)
	{
		Rebuild(startIndex, offset);
		yield break;
	}

	/// <summary>
	/// Clears all children and lays out rows around startIndex. With offset 0 it fills downward
	/// then upward and constrains cells to the panel; otherwise it builds the rows between
	/// startIndex and startIndex+offset without moving the scroll view.
	/// </summary>
	public void Rebuild(int startIndex, int offset = 0)
	{
		Init();
		mStarted = true;
		mRemake = 10;

		int idxCount = numberOfCell();
		if (idxCount < 0)
		{
			idxCount = 0;
		}
		minimam = topNumberOfCell();
		maximam = idxCount + minimam - 1;
		nowNumberOfCell = idxCount;
			
		// Clamped into minimam..maximam: range 0..19 with startIndex 25 gives 19.
		index = startIndex;
		if (index > maximam)
		{
			index = maximam;
		}
		if (index < minimam)
		{
			index = minimam;
		}

		// Always detaching child 0 walks every child, since unparenting shifts the next one to
		// position 0; cells go to cellRemove, terminators are destroyed.
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform t2 = transform.GetChild(0);
			t2.parent = null;
			t2.gameObject.SetActive(false);

			UIAttachItems uit = t2.GetComponent<UIAttachItems>();
			if (uit != null)
			{
				cellRemove(uit.index, t2.gameObject);
			}
			else
			{
				Destroy(t2.gameObject);
			}
		}

		// With no rows the table stays empty; the clamping above left index at minimam.
		if (idxCount == 0)
		{
			mStarted = false;
			return;
		}

		basePosition = tableTopOffset;
		scrollView.Press(false);

		min = index;
		max = index;

		isBottomTerminate = false;
		baseBefore = false;

		int height = 0;
		int end = index;
		if (offset == 0)
		{
			scrollView.ResetPosition();
			// Real cells get boundsHeight from SetNewCell's measurement, so it is valid here.
			// Example: baseBounds.y 600, height 100, rows 150 high with padding.y 10 add 160 each;
			// the sum passes 700 at the fifth row, and one more row is added below.
			for (int i = index; i <= maximam; ++i)
			{
				UIAttachItems uit = AddBottom(i);
				if (uit != null)
				{
					height += uit.boundsHeight + (int)padding.y;
					end = i;
					if (height > baseBounds.y + this.height)
					{
						break;
					}
				}
			}
			if (end + 1 <= maximam)
			{
				AddBottom(end + 1);
			}

			// Fills upward until more than height pixels lie above the start row: with 160 per row
			// and height 100, one row is added.
			height = 0;
			for (; ; )
			{
				if (index > minimam)
				{
					index -= 1;
					UIAttachItems uit = AddUp(index);
					if (uit != null)
					{
						height -= uit.boundsHeight + (int)padding.y;
					}

					if (height < -this.height)
					{
						break;
					}
				}
				else
				{
					break;
				}
			}

			SetConstrainInPanel(GetChildList());
		}
		else
		{
			int start = index;
			int end2 = index;
			// Negative offset builds from startIndex+offset up to startIndex, positive from
			// startIndex down to startIndex+offset, each clamped into the range: index 10 with
			// offset -3 builds 7..10, with +3 builds 10..13.
			int be = index + offset;
			if (be < index)
			{
				if (minimam > be)
				{
					be = minimam;
				}
				start = be;
				index = be;
				min = be;
				max = be;
			}
			else
			{
				if (maximam < be)
				{
					be = maximam;
				}
				end2 = be;
			}
			for (int i = start; i <= end2; ++i)
			{
				UIAttachItems uit = AddBottom(i);
				if (uit != null)
				{
					height += uit.boundsHeight + (int)padding.y;
				}
			}
		}
		mStarted = false;
	}

	public void SetConstrain()
	{
		scrollView.ResetPosition();
		SetConstrainInPanel(GetChildList());
	}

	/// <summary>
	/// Extends an end flagged by Update one row at a time until the range end is reached or a newly
	/// added cell is not visible, leaving one hidden row beyond the view.
	/// </summary>
	private void AddCell()
	{
		if (addUpList.Count == 1)
		{
			//insertTop
			while (true)
			{
				if (min == minimam)
				{
					break;
				}
				int index = min - 1;
				UIAttachItems uit = AddUp(index);
				if (uit == null)
				{
					LogHelper.LogError("illigal no exist cell, add up " + index);
					return;
				}
				if (uit != null)
				{
					if (!uit.IsVisible(panel))
					{
						break;
					}
				}
			}
		}
		else if (addUpList.Count > 1)
		{
			Debug.LogWarning("Add up cell more!");
		}

		if (addBottomList.Count == 1)
		{
			//insertBottom
			while (true)
			{
				if (max == maximam)
				{
					break;
				}
				int index = max + 1;
				UIAttachItems uit = AddBottom(index);
				if (uit == null)
				{
					LogHelper.LogError("illigal no exist cell, add bottom " + index);
					return;
				}
				if (uit != null)
				{
					if (!uit.IsVisible(panel))
					{
						break;
					}
				}
			}
		}
		else if (addBottomList.Count > 1)
		{
			Debug.LogWarning("Add bottom cell more!");
		}
	}

	/// <summary>
	/// Placeholder row of height h and width baseBounds.x; its collider and UIDragScrollView let
	/// drags on it scroll the view, and empty marks it for RemoveObject and ChangeCell.
	/// </summary>
	private GameObject makeEmptyCell(int h)
	{
		GameObject obj = new GameObject();
		obj.AddComponent<BoxCollider>();
		UIWidget w = obj.AddComponent<UIWidget>();
		w.width = (int)baseBounds.x;
		w.height = h;
		w.autoResizeBoxCollider = true;
		obj.AddComponent<UIDragScrollView>();

		UIAttachItems uia = obj.AddComponent<UIAttachItems>();
		uia.empty = true;
		return obj;
	}

	/// <summary>
	/// Swaps a placeholder for its real cell in the same slot: the placeholder's top edge and
	/// sibling position are kept and its row, height and boundsHeight copied, so the new cell hangs
	/// from that edge and keeps the placeholder's height. Nothing changes when no cell data is
	/// returned.
	/// </summary>
	private void ChangeCell(UIAttachItems at)
	{
		CellData d = cellForRowAtIndexPath(at.index);
		if (d != null)
		{
			Vector2 bp = GetBasePoint(at.transform, true);
			int order = at.transform.GetSiblingIndex();
			at.transform.parent = null;

			GameObject obj = d.Object;
			UIAttachItems uia = obj.GetComponent<UIAttachItems>();
			if (uia == null)
			{
				uia = obj.AddComponent<UIAttachItems>();
			}
			uia.index = at.index;
			uia.height = at.height;
			uia.boundsHeight = at.boundsHeight;

			obj.transform.parent = this.transform;
			obj.transform.localScale = d.Scale;
			obj.transform.SetSiblingIndex(order);
			SetNewCell(bp, obj.transform, false);

			// Toggling active runs OnDisable and OnEnable on the object at its new place.
			obj.SetActive(false);
			obj.SetActive(true);
			Destroy(at.gameObject);
		}
	}

	/// <summary>
	/// Adds row index above the first child. A nonzero heightForRowAtIndexPath makes an empty
	/// placeholder of that height; zero fetches the real cell and leaves boundsHeight for
	/// SetNewCell to measure. min moves to index only when a cell was added.
	/// </summary>
	private UIAttachItems AddUp(int index)
	{
		UIAttachItems ret = null;
		int height = heightForRowAtIndexPath(index);
		CellData source = null;

		bool empty = false;
		if (height == 0)
		{
			empty = false;
			source = cellForRowAtIndexPath(index);
		}
		else
		{
			empty = true;
			source = new CellData(makeEmptyCell(height), Vector3.one);
		}
		if (source != null)
		{
			Debug.LogWarning("Add up cell");
			GameObject obj = source.Object;

			UIAttachItems uia = obj.GetComponent<UIAttachItems>();
			if (uia == null)
			{
				uia = obj.AddComponent<UIAttachItems>();
			}
			min = index;
			uia.index = index;
			uia.height = this.height;
			uia.boundsHeight = height;
			uia.empty = empty;

			AddTopCell(obj.transform, source.Scale);
			baseBefore = true;
			ret = uia;
		}

		// Reaching the first row puts a header terminator above it; the bottom terminator is added
		// here only for a one-row table.
		if (HeaderTerminator != null)
		{
			if (min == minimam)
			{
				GameObject headerBorder = Instantiate(HeaderTerminator) as GameObject;
				AddTopCell(headerBorder.transform, Vector3.one);
			}
		}
		if (BottomTerminator != null)
		{
			if (max == maximam && nowNumberOfCell == 1)
			{
				GameObject bottomBorder = Instantiate(BottomTerminator) as GameObject;
				AddBottomCell(bottomBorder.transform, Vector3.one);
				isBottomTerminate = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// Mirror of AddUp for the bottom end, moving max instead of min.
	/// </summary>
	private UIAttachItems AddBottom(int index)
	{
		UIAttachItems ret = null;
		int height = heightForRowAtIndexPath(index);
		CellData source = null;

		bool empty = false;
		if (height == 0)
		{
			empty = false;
			source = cellForRowAtIndexPath(index);
		}
		else
		{
			empty = true;
			source = new CellData(makeEmptyCell(height), Vector3.one);
		}
		if (source != null)
		{
			Debug.LogWarning("Add bottom cell");
			GameObject obj = source.Object;

			UIAttachItems uia = obj.GetComponent<UIAttachItems>();
			if (uia == null)
			{
				uia = obj.AddComponent<UIAttachItems>();
			}
			max = index;
			uia.index = index;
			uia.height = this.height;
			uia.boundsHeight = height;
			uia.empty = empty;

			AddBottomCell(obj.transform, source.Scale);
			ret = uia;
		}
		
		// max equals minimam when the row just added is the top row, as when a build starts there.
		if (HeaderTerminator != null)
		{
			if (max == minimam)
			{
				GameObject headerBorder = Instantiate(HeaderTerminator) as GameObject;
				AddTopCell(headerBorder.transform, Vector3.one);
			}
		}
		if (BottomTerminator != null)
		{
			if (max == maximam)
			{
				GameObject bottomBorder = Instantiate(BottomTerminator) as GameObject;
				AddBottomCell(bottomBorder.transform, Vector3.one);
				isBottomTerminate = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// Removes a cell child when it is off the panel or absorute is set: placeholders are
	/// destroyed, real cells unparented, deactivated and passed to cellRemove. With term set,
	/// removing row minimam or maximam also destroys the current first or last child. Returns false
	/// for non-cells and for visible cells, which stops Remove's loops.
	/// </summary>
	private bool RemoveObject(GameObject o, bool absorute = false, bool term = true)
	{
		UIAttachItems uia = o.GetComponent<UIAttachItems>();
		if (uia != null)
		{
			if (!uia.IsVisibleOn(panel) || absorute)
			{
				if (uia.empty)
				{
					o.transform.parent = null;
					o.SetActive(false);
					Destroy(o);
				}
				else
				{
					o.transform.parent = null;
					o.SetActive(false);
					cellRemove(uia.index, o);
				}
				if (term)
				{
					if (HeaderTerminator != null)
					{
						if (uia.index == minimam)
						{
							int childs = transform.childCount;
							Transform topChild = transform.GetChild(0);
							Destroy(topChild.gameObject);
						}
					}
					if (BottomTerminator != null)
					{
						if (uia.index == maximam)
						{
							int childs = transform.childCount;
							Transform bottomChild = transform.GetChild(childs - 1);
							Destroy(bottomChild.gameObject);
							isBottomTerminate = false;
						}
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Trims the queued end one cell per pass until a cell is still visible or one row is left (min
	/// == max). Later passes take position 0 or the last position; Destroy is deferred to the
	/// frame's end, so a terminator destroyed there stays a child and, lacking UIAttachItems, ends
	/// the loop.
	/// </summary>
	private void Remove()
	{
		if (removeUpList.Count == 1)
		{
			int targetIdx = getChildCountByIndex(removeUpList[0]);
			if (targetIdx >= 0)
			{
				while (true)
				{
					if (min == max)
					{
						break;
					}

					Transform top = transform.GetChild(targetIdx);
					if (RemoveObject(top.gameObject))
					{
						targetIdx = 0;
						min += 1;

						int childCount = transform.childCount;
						if (childCount == 0)
						{
							break;
						}
					}
					else
					{
						break;
					}
				}
			}
		}
		else if (removeUpList.Count > 1)
		{
			Debug.LogWarning("remove up cell more!");
		}

		if (removeBottomList.Count == 1)
		{
			int targetIdx = getChildCountByIndex(removeBottomList[0]);
			if (targetIdx >= 0)
			{
				while (true)
				{
					if (min == max)
					{
						break;
					}

					Transform top = transform.GetChild(targetIdx);
					if (RemoveObject(top.gameObject))
					{
						max -= 1;
						int childCount = transform.childCount;
						if (childCount == 0)
						{
							break;
						}
						targetIdx = childCount - 1;
					}
					else
					{
						break;
					}
				}
			}
		}
		else if (removeBottomList.Count > 1)
		{
			Debug.LogWarning("remove bottom cell more!");
		}
	}

	/// <summary>
	/// Takes the nearest parent UIPanel when panel is unset or auto-find sees a different one.
	/// Example: baseBounds (0, 400) with a 640 by 960 view becomes (640, 400).
	/// </summary>
	private void FindScrollView()
	{
		UIPanel uIPanel = NGUITools.FindInParents<UIPanel>(base.transform);
		if (panel == null || (mAutoFind && uIPanel != panel))
		{
			panel = uIPanel;
			mAutoFind = true;
		}
		else if (scrollView == uIPanel)
		{
			mAutoFind = true;
		}
		scrollView = uIPanel.gameObject.GetComponent<UIScrollView>();

		Vector2 val1 = panel.GetViewSize();
		float bX = baseBounds.x;
		float bY = baseBounds.y;
		if (baseBounds.x == 0)
		{
			bX = val1.x;
		}
		if (baseBounds.y == 0)
		{
			bY = val1.y;
		}
		baseBounds = new Vector2(bX, bY);
	}

	/// <summary>
	/// Row count; a negative value is treated as 0, and the default 0 gives an empty table.
	/// </summary>
	protected virtual int numberOfCell()
	{
		return 0;
	}

	/// <summary>
	/// First row number; rows run from it to it plus numberOfCell minus one.
	/// </summary>
	protected virtual int topNumberOfCell()
	{
		return 0;
	}

	/// <summary>
	/// Zero means the real cell is fetched now; any other value makes a placeholder of that height
	/// until RequestCellSetting asks for the real cell.
	/// </summary>
	protected virtual int heightForRowAtIndexPath(int index)
	{
		return 0;
	}

	/// <summary>
	/// Object for a row plus the scale it gets when parented; null adds nothing.
	/// </summary>
	protected virtual CellData cellForRowAtIndexPath(int index)
	{
		return null;
	}

	/// <summary>
	/// Receives every real cell leaving the table; the default destroys it.
	/// </summary>
	protected virtual void cellRemove(int index, GameObject obj)
	{
		if (obj != null)
		{
			GameObject.Destroy(obj);
		}
	}

	private List<int> requestCellSet;

	/// <summary>
	/// Queues a row whose placeholder is swapped for its real cell on the next Update; duplicates
	/// are ignored. The list exists only after Init has run from Start or Rebuild.
	/// </summary>
	public void RequestCellSetting(int index)
	{
		if (!requestCellSet.Contains(index))
		{
			requestCellSet.Add(index);
		}
	}


	/// <summary>
	/// Returns an edge of cell in the table's space, with x always basePosition.x. Example: a cell
	/// at y -200 with local bounds from -100 to 0 gives top -200 and bottom -300 minus padding.y.
	/// </summary>
	protected Vector2 GetBasePoint(Transform cell, bool top = true)
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(cell);
		Vector3 scale = cell.localScale;

		bounds.min = Vector3.Scale(bounds.min, scale);
		bounds.max = Vector3.Scale(bounds.max, scale);

		float x = basePosition.x;
		if (top)
		{
			float y = cell.localPosition.y + bounds.extents.y + bounds.center.y;
			return new Vector2(x, y);
		}
		else
		{
			float y = cell.localPosition.y - bounds.extents.y + bounds.center.y - padding.y;
			return new Vector2(x, y);
		}
	}

	/// <summary>
	/// With top set, the bottom edge of t sits padding.y above basepos.y; otherwise its top edge
	/// sits at basepos.y. Horizontally its left edge starts at basepos.x plus padding.x, then
	/// shifts by cellAlignment and pivot. Example: a 200 wide cell, baseBounds.x 600, Center
	/// alignment and Center pivot: +200 for alignment, -300 for pivot.
	/// </summary>
	protected void SetNewCell(Vector2 basepos, Transform t, bool top)
	{
		Vector2 alignOffset = GetPivotOffset(cellAlignment);
		Bounds b2 = NGUIMath.CalculateRelativeWidgetBounds(t);
		Vector3 scale = t.localScale;

		b2.min = Vector3.Scale(b2.min, scale);
		b2.max = Vector3.Scale(b2.max, scale);
		CheckCellHeight(b2.size.y);

		UIAttachItems uia = t.GetComponent<UIAttachItems>();
		// Real cells arrive with boundsHeight 0 and get their measured height here; placeholders
		// keep theirs.
		if (uia != null && uia.boundsHeight == 0)
		{
			uia.boundsHeight = (int)b2.size.y;
		}

		//sizeを考えたオフセット
		float x = basepos.x;
		//データ通りに置いた位置
		x += b2.extents.x - b2.center.x;

		//alignするならそのオフセットを足す
		x -= Mathf.Lerp(0f, ((b2.max.x - b2.min.x) - baseBounds.x), alignOffset.x) - padding.x;
		//基点直下

		//さらにcellピボットを合わせる
		//pivotは１から０…上から下なので注意
		float y = basepos.y;
		if (top)
		{
			//+PaddingY
			y += b2.extents.y - b2.center.y + padding.y;
		}
		else
		{
			y += -b2.extents.y - b2.center.y;
		}
		Vector2 pivotOffset = GetPivotOffset(pivot);

		//-横pivot
		float px = Mathf.Lerp(0f, baseBounds.x, pivotOffset.x);
		//-縦pivot
		float py = 0f;

		// With a SpringPosition the cell is placed without the pivot shift, which is taken off the
		// spring's target instead.
		SpringPosition sp = t.GetComponent<SpringPosition>();
		if (sp != null)
		{
			t.localPosition = new Vector3(x, y, 0f);
			sp.target.x -= px;
			sp.target.y -= py;
			LogHelper.Log("<color=#B22222>(sp)" + t.localPosition + "</color>)");
		}
		else
		{
			x -= px;
			y -= py;
			t.localPosition = new Vector3(x, y, 0f);
			LogHelper.Log("<color=#B22222>" + t.localPosition + "</color>)");
		}
	}

	/// <summary>
	/// Inserts t as the first child, placed above the current first child or at basePosition when
	/// there is none, then toggles it so OnDisable and OnEnable run at the new place.
	/// </summary>
	protected void AddTopCell(Transform t, Vector3 scale)
	{
		int childCount = transform.childCount;
		Transform top = null;
		Vector2 bp = basePosition;
		LogHelper.Log("<color=#B22222>count = " + childCount + "</color>)");
		if (childCount > 0)
		{
			top = transform.GetChild(0);
			bp = GetBasePoint(top, true);
		}

		t.parent = this.transform;
		t.localScale = scale;
		t.SetAsFirstSibling();
		SetNewCell(bp, t, true);

		t.gameObject.SetActive(false);
		t.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same as AddTopCell for the end of the list, hanging t below the last child's bottom edge and
	/// padding.
	/// </summary>
	protected void AddBottomCell(Transform t, Vector3 scale)
	{
		int childCount = transform.childCount;
		Transform bottom = null;
		Vector2 bp = basePosition;
		LogHelper.Log("<color=#B22222>count = " + childCount + "</color>)");
		if (childCount > 0)
		{
			bottom = transform.GetChild(childCount - 1);
			bp = GetBasePoint(bottom, false);
		}

		t.parent = this.transform;
		t.localScale = scale;
		t.SetAsLastSibling();
		SetNewCell(bp, t, false);

		t.gameObject.SetActive(false);
		t.gameObject.SetActive(true);
	}

	private float cellHeightMax;

	public class CellData
	{
		public CellData(GameObject obj, Vector3 scale)
		{
			Object = obj;
			Scale = scale;
		}
		public GameObject Object { get; set; }
		public Vector3 Scale { get; set; }
	}

	public enum Pivot
	{
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// hideInactive is set true and never reassigned here, so only active children are listed.
	/// </summary>
	public List<Transform> GetChildList()
	{
		Transform transform = base.transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!this.hideInactive || ((bool)child && NGUITools.GetActive(child.gameObject)))
			{
				list.Add(child);
			}
		}
		return list;
	}

	/// <summary>
	/// Only children with UIAttachItems are constrained, so terminators keep their place.
	/// </summary>
	public void SetConstrainInPanel(List<Transform> children)
	{
		foreach (Transform target in children)
		{
			UIAttachItems uit = target.GetComponent<UIAttachItems>();
			if (uit != null)
			{
				uit.ConstrainInPanel(panel);
			}
		}
	}

	/// <summary>
	/// Maps Left, Center, Right to x 0, 0.5, 1 for Mathf.Lerp in SetNewCell; y is not read there.
	/// </summary>
	public static Vector2 GetPivotOffset(Pivot pv)
	{
		Vector2 result = Vector2.zero;
		result.y = 1f;//上下２列のＹは上が固定
		if (pv == Pivot.Right)
		{
			result.x = 1f;
		}
		else if (pv == Pivot.Center)
		{
			result.x = 0.5f;
		}
		else
		{
			result.x = 0f;
		}
		return result;
	}

	/// <summary>
	/// Bounds of all widgets under this object relative to it, scaled by its own localScale.
	/// </summary>
	public Bounds GetBounds()
	{
		Transform transform = base.transform;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector3 scale = transform.localScale;

		b.min = Vector3.Scale(b.min, scale);
		b.max = Vector3.Scale(b.max, scale);
		return b;
	}
}
