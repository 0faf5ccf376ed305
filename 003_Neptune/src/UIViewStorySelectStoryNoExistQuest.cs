/*
 * Lists the replayable cleared stories for one NPC: each cleared mission made only of movies
 * becomes a story part in the grid, and its widget is kept in listWidget for the derived view.
 * Boot only adds children, so ClearGrid removes earlier ones before a rebuild.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class UIViewStorySelectStoryNoExistQuest : MonoBehaviour {
    [SerializeField] private UIGrid grid;

    protected List<UIWidget> listWidget;

    public void Boot(
            int npcId,
            List<int> clearMissionIdList
    )
    {
		listWidget = new List<UIWidget>();

        //NPC別で最終のもののみ再生出来るようにしておく
        //NPCに出てくる順がcleridMissionDataListの順
        clearMissionIdList.Reverse();
        // The caller's list was reversed in place just above, so entries are created newest-first
        // and the caller sees the reversed order afterwards.
        foreach(var clearMissionId in clearMissionIdList)
        {
            //選択肢のあるものは外す
            if( !UIStory.IsMissionOnlyMovie( clearMissionId ) )
            {
                continue;
            }
            var script = RsGUIManager.CreateUI<UIPartsStoryStory>("Story/UIPartsStoryStoryWithoutGlow",grid,true);
            script.Boot(npcId, clearMissionId, true);
            script.SetupComplete();
            listWidget.Add(script.gameObject.GetComponent<UIWidget>());
        }
        grid.Reposition();
    }

    public List<UIWidget> GetWidgetList()
    {
        List<UIWidget> widgetList = new List<UIWidget>();
        foreach (var ui in grid.GetChildList())
        {
            widgetList.Add(ui.gameObject.GetComponent<UIWidget>());
        }
        return widgetList;
    }

    public void ClearGrid()
    {
        //Gridわりとダマされやすそうなので子関係から外してからDestroyする
        foreach( var ui in grid.GetChildList())
        {
            // Destroy only takes effect at the end of the frame, so each child is moved out of the
            // grid first; otherwise a reposition or child list in the same frame would still
            // include it.
            ui.parent = gameObject.transform;
            Destroy(ui.gameObject);
        }
    }
}
