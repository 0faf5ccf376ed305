/*
 * Shows a long run of pages using a pool of recycled UIPage objects. The inherited grid lays them
 * out inside a clipped, scrolling panel. Each frame Update finds the pooled page nearest the
 * view's center. When that page number changes, SetPage gives the pool new page numbers so it
 * covers a three-page window around the current page, renames the pages so alphabetic sorting
 * keeps them in page order, repositions the grid and shifts the panel by whole cells. PageChanging
 * then fires onPageChange and toggles the prev and next buttons, while UpdateScrollbars maps the
 * pool's bounds onto scroll bars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(UIScrollView))]
public class UIPageView : UIGrid{


    #region properties
    /// <summary>
    /// Total number of logical pages; when it is three or less, scrolling skips all recycling in
    /// SetPage.
    /// </summary>
    public int maxPage
    {
        get { return _maxPage; }
        set
        {
            if(_maxPage != value)
            {
                _maxPage = value;
            }
        }
    }
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    public Object pagePrefab;
    public UICenterOnChild centerOnChild;

    /// <summary>
    /// Pooled page objects; Awake fills it to at least three, and each entry's page property is the
    /// page number it currently shows.
    /// </summary>
    public List<UIPage> pages = new List<UIPage>();
    public List<EventDelegate> onPageChange = new List<EventDelegate>();

    /// <summary>
    /// -1 means nothing shown yet: PageChanging ignores it, and the first Update that finds a page
    /// sees a different number and runs SetPage.
    /// </summary>
    [SerializeField] public int currentPage = -1;
    [SerializeField] public int _maxPage = 5;
    
    public UIPanel Panel
    {
        get
        {
            _panel = _panel ?? GetComponent<UIPanel>();
            return _panel;
        }
    }
    public UIScrollView ScrollView
    {
        get {
            _scrollView = _scrollView ?? GetComponentInParent<UIScrollView>();
            return _scrollView;
        }
    }
    public GameObject buttonPrev;
    public GameObject buttonNext;

    #region private
    UIPanel _panel;
    UIScrollView _scrollView;
    #endregion

    #endregion
    public bool Initialized
    {
        get
        {
            if(pages.Count < 3) return false;
            foreach(var p in pages)
            {
                if(!p.Initialized)
                    return false;
            }
            return true;
        }
    }

    #region MonoBehaviour

    void Awake()
    {
        if(!Application.isPlaying) return;

        // Needs the serialized list to hold at least one slot; an empty first slot is filled from
        // the first UIPage found under this object.
        pages[0] = pages[0] ?? GetComponentInChildren<UIPage>();
        if(pages[0])
        {
            pages[0].name = "page000";
            // Clones the first page until the pool has three, naming each by its index, e.g. the
            // second clone becomes page002.
            while(pages.Count < 3)
            {
                GameObject go = Instantiate(pages[0].gameObject) as GameObject;
                go.Attach(gameObject);
                pages.Add(go.GetComponent<UIPage>());
                go.name = "page"+(pages.Count-1).ToString("D3");
            }
        }
        Reposition();
        currentPage = -1;
    }
    //强制复原
    public void ResetPanelPos()
    {
        ScrollView.RestrictWithinBounds(true);
    }
	protected override void Start () {
        if(!Application.isPlaying) return;
        base.Start();
        this.enabled = true;
        LogHelper.Log("[test:b]aaaa!!!!!!"+currentPage+Panel.transform.localPosition);
        if(centerOnChild)
            centerOnChild.Recenter();
	}
	protected override void Update () {
        // Recycling follows the scroll position: once another page is closest to the view center,
        // SetPage(np, false) moves the window to surround it.
        int np = nearestPage();
        if(currentPage != np)
        {
            SetPage(np, false);
        }
        UpdateScrollbars(true);
	}
    #endregion
    /// <summary>
    /// Returns the page number of the active pooled page closest to the clip center on the scroll
    /// axis. Returns -1 when no page is active or the movement is neither horizontal nor vertical.
    /// Ties keep the earlier list entry, since only a strictly smaller distance replaces it.
    /// </summary>
    public int nearestPage()
    {
        Vector4 clipRegion = Panel.baseClipRegion;
        int nearestPage = -1;
        switch(ScrollView.movement)
        {
            #region Horizontal
            case UIScrollView.Movement.Horizontal:
                
                {
                    float center = Panel.clipOffset.x+clipRegion.x*0.5f;
                    int closest = -1;
                    float closestDist = -1;
                    // Loop through all the items and find the one that matches the closest center
                    for(var i = 0; i < pages.Count; ++i)
                    {
                        UIPage page = pages[i];
                        if(!page.gameObject.activeSelf) continue;
                        ;
                        // Is this item closer to the center of the clipped view than the closest one before it?
                        float dist = Mathf.Abs(page.transform.localPosition.x - center);
                        if(closestDist == -1 || dist < closestDist)
                        {
                            closestDist = dist;
                            closest = i;
                        }
                    }
                    if(closest > -1)
                    {
                        nearestPage = pages[closest].page;
                    }
                } break;
            #endregion
            #region Vertical
            case UIScrollView.Movement.Vertical:
                {                
                    float center = Panel.clipOffset.y+clipRegion.y*0.5f;
                    int closest = -1;
                    float closestDist = -1;
                    for(var i = 0; i < pages.Count; ++i)
                    {
                        UIPage page = pages[i];
                        if(!page.gameObject.activeSelf) continue;
                        
                        float dist = Mathf.Abs(page.transform.localPosition.y - center);
                        if(closestDist == -1 || dist < closestDist)
                        {
                            closestDist = dist;
                            closest = i;
                        }
                    }
                    if(closest > -1)
                    {
                        nearestPage = pages[closest].page;
                    }
                } break;
            #endregion
        }
        return nearestPage;
    }
    /// <summary>
    /// SetPage(0) lays out pages 0 to 2, the scroll view is snapped inside its bounds at once, and
    /// two frames later its position is reset.
    /// </summary>
    public void ResetPage()
    {
        SetPage(0);
        Reposition();
        ScrollView.RestrictWithinBounds(true);
        this.StartCoroutineSafe(delayReposition());
    }
    public IEnumerator delayReposition()
    {
        yield return null;
        yield return null;
        ScrollView.ResetPosition();
    }
    public void SetPage(int page)
    {
        SetPage(page, true);
    }
    /// <summary>
    /// With initial set, every pooled page gets a new number; otherwise only pages outside the new
    /// window do. Example, maxPage 10, pages 2, 3, 4 shown, moving from 3 to 4: the window is
    /// {3,4,5}, pages 3 and 4 stay, the object showing 2 becomes page005, alphabetic sorting puts
    /// it last, and the panel shifts one cell because page 4 moved from the third slot to the
    /// second.
    /// </summary>
    private void SetPage(int nearestPage, bool initial)
    {
        if(maxPage <= 3 && !initial) 
        {
            currentPage = nearestPage;
            PageChanging();
            return;
        }

        List<int> fp = null;
        List<int> fc = new List<int>();
        // Three consecutive pages, pinned at the ends: page 0 gives {0,1,2}, the last of 10 gives
        // {7,8,9}, page 5 gives {4,5,6}.
        if(nearestPage == 0)
        {
            fp = new List<int>{0,1,2};
        }
        else if(nearestPage == maxPage-1)
        {
            fp = new List<int>{nearestPage-2,nearestPage-1,nearestPage};
        }
        else
        {
            fp = new List<int>{nearestPage-1,nearestPage,nearestPage+1};
        }

        // Numbers already shown move from fp to fc, leaving in fp only the numbers that still need
        // an object.
        if(!initial)
        {
            //在列表中查找，
            //查找到的则不再移动，列表中剩余的则需要重新设置内容
            foreach(UIPage page in pages)
            {
                if(fp.Contains(page.page))
                {
                    fp.Remove(page.page);
                    fc.Add(page.page);
                }
            }
        }
        if(fp == null || fp.Count == 0)
        {
            currentPage = nearestPage;
            PageChanging();
            return;
        }
        // Each pooled page not in fc takes the next missing number in list order.
        foreach(UIPage page in pages)
        {
            if(fc.Contains(page.page))
            {
                fc.Remove(page.page);
                continue;
            }
            var np = fp[0];
            fp.Remove(np);
            if(!page.gameObject.activeSelf)
                page.gameObject.SetActive(true);
            page.OnPageChanged(np);
            page.name = "page"+np.ToString("D3");
        }
        // Zero-padded names make alphabetic order match page order, e.g. page009 before page010.
        sorting = UIGrid.Sorting.Alphabetic;
        Reposition();
        if(initial)
        {
            // On an initial layout the target is in the middle slot except at the ends, where it
            // is in the first or last slot, so the shift is one cell in opposite directions.
            int adjustOffset = 0;
            if(nearestPage == 0)
            {
                adjustOffset = 1;
            }
            else if(nearestPage == maxPage-1)
            {
                adjustOffset = -1;
            }
            AdjustPanelOffset(adjustOffset);
        }
        else
        {
            // Shifts by the change in page number, e.g. +1 when moving from page 3 to 4.
            AdjustPanelOffset(nearestPage-currentPage);
        }
        if(centerOnChild)
            centerOnChild.Recenter();

        // Assigned only after the shift, which reads the previous value.
        currentPage = nearestPage;
        PageChanging();
    }

    /// <summary>
    /// Moves the panel transform by x cells and the clip offset by the same amount the other way,
    /// as NGUI scroll views move content, so the visible page holds still after Reposition.
    /// Vertical signs are flipped because y runs upward while the grid's rows step downward.
    /// </summary>
    void AdjustPanelOffset(float x)
    {
        if(!ScrollView) return;
        //获取当前clipOffset和position
        Vector2 temp = Panel.clipOffset;
        Vector3 pos = Panel.transform.localPosition;

        switch(ScrollView.movement)
        {
            case UIScrollView.Movement.Horizontal:
                pos.x+=(cellWidth*x);
                temp.x-=(cellWidth*x);
                break;
            case UIScrollView.Movement.Vertical:
                pos.y-=(cellHeight*x);
                temp.y+=(cellHeight*x);
                break;
        }

        Panel.clipOffset = temp;
        Panel.transform.localPosition = pos;
    }
    private void PageChanging()
    {
        if(currentPage < 0) return;
        EventDelegate.Execute(onPageChange);
        if(currentPage == 0)
        {
            if(buttonPrev)   buttonPrev.SetActive(false);
        }
        else
        {
            if(buttonPrev)   buttonPrev.SetActive(true);
        }
        if(currentPage == maxPage-1)
        {
            if(buttonNext)  buttonNext.SetActive(false);
        }
        else
        {
            if(buttonNext)  buttonNext.SetActive(true);
        }
    }
    /// <summary>
    /// Centers on the pooled object showing the previous page; Update then recycles once that page
    /// becomes nearest.
    /// </summary>
    private void OnClick_Prev()
    {
        LogHelper.Log("OnClick_Prev currentPage="+currentPage);
        if(!centerOnChild) return;
        if(currentPage <= 0) return;
        foreach(var page in pages)
        {
            if(page.page == currentPage-1)
            {
                centerOnChild.CenterOn(page.transform);
                return;
            }
        }
    }
    private void OnClick_Next()
    {
        LogHelper.Log("OnClick_Next currentPage="+currentPage);
        if(!centerOnChild) return;
        if(currentPage >= maxPage-1) return;
        foreach(var page in pages)
        {
            if(page.page == currentPage+1)
            {
                centerOnChild.CenterOn(page.transform);
                return;
            }
        }
    }
    /// <summary>
    /// Computes how far the content extends past each edge of the clipped view and passes those
    /// amounts to the overload below.
    /// </summary>
    public void UpdateScrollbars( bool  recalculateBounds )
    {
        if(Panel == null) return;//某些情况下会检测是否可见（报错）（有时候这个在桌面端）

        if(horizontalScrollBar != null || verticalScrollBar != null)
        {
            if ( recalculateBounds )
            {
                ScrollView.mCalculatedBounds = false;
            }

            Bounds bounds = ScrollView.bounds;
            Vector2 relativePositionMin = bounds.min;
            Vector2 relativePositionMax = bounds.max;

            // Horizontal scroll bar
            if ( horizontalScrollBar != null && relativePositionMax.x > relativePositionMin.x )
            {
                Vector4 clip = Panel.finalClipRegion;

                int intViewSize = Mathf.RoundToInt( clip.z );
                // Odd view sizes are rounded down to even, e.g. 301 becomes 300 with half size
                // 150; soft clipping then subtracts the softness.
                if ( ( intViewSize & 1 ) != 0 ) intViewSize -= 1;

                float halfViewSize = intViewSize * 0.5f;
                halfViewSize = Mathf.Round( halfViewSize );

                if ( mPanel.clipping == UIDrawCall.Clipping.SoftClip ) halfViewSize -= mPanel.clipSoftness.x;

                float contentSize = relativePositionMax.x - relativePositionMin.x;
                float viewSize = halfViewSize * 2f;
                float contentMin = relativePositionMin.x;
                float contentMax = relativePositionMax.x;
                float viewMin = clip.x - halfViewSize;
                float viewMax = clip.x + halfViewSize;

                // contentMin is now the overhang beyond the view's low edge and contentMax beyond
                // its high edge; negative means the content ends inside the view.
                contentMin = viewMin-contentMin;
                contentMax = contentMax-viewMax;

                UpdateScrollbars( horizontalScrollBar, contentMin, contentMax, contentSize, viewSize, false);
            }

            // Vertical scroll bar
            if ( verticalScrollBar != null && relativePositionMax.y > relativePositionMin.y )
            {
                Vector4 clip = mPanel.finalClipRegion;

                int intViewSize = Mathf.RoundToInt( clip.w );
                if ( ( intViewSize & 1 ) != 0 ) intViewSize -= 1;

                float halfViewSize = intViewSize * 0.5f;
                halfViewSize = Mathf.Round( halfViewSize );

                if ( mPanel.clipping == UIDrawCall.Clipping.SoftClip ) halfViewSize -= mPanel.clipSoftness.y;

                float contentSize = relativePositionMax.y - relativePositionMin.y;
                float viewSize = halfViewSize * 2f;
                float contentMin = relativePositionMin.y;
                float contentMax = relativePositionMax.y;
                float viewMin = clip.y - halfViewSize;
                float viewMax = clip.y + halfViewSize;
                contentMin = viewMin-contentMin;
                contentMax = contentMax-viewMax;
                // dislpay pages number
                if ( 3 < maxPage)
                {
                    int contentMinMax = 0, contentMaxMin = 0;
                    if(currentPage == maxPage-1)
                    {
                        contentMinMax = currentPage-2;
                    }
                    else if(currentPage > 1)
                    {
                        contentMinMax = currentPage-1;
                    }
                    contentMaxMin = maxPage-3-contentMinMax;

                    contentMax += (contentSize/3f)*contentMinMax;
                    contentMin += (contentSize/3f)*contentMaxMin;
                    contentSize += (contentSize/3f) * (contentMinMax+contentMaxMin);
                }
                UpdateScrollbars( verticalScrollBar, contentMin, contentMax, contentSize, viewSize, true);
            }

        }
        else if ( recalculateBounds )
        {
            ScrollView.mCalculatedBounds = false;
        }
    }
    /// <summary>
    /// Turns the two overhangs into a slider value and bar size. With contentSize 1000, viewSize
    /// 300 and overhangs 200 and 500, the fractions are 0.2 and 0.5, the value is 0.2/0.7, about
    /// 0.29 (inverted about 0.71), and barSize is 0.3.
    /// </summary>
    protected void UpdateScrollbars ( UIProgressBar slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
    {
        if ( slider == null )
        {
            return;
        }

        float x;
        if ( viewSize < contentSize )
        {
            contentMin = Mathf.Clamp01( contentMin / contentSize );
            contentMax = Mathf.Clamp01( contentMax / contentSize );

            x = contentMin + contentMax;
            // A near-zero sum means nothing overhangs, so the value falls back to 1, or 0 when
            // inverted.
            slider.value = inverted ? ( x > 0.001f ? 1f - contentMin / x : 0f ) : ( x > 0.001f ? contentMin / x : 1f );
        }
        else
        {
            // Content that fits inside the view has negative overhangs, so they are negated before
            // normalizing.
            contentMin = Mathf.Clamp01( -contentMin / contentSize );
            contentMax = Mathf.Clamp01( -contentMax / contentSize );

            x = contentMin + contentMax;
            slider.value = inverted ? ( x > 0.001f ? 1f - contentMin / x : 0f ) : ( x > 0.001f ? contentMin / x : 1f );

            if ( contentSize > 0f )
            {
                contentMin = Mathf.Clamp01( contentMin / contentSize );
                contentMax = Mathf.Clamp01( contentMax / contentSize );

                x = contentMin + contentMax;
            }
        }

        UIScrollBar scrollBar = slider as UIScrollBar;

        if ( scrollBar != null ) scrollBar.barSize = 1f - x;
    }
}
