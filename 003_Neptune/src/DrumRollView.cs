/*
 * Drives a vertically wrapping NGUI list that shows Data in rows of Column items, using DRVRow
 * objects taken from a pool. Start runs in a fixed order: fill Data, either through LoadData or
 * with dummy integers, then derive the row count and wrap bounds. It then creates the pool, builds
 * the visible rows and finally hooks the UIWrapContent callback, so rows scrolled off one edge are
 * re-bound to new data offsets. Selection is held in the fixed-size SelectedData array, and
 * UpdateSelectList toggles it. Each row passes UpdateSelectList on to its children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrumRollView : MonoBehaviour
{
	[SerializeField]
	protected GameObject WrapView;
	
	[SerializeField]
	protected UIScrollView ScrollView;
	
	[SerializeField]
	protected int MaxData ;
	
	[SerializeField]
	protected int Column;
	
	[SerializeField]
	protected int VisibleRow;
	
	[SerializeField]
	protected GameObject ObjectForPool ;
	
	[SerializeField]
	protected int MaxSelectCount;
	
	[SerializeField]
	protected bool DumpForDebug;
    
    [SerializeField]
    protected Collider scrollCollider;

    [SerializeField]
    protected bool AddPagingUI = false;
	
    /// <summary>
    /// When greater than 1, this multiplies the pool size in LoadPoolManager.
    /// </summary>
    protected int ViewCount = 1;

    protected int RowCount;

	protected List<object> Data = new List<object>();

	protected List<GameObject> m_PoolObject = new List<GameObject>();

	protected Action LoadData;

	protected Dictionary<string , object> PassingParameter;

	protected bool IsBuildEnd = false;

	private DRVObjectPool DRVOP;

	public bool isInteractable = true;

	/// <summary>
	/// Invoked when dragging of the list starts or finishes.
	/// </summary>
	[HideInInspector]
	public static Action CallBackInDrag = null;
    
	public Vector3 scrollPosition;
	public float scrollStep;
	
	protected virtual void Start()
	{
		IsBuildEnd = false;
		// LoadData is expected to fill Data, and MaxData is then replaced by its count.
		if (LoadData != null)
		{
			LoadData();
			MaxData = Data.Count;
		}
		else
			MakeDummyData();
		
		InitEssentialData();
		LoadPoolManager();
		BuildDrumRollView();
		
		SetWrapContentCallBack();
		
		// Stores the starting position and one cell height for ScrollDown. scrollStep stays 0 when
		// no UIGrid child exists.
		scrollPosition = ScrollView.transform.localPosition;
		UIGrid vGrid = gameObject.GetComponentInChildren<UIGrid>();
		if (vGrid != null)
		{
			scrollStep = vGrid.cellHeight;
		}
	}
	
	/// <summary>
	/// Moves the stored target up by one step and springs the panel there with strength 10. The
	/// target accumulates, so repeated calls keep scrolling further.
	/// </summary>
	public SpringPanel ScrollDown()
	{
		scrollPosition += Vector3.up * scrollStep;
		return SpringPanel.Begin(ScrollView.gameObject, scrollPosition, 10f);
	}
	
	private void MakeDummyData()
	{
	    for (int i = 0; i < MaxData; ++i) Data.Add(i);
		PassingParameter = new Dictionary<string, object>();
		ResetSelectedData();
	}

	private void InitEssentialData()
	{
        // This is ceiling division, so Column must be nonzero: MaxData 10 with Column 3 gives 3 +
        // 1 = 4 rows.
        RowCount = MaxData / Column;
        RowCount += MaxData % Column > 0 ? 1 : 0;
        // Wrap indices run from -(RowCount-1) up to 0 because rows go downward; 4 rows give
        // minIndex -3.
        int row = -RowCount +1 ;
        WrapView.GetComponent<UIWrapContent>().minIndex = row;
        WrapView.GetComponent<UIWrapContent>().maxIndex = 0;
        
		if (RowCount <= VisibleRow)
		{
		    ScrollView.disableDragIfFits = true;
		}
	}

	private void LoadPoolManager()
	{	
		DRVOP = new DRVObjectPool();
	    // The pool holds one object per visible row, times ViewCount when ViewCount is above 1.
	    DRVOP.MaxObjectInPool = ViewCount > 1 ? VisibleRow * ViewCount : VisibleRow;
		DRVOP.PoolObject = ObjectForPool;		
		DRVOP.InitPool();		
	}
	
	private void BuildDrumRollView()
	{
	    // Builds at most VisibleRow rows. Row i starts at data index i*Column and sits 100 units
	    // below the previous row.
	    int rowsToBuild = RowCount <= VisibleRow ? RowCount : VisibleRow;
		for (int i = 0; i < rowsToBuild; ++i)
		{
			GameObject row = BuildPoolObject(i * Column);
			row.transform.localPosition = new Vector3(0,i * -100,0);
			m_PoolObject.Add(row);
		}
		
        ScrollView.ResetPosition();
        
        // Both drag start and drag finish invoke the same static callback.
        ScrollView.onDragStarted = delegate
        {
            if (CallBackInDrag != null)
                CallBackInDrag();
        };

        ScrollView.onDragFinished = delegate
        {
            if (CallBackInDrag != null)
                CallBackInDrag();
        };
        
		RebuildDrumRow();
		IsBuildEnd = true;

		
	}
	
	private void SetWrapContentCallBack()
	{
		WrapView.GetComponent<UIWrapContent>().onInitializeItem = delegate(GameObject gameObject, int wrapindex, int realindex)
		{
            int ACTUAL_ROW_COUNT = 1;

		    // A single-row list is never re-bound by wrapping.
		    if (RowCount <= ACTUAL_ROW_COUNT)
		        return;
			
			DRVRow DRVCol = gameObject.GetComponent<DRVRow>();
			// realindex is 0 or negative here, so its absolute value times Column gives the row's
			// first data index: realindex -2 with Column 3 gives 6.
			int nextIndex = Mathf.Abs(realindex) * Column;
			UpdatePoolObject(DRVCol,nextIndex);
		};
	}
	
	protected virtual void Update()
	{
	}

	public virtual void RebuildDrumRow()
	{
		foreach (GameObject go in m_PoolObject)
		{
			DRVRow col = go.GetComponent<DRVRow>();
			col.InitColumns();
		}
		
	}

	private GameObject BuildPoolObject(int IndexToData)
	{
		GameObject go = DRVOP.GetFreeObject();

		go.name = "DRVRow" + IndexToData;
		go.SetActive(true);
		
		DRVRow drv = go.GetComponent<DRVRow>();

		// Counts the items left from this index, capped at Column: with Data.Count 10 and index 9,
		// the row gets 1 column.
		int tailRowData = Data.Count - IndexToData;
		tailRowData = tailRowData >= Column ? Column : Mathf.Abs(tailRowData);

		drv.Column = tailRowData;
		drv.IndexToData = IndexToData;
		drv.CallBackForChild = UpdateSelectList;
		drv.PassingParameter = this.PassingParameter;
		
		drv.InitColumns();
		
		return NGUITools.AddChild(WrapView, go);
	}
	
	private void UpdatePoolObject(DRVRow col, int IndexToData)
	{
		int tailRowData = Data.Count - IndexToData;
		tailRowData = tailRowData >= Column ? Column : Mathf.Abs(tailRowData);
		
		// When no data is left, the recycled row keeps its previous contents.
		if(tailRowData == 0)
		    return;
		
		col.Column = tailRowData;
		col.IndexToData = IndexToData;
		col.CallBackForChild = UpdateSelectList;
		col.PassingParameter = this.PassingParameter;

		col.InitColumns();
	}

	public void SetInteractable(bool interactable)
	{
	    this.isInteractable = interactable;
        scrollCollider.enabled = isInteractable;
	}
	
	public void OnDestroy()
	{
        if (DRVOP != null)
    	    DRVOP.DestoryPoolObject();
        
	}

	/// <summary>
	/// Toggles ListItem: a slot equal to it is cleared, otherwise the item goes into the first
	/// empty slot, and when no slot is free it is dropped. With 2 slots, [a,null] plus b gives
	/// [a,b], a again gives [null,b], and c on a full list changes nothing.
	/// </summary>
	public virtual void UpdateSelectList(object ListItem)
	{
		int Idx = -1;
		
		for (int i = 0; i < SelectedData.Length; ++i)
		{
		    if (SelectedData[i] == null)
		        continue;
            
		    if (Equals(ListItem,SelectedData[i]))
			{
			    Idx = i;
			    break;
			}
		}
		
		if (Idx >= 0)
		{
			if (Equals(ListItem,SelectedData[Idx]))
				SelectedData[Idx] = null;
		}
		else
		{
		    for (int i = 0; i < SelectedData.Length; ++i)
		    {
		        if (SelectedData[i] != null)
                    continue;

		        SelectedData[i] = ListItem;
		        break;
		    }
		}

	    for(int i = 0 ; i < SelectedData.Length; i++)
	    {
			LogHelper.Log(string.Format("[{0}] => {1}" , i , SelectedData[i])); 
	    }
	}

	/// <summary>
	/// With MaxSelectCount 0 the array is empty, so nothing can ever be selected.
	/// </summary>
	protected void ResetSelectedData()
	{
	    SelectedData = new object[MaxSelectCount];
		for (int i = 0; i < SelectedData.Length; ++i)
		    SelectedData[i] = null;
	}

	protected void ResetData()
	{
		MaxData = 0;
		Data.Clear();
	}

	protected object[] SelectedData;

	public object[] SelectedListItem { get { return SelectedData; } set { SelectedData = value;} }

    public int NumberOfItemInSelectedList()
	{
		int count = 0;
		
		foreach (object item in SelectedData)
		{
			count += (item == null) ? 0 : 1;
		}
		
		return count;
	}
	
	/// <summary>
	/// Returns true only when no slot is null, so an empty array counts as full. As a side effect
	/// it sets the shared static flag when any slot is filled, and this method never sets that flag
	/// back to false.
	/// </summary>
	public static bool IsSelectedListFull(object[] SelectedList)
	{
		if(SelectedList != null)
		{
			bool IsFull = true;
			foreach( object item in SelectedList )
			{
				if(item == null)
				{
					IsFull = false;
				}else{
                    DataExistInSelectedList = true;
				}
			}
			return IsFull;
		}else{
			LogHelper.Log("[FATAL ERROR]SelectedList is null!");
			return false;
		}
	}

	private static bool DataExistInSelectedList = false;
	
	public static bool IsDataExistInSelectedList
	{
		get
		{
			return DataExistInSelectedList;
		}
	}
	
	public UIWrapContent WrapViewComponent
	{
		get
		{
			return WrapView.GetComponent<UIWrapContent>();
		}
	}

	public UIScrollView ScrollViewComponent
	{
		get
		{
			return ScrollView.GetComponent<UIScrollView>();
		}
	}
}
