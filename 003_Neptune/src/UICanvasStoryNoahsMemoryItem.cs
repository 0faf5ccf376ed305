/*
 * Lists the memory entries of one category. For each owned talk whose movie belongs to categoryId,
 * it creates a memory part, registers its widget as a target and configures it with the talk id,
 * skipping talks with no movie. A 100 by 100 spacer ends the grid. Refreash detaches and destroys
 * all grid children and clears targets before the next Boot.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICanvasStoryNoahsMemoryItem : UICanvasWidgetBase
{
    [SerializeField]
    private UIGrid gridMovie;
    [SerializeField]
    private UIScrollView scrollView;

    public void Boot(int categoryId)
    {
        uStoryTalkGetInfo data = masterDataManager.Instance.StoryTalkGetInfo;

        List<int> list = data.storyTalkIdList;
        List<UIWidget> targetList = new List<UIWidget>();
        foreach (var talkId in list) 
        {
            StoryLocalMovieData movieData = masterDataManager.Instance.MasterStoryLocalMovieList.Find (x => x.StoryLocalMovieId == talkId);
            if(movieData == null){ continue; }
            if(movieData.StoryLocalMovieCategoryId != categoryId){ continue; }
            UIPartsStoryNoahsMemory m = RsGUIManager.CreateUI<UIPartsStoryNoahsMemory>("Story/UIPartsStoryNoahsMemory", gridMovie.gameObject);
            UIWidget widget = m.gameObject.GetComponent<UIWidget>();
            if(widget != null){ targetList.Add(widget); }

            // SetupModel also stores the category, so a finished playback can return to it.
            m.SetupModel(talkId, movieData.StoryLocalMovieCategoryId);
        }

        UIWidget spaceWidget = NGUITools.AddWidget<UIWidget>(gridMovie.gameObject, 0);
        spaceWidget.width = 100;
        spaceWidget.height = 100;

        gridMovie.Reposition();
        scrollView.ResetPosition();

        AddTargetList(0, targetList);
    }

    public void Refreash()
    {
        foreach (Transform t in gridMovie.GetChildList())
        {
            t.parent = this.gameObject.transform;

            GameObject.Destroy(t.gameObject);
        }
        ClearTargetList(0, true);
    }
}
