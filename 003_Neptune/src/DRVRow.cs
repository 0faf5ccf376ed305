/*
 * Manages one row of a scrolling grid that holds up to Column child objects, each loaded from the
 * resource path ColumnObject and tied to a data index. InitColumns serves both the first build and
 * every later reuse of the row. The first successful call creates the children and repositions the
 * UIGrid on the same object. Later calls show or hide children to match a changed Column, then
 * refresh only the children whose data index has moved, or all of them while IsForcedUpdate is
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DRVRow : MonoBehaviour
{
	public int Column;

	private int CreatedColumn;

	[SerializeField]
	private string ColumnObject;

	protected List<GameObject> m_Childs;

	protected int m_IndexToData;

	private bool m_IsCached;

	public int IndexToData { get{ return m_IndexToData;} set{ m_IndexToData = value;} }

	private bool m_IsFree = true;
	
	public bool IsFree{ get{return m_IsFree;} set{m_IsFree = value;} }
	
	public bool IsCached{ get{ return m_IsCached;} }
	
	public Action<object> CallBackForChild; 

	public Dictionary<string,object> PassingParameter;

	public bool IsForcedUpdate = false;

	private bool Initiated = false;

	public void InitColumns()
	{
		// Runs only after a first build. It toggles existing children and creates none: with 4
		// created and Column set to 2, children 2 and 3 are hidden.
		if (Column != CreatedColumn)
		{
			if(Initiated)
			{
				CreatedColumn = Column;
				for(int i = 0 ; i < m_Childs.Count; ++i)
				{
					if(i < Column)
					{
						m_Childs[i].SetActive(true);
					}
					else
					{
						m_Childs[i].SetActive(false);
					}
				}
			}
		}

		// A built row is recycled by re-binding data, not by recreating its children.
		if (m_IsCached)
		{
			UpdateColumns();
			return;
		}
		
		m_Childs = new List<GameObject>();

		Initiated = true;

		// If ColumnObject is null or Column is 0, nothing is created and m_IsCached stays false,
		// so the next call tries to build again.
		if (ColumnObject != null && Column > 0)
		{
			m_IsCached = true;
			for (int i = 0; i < Column; ++i)
			{
				CreateColumn(m_IndexToData + i);
			}
			CreatedColumn = Column;
			
			gameObject.GetComponent<UIGrid>().Reposition();
		}
	}

	protected virtual void CreateColumn(int index)
	{
		// The loaded prefab must carry a DRVColumn component, which is read immediately below.
		GameObject go = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(ColumnObject, typeof(GameObject)));
		
		DRVColumn DRVCol = go.GetComponent<DRVColumn>();
		
		DRVCol.InitData(new int[]{index});

		if (CallBackForChild != null) DRVCol.UpdateSelectList = CallBackForChild;
		
		m_Childs.Add(go);
	}
	
	protected virtual void UpdateColumns()
	{
		if (m_Childs == null || m_Childs.Count <= 0) return;
		
		for (int i = 0; i < m_Childs.Count; ++i)
		{
			if (i >= Column) return;

			DRVColumn DRVCol = m_Childs[i].GetComponent<DRVColumn>();
			
			// Each child shows IndexToData plus its position: with IndexToData 8, child 1 shows 9
			// and is skipped if its PreviousIndex is already 9.
			if (DRVCol.PreviousIndex != m_IndexToData + i || IsForcedUpdate)
			{
				DRVCol.PreviousIndex = m_IndexToData + i;
				SetDataByIndex(m_IndexToData + i,DRVCol);
			}
		}
		IsForcedUpdate = false;
	}
	
	private void RemoveColumns()
	{
		if (m_Childs == null || m_Childs.Count <= 0) return;
		
		for (int i = 0; i < m_Childs.Count; ++i)
		{
			GameObject row = m_Childs[i];
			row.transform.parent = null;
			Destroy(row);
		}
	}
	
	
	/// <summary>
	/// The default only sets the displayed number; subclasses override this to bind real data.
	/// </summary>
	protected virtual void SetDataByIndex(int index, DRVColumn drvcol,bool IsInit = false)
	{
		drvcol.SetNumber(index);
	}
}
