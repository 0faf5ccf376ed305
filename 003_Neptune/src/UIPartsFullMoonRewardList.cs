/*
 * Foldable group of reward rows for a floor range, under a header that shows the range. The owner
 * calls Initialize, fills the grid with UIPartsFullMoonRewardItem rows, then calls ApplyList,
 * which indents the rows and closes the fold. After that, each header click toggles the fold and
 * reports the group through the input callback. Size gives the group's current footprint so the
 * owner can stack groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class UIPartsFullMoonRewardList : MonoBehaviour
{
    [SerializeField]
    private UILabel m_floorLabel;

    [SerializeField]
    private UIFoldableScale m_Folding;

    [SerializeField]
    private UIGrid m_GridList;

    [SerializeField]
    private UIWidget m_bottomWidget;

    public float space = 18f;

    /// <summary>
    /// Number of rows currently shown: the grid's child count while open, 0 while closed.
    /// </summary>
    private int m_ListCount;

    private Action<UIPartsFullMoonRewardList> m_InputFoldingCallback;

    /// <summary>
    /// Fold duration captured in ApplyList; opening uses it, while closing is made instant.
    /// </summary>
    private float m_DefaultFoldingTime;

    private int m_Index;

    private int m_start;

    private int m_end;

    private BoxCollider boxColl;

    public int StartFloor
    {
        get
        {
            return this.m_start;
        }
    }

    public int EndFloor
    {
        get
        {
            return this.m_end;
        }
    }

    public bool IsOpen
    {
        get
        {
            return this.m_Folding.state;
        }
    }

    public Vector2 Size
    {
        get
        {
            float x = boxColl.size.x;
            // When open, the height gains one cell per floor step plus space; for example floors 1
            // to 5 with cellHeight 100 and space 18 add 100*4+18 = 418.
            float y = boxColl.size.y +
                (m_Folding.state ? (m_GridList.cellHeight * (m_end - m_start)) + space : 0);
            return new Vector2(x, y);
        }
    }

    public UIGrid GetChildGridList()
    {
        return m_GridList;
    }

    public UIWidget OwnWidget
    {
        get
        {
            return gameObject.GetComponent<UIWidget>();
        }
    }

    public UIWidget BottomWidget
    {
        get
        {
            return m_bottomWidget;
        }
    }

    private void Awake()
    {
        this.boxColl = base.GetComponent<BoxCollider>();
    }

    public void Initialize(int Index, int startFloor, int endFloor, Action<UIPartsFullMoonRewardList> InputFoldingCallback, Action FoldingCompleteCallback = null)
    {
        this.m_start = startFloor;
        this.m_end = endFloor;
        if (this.m_floorLabel)
        {
            // Abs prints negative floor numbers without their sign.
            this.m_floorLabel.text = string.Format("{0}階〜{1}階", Mathf.Abs(startFloor), Mathf.Abs(endFloor));
        }
        this.m_InputFoldingCallback = InputFoldingCallback;
        this.m_Folding.OnCompleteCallback = FoldingCompleteCallback;
        this.m_ListCount = 0;
        this.m_Index = Index;
    }

    public void ApplyList()
    {
        List<Transform> childList = this.m_GridList.GetChildList();
        if (childList.Count > 0)
        {
            for (int i = 0; i < childList.Count; i++)
            {
                UIPartsFullMoonRewardItem component = childList[i].GetComponent<UIPartsFullMoonRewardItem>();
                // Moves each row's nested children 64 units right; the shift adds up, so calling
                // ApplyList again indents them further.
                this.ChildOffset(component.NestOffsetTarget, 64f, 0f);
            }
        }
        // This must run after the grid is filled and before the first click; until then the stored
        // time is 0 and the first opening would be instant.
        this.m_DefaultFoldingTime = this.m_Folding.time;
        this.m_Folding.Close(false);
    }

    public void OnClick_List()
    {
        LogHelper.Log("OnClick_List");
        // The owner is told before the fold changes, so it still sees IsOpen as it was before the
        // click.
        if (this.m_InputFoldingCallback != null)
        {
            this.m_InputFoldingCallback(this);
        }
        List<Transform> childList = this.m_GridList.GetChildList();
        if (childList.Count > 0)
        {
            if (this.m_Folding.state)
            {
                this.m_Folding.time = 0f;
            }
            else
            {
                this.m_Folding.time = this.m_DefaultFoldingTime;
            }
            this.m_Folding.Toggle(false);
            // State is read after Toggle, so the count matches the new fold state.
            if (this.m_Folding.state)
            {
                this.m_ListCount = childList.Count;
            }
            else
            {
                this.m_ListCount = 0;
            }
        }
    }

    private void ChildOffset(Transform Trans, float OffsetX, float OffsetY)
    {
        foreach (Transform trans in Trans)
        {
            trans.localPosition += new Vector3(OffsetX, OffsetY, 0f);
        }
    }

    public int GetListCount()
    {
        return this.m_ListCount;
    }
}
