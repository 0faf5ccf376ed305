/*
 * Builds the story character list: one selectable icon per enabled local NPC entry, and a detail
 * panel for the selected NPC showing its names, description, legend card and flags. Setup fills
 * three parallel lists indexed like the master NPC list, then SetupCo loads one detail prefab per
 * NPC into detailToggle. Selecting an icon calls back into IconEnable, which records the index and
 * plays PlayNpcChange, a fade-covered swap of the panel contents. The back-number and legend-card
 * click handlers read the stored index, so it must follow the last selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICanvasStoryCharacterList : UICanvasWidgetBase
{
    [SerializeField]
    private UICompositeToggle existStoryToggle;
    [SerializeField]
    private UICompositeToggle detailToggle;
    [SerializeField]
    private UICompositeToggle backNumberToggle;
    [SerializeField]
    private UICompositeToggle rewardToggle;
    [SerializeField]
    private UITexture legendCardTexture;
    [SerializeField]
    private UILabel alphabetLabel;
    [SerializeField]
    private UILabel npcNameLabel;
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UIGrid gridObj;
    [SerializeField]
    private UILabel description;
    [SerializeField]
    private UICanvasWidgetBase canvasNpcChange;
    [SerializeField]
    private UIButtonTween legendCardButton;
    [SerializeField]
    private UICompositeToggle toggleRewardGet;

    /// <summary>
    /// Parallel to openFlgList and legendCardGetFlgList and to the first
    /// GetStoryLocalNpcListEnableNum entries of the master NPC list, so element i of each describes
    /// the same NPC.
    /// </summary>
    private List<UIPartsStoryNpcIcon> iconList;
    private List<bool> openFlgList;
    private List<bool> legendCardGetFlgList;
    /// <summary>
    /// Position of the selected NPC. UpdateDetail and UpdateFromArea set it, and OnClick_BackNumber
    /// and OnClick_LegendCard read it.
    /// </summary>
    private int index;
    private int npcId;

    public UICanvasStoryCharacterList()
    {
    }

    /// <summary>
    /// Must run before any other member uses the lists, since they are created only here. Each call
    /// starts them empty.
    /// </summary>
    public void Setup()
    {
        iconList = new List<UIPartsStoryNpcIcon>();
        openFlgList = new List<bool>();
        legendCardGetFlgList = new List<bool>();

        List<uStoryQuestTopAreaInfo> areaList = masterDataManager.Instance.StoryQuestTop.areaList;
        uStoryQuestUserTopProgressInfo userStoryQuest = masterDataManager.Instance.StoryQuestTop.userStoryQuest;
        List<StoryLocalNpcListData> storyLocalNpcListDataList = masterDataManager.Instance.MasterStoryLocalNpcListList;
        for (int i = 0; i < masterDataManager.Instance.GetStoryLocalNpcListEnableNum(); i++)
        {
            // Each icon gets IconEnable as its selection callback and its own position i, which is
            // the index it passes back.
            UIPartsStoryNpcIcon icon = RsGUIManager.CreateUI<UIPartsStoryNpcIcon>("Story/UIPartsStoryNpcIcon", gridObj);
            uStoryQuestTopAreaInfo data = areaList.Find(x => x.areaId == storyLocalNpcListDataList[i].StoryLocalNpcListId);

            int cardId = storyLocalNpcListDataList[i].LegendCardId;
            icon.Init(IconEnable, storyLocalNpcListDataList[i].AssetSymbol, i);
            bool openFlg = false;
            // An area is open only if its openFlg is positive and the user is not still at its
            // very start. With no progress record, or with progress on another stage, it is open.
            // On this area's own stage it opens only once the stage priority or the current
            // mission priority exceeds 1. For example, a current stage with priority 1 and a
            // mission with priority 1 leave openFlg false.
            if (data.openFlg > 0)
            {
                if (userStoryQuest == null)
                {
                    openFlg = true;
                }
                else
                {
                    if (userStoryQuest.storyQuestStageId != data.stageId)
                    {
                        openFlg = true;
                    }
                    else
                    {
                        StoryQuestStageData storyQuestStageData = masterDataManager.Instance.MasterStoryQuestStageList.Find(x => x.StoryQuestStageId == userStoryQuest.storyQuestStageId);
                        if (storyQuestStageData != null)
                        {
                            if (storyQuestStageData.Priority > 1)
                            {
                                openFlg = true;
                            }
                            else
                            {
                                StoryQuestMissionData storyQuestMissionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find(x => x.StoryQuestMissionId == userStoryQuest.storyQuestMissionId);
                                if (storyQuestMissionData != null && storyQuestMissionData.Priority > 1)
                                {
                                    openFlg = true;
                                }
                            }
                        }
                    }
                }
            }

            openFlgList.Add(openFlg);
            // The legend card counts as obtained when the user owns a card of the same series as
            // cardId. This flag later drives the grayscale shader and the reward toggle.
            legendCardGetFlgList.Add(masterDataManager.Instance.UserSpecialCardInfo.HasSameSeriesCard(cardId));

            iconList.Add(icon);
        }
        gridObj.Reposition();

        // Selects the first icon and index 0 directly, without IconEnable. The detail for index 0
        // is shown by SetupCo after the prefabs load. At least one enabled NPC is required here.
        iconList[0].SetSelect(true);
        index = 0;
        RsUtil.StartCoroutineSafe(this, SetupCo());
    }

    /// <summary>
    /// Selects the NPC whose list id equals areaId and returns the coroutine playing its detail
    /// change, so callers can wait on it. If no entry matches, index 0 is used.
    /// </summary>
    public Coroutine UpdateFromArea(int areaId)
    {
        int nowSelect = 0;
        List<StoryLocalNpcListData> storyLocalNpcListDataList = masterDataManager.Instance.MasterStoryLocalNpcListList;
        for (int i=0; i < masterDataManager.Instance.GetStoryLocalNpcListEnableNum(); ++i) 
        {
            if (storyLocalNpcListDataList [i].StoryLocalNpcListId == areaId) 
            {
                nowSelect = i;
                break;
            }
        }

        index = nowSelect;
        // Simulates a click on the icon. The coroutine returned is the separate PlayNpcChange
        // started just below.
        iconList[nowSelect].OnClick_Npc();

        return RsUtil.StartCoroutineSafe(this, PlayNpcChange(nowSelect));
    }

    /// <summary>
    /// Loads detail prefabs one at a time in list order, waiting for each. Each one therefore joins
    /// detailToggle's list at its NPC position, and indexValue can select by NPC index.
    /// </summary>
    private IEnumerator SetupCo()
    {
        List<StoryLocalNpcListData> storyLocalNpcListDataList = masterDataManager.Instance.MasterStoryLocalNpcListList;
        for (int i = 0; i < masterDataManager.Instance.GetStoryLocalNpcListEnableNum(); i++)
        {
            yield return RsSingleton<RsAssetManager>.Instance.LoadStoryPartsCharacterNpc(storyLocalNpcListDataList[i].AssetSymbol, (x) =>
                {
                    GameObject Detail = Instantiate<GameObject>(x);
                    RsUtil.Attach(Detail, this.detailToggle.transform);
                    this.detailToggle.AddToggleList(Detail);
                }, false);
        }

        // Sets the toggle to 1, starts the index 0 detail change, then sets the toggle back to 0 a
        // frame later. PlayNpcChange also assigns index 0 once its fade-in ends.
        detailToggle.indexValue = 1;
        UpdateDetail(0);
        yield return null;
        detailToggle.indexValue = 0;
        yield break;
    }

    /// <summary>
    /// Selection callback from the icons: highlights only the chosen icon, sets the story-exists
    /// toggle from openFlgList, then shows its detail. index must be within openFlgList.
    /// </summary>
    public void IconEnable(int index)
    {
        for (int i = 0; i < iconList.Count; i++)
        {
            iconList[i].SetSelect(i == index);
        }

        existStoryToggle.booleanValue = openFlgList[index];

        UpdateDetail(index);
    }

    private void UpdateDetail(int index)
    {
        this.index = index;

        // When the object is inactive, only the index is stored. No barrier is shown and the panel
        // is not updated, because coroutines cannot start on an inactive object.
        if (this.gameObject.activeSelf)
        {
            // PlayNpcChange hides this input barrier again at its end, so the two calls must stay
            // paired.
            RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
            RsUtil.StartCoroutineSafe(this, PlayNpcChange(index));
        }
    }

    /// <summary>
    /// Covers the panel with canvasNpcChange, swaps every field to NPC index while it is hidden,
    /// then uncovers it and lifts the barrier.
    /// </summary>
    private IEnumerator PlayNpcChange(int index)
    {
        canvasNpcChange.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvasNpcChange.FadeIn());

        StoryLocalNpcListData data = masterDataManager.Instance.MasterStoryLocalNpcListList[index];
        alphabetLabel.text = data.AlphabetName;
        npcNameLabel.text = data.Name;
        titleLabel.text = data.Title;

        uStoryQuestTopAreaInfo areaData = masterDataManager.Instance.StoryQuestTop.areaList.Find(x => x.areaId == data.StoryLocalNpcListId);
        existStoryToggle.booleanValue = openFlgList[index];
        bool isCleard = legendCardGetFlgList[index];

        int areaId = data.StoryLocalNpcListId;
        StoryQuestAreaData master = masterDataManager.Instance.GetStoryQuestAreaData(areaId);
        description.text = Misc.AdjustReturnKeyWord(data.Description);

        detailToggle.indexValue = index;

        // Entries whose LegendCardId is 0 or less load no card image and hide the reward part
        // below. The image loads asynchronously, so it can arrive after the fade-out has finished.
        if (data.LegendCardId > 0)
        {
            RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(data.LegendCardId, legendCardTexture, (x) =>
            {
                legendCardTexture.mainTexture = x;
                // The card is grayscale and its button disabled unless a same-series card is
                // owned.
                legendCardTexture.shader = masterDataManager.Instance.ShaderRef(isCleard ? masterDataManager.ShaderType.Default : masterDataManager.ShaderType.GrayScale);
                UISupporter.SetEnableButtonTween(legendCardButton, isCleard);
            }, true);
        }

        toggleRewardGet.SetBooleanValue(isCleard);
        rewardToggle.booleanValue = (data.LegendCardId > 0);

        yield return RsUtil.StartCoroutineSafe(this, canvasNpcChange.FadeOut(false, false));

        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
    }

    /// <summary>
    /// Asks the server for mission info on the selected area, then opens the back-number dialog
    /// booted as a chapter for that area. An error leaves the screen unchanged.
    /// </summary>
    private void OnClick_BackNumber()
    {
        StoryLocalNpcListData dataLocalNpc = masterDataManager.Instance.MasterStoryLocalNpcListList[index];
        APIRequestStoryMissionInfo request = new APIRequestStoryMissionInfo();
        request.areaId = dataLocalNpc.StoryLocalNpcListId;

        APIAgent.Instance.Access<uStoryQuestMissionInfo>(
            request,
            (res) =>
            {
                UIDialogStoryBackNumber dlg = RsGUIManager.ReqDialog<UIDialogStoryBackNumber>("Story/UIDialogStoryBackNumber");
                dlg.BootAsChapter(request.areaId);
            },
            (err) =>
            {
            });
    }

    private void OnClick_LegendCard()
    {
        // Passes the selected entry's list id to UIStory.
        StoryLocalNpcListData dataLocalNpc = masterDataManager.Instance.MasterStoryLocalNpcListList[index];
        UIStory.OnClick_LegendCard(dataLocalNpc.StoryLocalNpcListId);
    }
}
