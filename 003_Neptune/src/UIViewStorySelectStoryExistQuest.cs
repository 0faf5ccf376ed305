/*
 * Adds one highlighted entry for the current quest mission above the base view's list of cleared
 * stories. Boot fills the base grid first, then shows one of two story parts depending on whether
 * the quest includes a mission, marked not complete and glowing. The header is set from that
 * mission's blink message. The flag is stored so GetWidgetList returns the same part.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewStorySelectStoryExistQuest : UIViewStorySelectStoryNoExistQuest
{
    [SerializeField] private UIWidget headerWidget;
    [SerializeField] private UILabel headerLabel;
    [SerializeField] private GameObject existMissionObject ;
    [SerializeField] private GameObject noExistMissionObject ;
    [SerializeField] private UIPartsStoryStory questObject;
    [SerializeField] private UIPartsStoryStory questNoMissionObject;

    private bool isIncludeMission;

    public void Boot(int npcId, bool isIncludeMission, int questMissionId, List<int> clearMissionIdList)
    {
        Boot( npcId, clearMissionIdList );

        existMissionObject.SetActive(isIncludeMission);
        noExistMissionObject.SetActive(!isIncludeMission);

        var object2 = isIncludeMission ? questObject : questNoMissionObject;
        object2.gameObject.SetActive(true);
        object2.Boot(npcId, questMissionId, false);

        object2.SetupNotComplete( isIncludeMission );
        object2.EnableGlowObject();

        StoryQuestMissionData questMissionData = masterDataManager.Instance.GetStoryQuestMissionData( questMissionId );
        headerLabel.text = questMissionData.BlinkMessage;

        this.isIncludeMission = isIncludeMission;
    }

    public new List<UIWidget> GetWidgetList()
    {
        List<UIWidget> widgetList = new List<UIWidget>();
        var object2 = isIncludeMission ? questObject : questNoMissionObject;
        // Hides the base method with new, so a call through a base-typed reference still gets the
        // grid-only list. Here the order is quest part, header, then the widgets from the base
        // Boot.
        widgetList.Add(object2.gameObject.GetComponent<UIWidget>());
        widgetList.Add(headerWidget);
        widgetList.AddRange(listWidget);
        return widgetList;
    }
}
