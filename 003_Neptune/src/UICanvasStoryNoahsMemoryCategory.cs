/*
 * Builds the memory category screen. It finds the categories of all story talks the user has and
 * creates one button for each category that has at least one. A button click is forwarded to the
 * top canvas, which fades over to that category's items. Refreash empties the grid so that Boot
 * can rebuild it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICanvasStoryNoahsMemoryCategory : UICanvasWidgetBase
{
    [SerializeField]
    private UICanvasStoryNoahsMemoryTop top;
    [SerializeField]
    private UIGrid gridMovie;
    [SerializeField]
    private UIScrollView scrollView;

    public void Boot()
    {
        uStoryTalkGetInfo data = masterDataManager.Instance.StoryTalkGetInfo;
        List<int> list = data.storyTalkIdList;
        List<int> categoryIdList = new List<int>();
        // Talk ids with no matching movie are logged and skipped. Duplicate ids are kept, which
        // only changes counts.
        foreach (var talkId in list) 
        {
            StoryLocalMovieData movieData = masterDataManager.Instance.MasterStoryLocalMovieList.Find (x => x.StoryLocalMovieId == talkId);
            if (movieData == null) { 
                Debug.LogWarning ("illigal, no talkId = " + talkId);
                continue; 
            }

            categoryIdList.Add (movieData.StoryLocalMovieCategoryId);
        }
        
        List<UIWidget> targetList = new List<UIWidget>();
        foreach (var elm in masterDataManager.Instance.MasterStoryLocalMovieCategoryList)
        {
            // Categories with an id of 0 or less are never shown, and neither are those with no
            // owned talk.
            if(elm.StoryLocalMovieCategory <= 0){ continue; }
            int hitCategoryNum = categoryIdList.FindAll (x => x == elm.StoryLocalMovieCategory).Count;
            if(hitCategoryNum <= 0){ continue; }

            UIPartsStoryNoahsMemoryCategory category = RsGUIManager.CreateUI<UIPartsStoryNoahsMemoryCategory>("Story/UIPartsStoryNoahsMemoryCategory", gridMovie.gameObject);
            category.Boot(OnClickCategory, elm.StoryLocalMovieCategory);
            UIWidget widget = category.gameObject.GetComponent<UIWidget>();
            if(widget != null){ targetList.Add(widget); }
        }

        // An empty 100 by 100 widget follows the buttons in the grid. It is not added to the
        // target list.
        UIWidget spaceWidget = NGUITools.AddWidget<UIWidget>(gridMovie.gameObject, 0);
        spaceWidget.width = 100;
        spaceWidget.height = 100;

        gridMovie.Reposition();
        scrollView.ResetPosition();
        AddTargetList(0, targetList);
    }

    private void OnClickCategory(int categoryId)
    {
        RsUtil.StartCoroutineSafe(this, top.GoItem(categoryId));
    }

    public void Refreash()
    {
        foreach (Transform t in gridMovie.GetChildList())
        {
            // Destroy takes effect only at the end of the frame. Moving the child out first
            // removes it from the grid at once, so a Boot in the same frame does not lay it out
            // again.
            t.parent = this.gameObject.transform;
            GameObject.Destroy(t.gameObject);
        }
        ClearTargetList(0, true);
    }
}
