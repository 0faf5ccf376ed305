/*
 * Drives one stage banner in the world quest list and the drop-down list of its quests. SetData
 * waits for uStageData and picks the banner look from its lock and clear flags. It then builds or
 * reuses one quest item per quest, kept in step by index with questClearToggle, questFocusEffect,
 * questListParent and particlePlusList. OpenPanel slides the list frame in and hands off to
 * tutorial talks when the slide ends, and OpenQuestList fades the items in; ClosePanel and the
 * NoTime variants undo this. BootQuestClear and PlayClear animate a newly cleared quest's mark,
 * and cb_StartQuest runs btnCallback once when a quest is chosen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LorvivioAssetBundleHelper;

public class UIPartsWorldStageListItem : MonoBehaviour
{
    //--------------------------------------------------------------------------

    private enum TOGGLE_CLEAR
    {
        /// <summary>
        /// These values are cast to int as questClearToggle indices (NONE 0 up to LOCK 4), so their
        /// order must match the toggle's states; PlayClear moves a mark from PLUS_EFFECT (2) to
        /// CLEAR (3).
        /// </summary>
        NONE,
        NOT_CLEAR,
        PLUS_EFFECT,
        CLEAR,
        LOCK,
    }
    /// <summary>
    /// Order matches the literals given to toggleStageName.indexValue: 0 for a normal stage, 1 for
    /// a locked one, 2 for the last stage.
    /// </summary>
    private enum TOGGLE_NAME
    {
        NORMAL,
        LOCK,
        LAST,
    }

    //--------------------------------------------------------------------------

    [HideInInspector]
    public bool IsBootSubTutorial = false;

    /// <summary>
    /// Makes both the clear view and the unlocked view use the LAST name style (index 2) instead of
    /// NORMAL (0).
    /// </summary>
    public bool IsLastStage = false;

    /// <summary>
    /// Its transform anchors the tutorial talk events started from completeOpenPanel.
    /// </summary>
    [HideInInspector]
    public UIScreenWorldQuestList rootObj;

    [SerializeField]
    private UIPanel rootPanel;

    [SerializeField]
    private UIPanel childPanel;

    [SerializeField]
    public UIButtonTween BtStageBanner;

    [SerializeField]
    public UITexture textureStageFrame;

    [SerializeField]
    public GameObject effectSelectGlow;

    //ステージ名
    [SerializeField]
    private UILabel labelStageName;

    //クエスト一覧のヘッダ部分
    [SerializeField]
    private UITable tableQuestToggle;
    /// <summary>
    /// One clear-state toggle per quest slot, read at the same index as uStageData.questList and
    /// set from TOGGLE_CLEAR values.
    /// </summary>
    [SerializeField]
    private List<UICompositeToggle> questClearToggle;

    /// <summary>
    /// One focus effect per quest slot; SetData turns all of them off, then turns on only the focus
    /// quest's effect.
    /// </summary>
    [SerializeField]
    private List<ParticleActivation> questFocusEffect;

    /// <summary>
    /// Per-slot particles that PlayClear shows while a mark is in its PLUS_EFFECT state.
    /// </summary>
    [SerializeField]
    private List<ParticleActivation> particlePlusList;

    [SerializeField]
    private UICompositeToggle toggleStageName;

    [Header("宝箱周り")]
    [SerializeField]
    private UICompositeToggle closeBox;
    [SerializeField]
    private UICompositeToggle openBox;
    [SerializeField]
    private GameObject spriteNew;
    [SerializeField]
    private GameObject spriteClear;

    [SerializeField]
    private GameObject effectFloorLight;
    [SerializeField]
    private GameObject effectRewardLight;


    [SerializeField]
    private UICompositeToggle toggleBase;

    [SerializeField]
    private UICompositeToggle toggleQuestHead;

    [Header("クエストリスト回り")]
    [SerializeField]
    private GameObject panelQuestList;

    [SerializeField]
    private UISprite questListFrame;

    [SerializeField]
    private UISprite questListArrow;

    /// <summary>
    /// One parent per quest slot: SetData creates item i under entry i, and HiddenQuestList empties
    /// every entry.
    /// </summary>
    [SerializeField]
    private List<GameObject> questListParent;

    //お知らせ
    [SerializeField]
    private ParticleActivation particleNew;
    [SerializeField]
    private AnimationTransformController controllerNew;

    //ステージ固有のデータ
    public uStageListData uStageData;

    //クエストが選択された際に呼ばれるコールバック処理で指定します。
    public Action btnCallback;

    //--------------------------------------------------------------------------

    private bool m_isOpen;
    /// <summary>
    /// SetData resets the backing field to false each time it runs.
    /// </summary>
    public bool IsOpen { get { return m_isOpen; } set { m_isOpen = value; } }

    //--------------------------------------------------------------------------

    private List<UIPartsWorldQuestListItem> questListItem = new List<UIPartsWorldQuestListItem>();

    /// <summary>
    /// Compared with each quest's worldQuestId in SetData; the matching item is flagged to play the
    /// clear animation in BootQuestClear.
    /// </summary>
    [HideInInspector]
    public int clearQuestId = 0;

    [SerializeField]
    private UICompositeToggle toggleStepBonus;

    /// <summary>
    /// Holds the talk object that OpenPanel hides during the first-go-quest sub tutorial, so
    /// completeOpenPanel can show it again.
    /// </summary>
    private GameObject m_goTalkMain = null;
    
    //--------------------------------------------------------------------------

    public Transform GetQuestListItemCenter()
    {
        // With 4 items, count is 2 and item 1 is returned; with 1 item, item 0; with 0 items, index -1 throws.
        int count = (questListItem.Count + 1) / 2;
        UIPartsWorldQuestListItem _item = questListItem[count - 1];
        return _item.transform;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop walks
    /// the children by index. Clearing questListItem makes the next SetData create fresh items
    /// instead of reusing destroyed ones.
    /// </summary>
    public void HiddenQuestList()
    {
        foreach (GameObject parent in questListParent)
        {
            Transform t = parent.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                // インスタンス取得
                Transform c = t.GetChild(i);
                UnityEngine.Object.Destroy(c.gameObject);
            }
        }
        questListItem.Clear();
    }

    void Awake()
    {
        foreach (ParticleActivation plus in particlePlusList)
        {
            UISupporter.SetupAwake(plus);
        }
        UISupporter.SetupAwake(particleNew);
    }
    
    void Start()
    {
        // NGUI draws higher depths on top, so the root panel (3) renders above the child panel
        // (2).
        rootPanel.depth = 3;
        childPanel.depth = 2;
    }

    /// <summary>
    /// Items are refreshed one after another, each hidden for one frame in turn, so five items take
    /// about five frames.
    /// </summary>
    public IEnumerator RefreashQuestListItem()
    {
        //再表示までに間を空ける処理
        for(int idx=0; idx<questListItem.Count; idx++)
        {
            UIPartsWorldQuestListItem elm = questListItem[idx];
            yield return RsUtil.StartCoroutineSafe(this, RefreashQuestListItemItem(elm));
        }
    }

    private IEnumerator RefreashQuestListItemItem(UIPartsWorldQuestListItem elm)
    {
        elm.gameObject.SetActive(false);
        yield return null;
        elm.gameObject.SetActive(true);
    }

    /// <summary>
    /// Cleared look: open chest, clear mark, and no glow, floor light or reward light.
    /// UpdateViewStageUnlock sets the opposite of most of these, so a change here usually needs the
    /// matching change there.
    /// </summary>
    public void UpdateViewStageClear()
    {
        spriteNew.SetActive(false);
        spriteClear.SetActive(true);
        effectSelectGlow.gameObject.SetActive(false);
        openBox.gameObject.SetActive(true);
        openBox.booleanValue = false;

        closeBox.gameObject.SetActive(false);
        effectFloorLight.SetActive(false);
        effectRewardLight.SetActive(false);
        toggleBase.booleanValue = false;
        toggleQuestHead.booleanValue = false;
        // 2 is TOGGLE_NAME.LAST and 0 is NORMAL.
        toggleStageName.indexValue = IsLastStage ? 2 : 0;
    }

    public void UpdateViewStageUnlock()
    {
        spriteNew.SetActive(true);
        spriteClear.SetActive(false);
        effectSelectGlow.gameObject.SetActive(true);
        effectFloorLight.SetActive(true);
        effectRewardLight.SetActive(true);
        closeBox.gameObject.SetActive(true);
        closeBox.booleanValue = true;
        openBox.gameObject.SetActive(false);
        toggleBase.booleanValue = true;
        toggleQuestHead.booleanValue = false;
        toggleStageName.indexValue = IsLastStage ? 2 : 0;
    }

    /// <summary>
    /// The lock flag is checked before the clear flag, so a locked stage shows the locked look even
    /// when achievementFlg is 1. achievementFlg is an int, and only the value 1 counts as cleared;
    /// any other value, such as 0, gives the unlocked look. The locked branch leaves
    /// effectSelectGlow as it was.
    /// </summary>
    private void UpdateViewStage()
    {
        //閉じてる状態、クリアした状態、開いた状態がある(宝箱開く→によって開かれた宝箱、宝箱　※新着フラグと兼用の予定)
        if (uStageData.lockingFlg)
        {
            //以下のための設定
            spriteNew.SetActive(false);
            spriteClear.SetActive(false);
            closeBox.gameObject.SetActive(true);
            closeBox.booleanValue = false;
            openBox.gameObject.SetActive(false);
            effectFloorLight.SetActive(false);
            effectRewardLight.SetActive(false);
            toggleBase.booleanValue = false;
            toggleQuestHead.booleanValue = true;
            // 1 is TOGGLE_NAME.LOCK.
            toggleStageName.indexValue = 1;
        }
        else if (uStageData.achievementFlg == 1)
        {
            this.UpdateViewStageClear();
        }
        else
        {
            this.UpdateViewStageUnlock();
        }

        // Runs for all three states, after the style index has been chosen.
        labelStageName.text = uStageData.stageName;
        UISupporter.SetToggleLabel(toggleStageName, labelStageName.text);
    }
    
    /// <summary>
    /// Refreshes only the first quest item by re-reading its data through UISupporter with the same
    /// worldQuestId. SetData must have created at least one item first, or the index throws.
    /// </summary>
    public void UpdateQuestHead()
    {
        UIPartsWorldQuestListItem listItem = questListItem[0];
        listItem.uQuestData = UISupporter.GetQuestData(listItem.uQuestData.worldQuestId);
        listItem.SetData();
    }

    /// <summary>
    /// Waits frame by frame until uStageData is assigned, so it can be started before the data
    /// arrives. If the data stays null, it never ends.
    /// </summary>
    public IEnumerator SetData()
    {
        LogHelper.Log(">@>@>@>@> UIPartsWorldStageListItem - SetData : AAA");

        while (uStageData == null)
        {
            yield return null;
        }
        toggleStepBonus.booleanValue = false;
        LogHelper.Log(">@>@>@>@> UIPartsWorldStageListItem - SetData : BBB");

        m_isOpen = false;

        this.UpdateViewStage();

        //クエストクリアへ
        foreach (UICompositeToggle _toggle in this.questClearToggle)
        {
            // Every slot is reset to NONE first, so slots beyond the current quest count show no
            // state.
            _toggle.indexValue = (int)TOGGLE_CLEAR.NONE;
        }

        for (int i = 0; i < this.questFocusEffect.Count; i++)
        {
            this.questFocusEffect[i].SetActivate(false);
            this.questFocusEffect[i].gameObject.SetActive(false);
        }

        // Places the frame at y 512 before any opening; OpenPanel later starts its slide from 550.
        this.questListFrame.transform.localPosition = new Vector3(0f, 512f, 0f);

        // Ends up as the index of the last quest that is neither locked nor cleared. If every
        // quest is locked or cleared, it stays 0 and the first slot gets the focus effect.
        int _focusIdx = 0;
        for (int i = 0; i < uStageData.questList.Count; ++i)
        {
            UIPartsWorldQuestListItem ui = null;
            // Items are reused by index, and a slot is created only when the list is shorter.
            // questListParent, questClearToggle and questFocusEffect therefore need at least as
            // many entries as there are quests.
            if (this.questListItem == null || this.questListItem.Count <= i)
            {
                ui = RsGUIManager.CreateUI<UIPartsWorldQuestListItem>("Quest/UIPartsWorldQuestListItem", this.questListParent[i], true);
                ui.RootObj = this;
                questListItem.Add(ui);
            }
            else
            {
                ui = questListItem[i];
            }
            // Starts almost transparent; OpenQuestList or OpenQuestListNoTime later raises it to
            // 1.
            ui.widgetMain.alpha = 0.01f;

            LogHelper.Log("taro_log @@@@@ i : " + i);
            LogHelper.Log("taro_log @@@@@ lockingFlg : " + uStageData.questList[i].lockingFlg);
            LogHelper.Log("taro_log @@@@@ achievementFlg : " + uStageData.questList[i].achievementFlg);

            uQuestListData questData = uStageData.questList[i];
            if (questData.lockingFlg)
            {
                // Lock wins over clear: a locked quest shows LOCK (4) whatever its achievementFlg
                // is.
                this.questClearToggle[i].indexValue = (int)TOGGLE_CLEAR.LOCK;
            }
            else if (questData.achievementFlg)
            {
                this.questClearToggle[i].indexValue = (int)TOGGLE_CLEAR.CLEAR;
            }
            else
            {
                this.questClearToggle[i].indexValue = (int)TOGGLE_CLEAR.NOT_CLEAR;
                _focusIdx = i;
            }
            // Only quests whose id equals clearQuestId get the flag; BootQuestClear reads it to
            // pick which marks to animate.
            ui.IsPlayClearEffect = (questData.worldQuestId == this.clearQuestId);
            
            ui.gameObject.SetActive(true);

            ui.uQuestData = uStageData.questList[i];
            // Every item shares cb_StartQuest, which runs btnCallback only on the first call.
            ui.btnCallback = cb_StartQuest;//再生する
            ui.widgetMain.SetDirty();
            ui.SetData();

            // MCRから参照しても表示されるように
            UIPanel _panel = NGUITools.FindInParents<UIPanel>(this.questListParent[i]);
            _panel.Refresh();

            // Spreads item setup over frames by yielding after i = 4, 9, 14 and so on. With 7
            // quests there is a single pause, after the fifth item.
            if( i % 5 == (5 - 1) )
            {
                yield return null;
            }

        }
        tableQuestToggle.Reposition();
        // If the stage has no quests, _focusIdx is still 0, so questFocusEffect needs an entry at
        // index 0. The effect's GameObject is enabled one frame before its particles are
        // activated.
        this.questFocusEffect[_focusIdx].gameObject.SetActive(true);
        yield return null;
        this.questFocusEffect[_focusIdx].SetActivate(true);
    }

    /// <summary>
    /// Walks the quests in order and waits for each flagged clear animation before moving on. A
    /// flagged quest's focus effect is paused during PlayClear and restarted afterwards; any other
    /// quest's effect is restarted only if GetEnable reports it enabled. PlayClear takes a 1-based
    /// priority, hence i + 1. It reads questListItem by index, so SetData must have built the items
    /// first.
    /// </summary>
    public IEnumerator BootQuestClear(int clearId)
    {
        for (int i = 0; i < this.uStageData.questList.Count; i++)
        {
            ParticleActivation _par = this.questFocusEffect[i];
            UIPartsWorldQuestListItem ui = this.questListItem[i];
            if (true == ui.IsPlayClearEffect)
            {
                _par.SetActivate(false);
                yield return RsUtil.StartCoroutineSafe(this, this.PlayClear(i + 1));
                _par.SetActivate(true);
            }
            else if( true == _par.GetEnable )
            {
                _par.SetActivate(true);
            }
        }
        yield break;
    }

    /// <summary>
    /// btnCallback is cleared after one call, so further quest clicks do nothing until a new
    /// callback is assigned. All focus effects stop either way.
    /// </summary>
    private void cb_StartQuest()
    {

        if (this.btnCallback != null)
        {
            this.btnCallback();
            this.btnCallback = null;
        }

        for (int i = 0; i < this.uStageData.questList.Count; i++)
        {
            this.questFocusEffect[i].SetActivate(false);
        }
    }

    /// <summary>
    /// time sets only the slide duration; the frame always starts from y 550, the same spot
    /// ClosePanel slides it back to.
    /// </summary>
    public void OpenPanel(float time = 0.3f)
    {
        LogHelper.Log("taro_log @@@@@ OpenPanel");

        // During the first-go-quest sub tutorial, the current talk object is hidden while the list
        // slides in; completeOpenPanel shows it again.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
        {
            m_goTalkMain = RsSingleton<TalkManager>.Instance.GetTalkMainObject();
            if (m_goTalkMain != null)
            {
                m_goTalkMain.SetActive(false);
            }
        }

        this.panelQuestList.SetActive(true);
        this.questListFrame.transform.localPosition = new Vector3(0f, 550f, 0f);
        this.questListFrame.gameObject.SetActive(true);


        // The final y drops by 96 for each quest, 96 × (5 − count): 1 quest gives 384 and 4 give
        // 96. A count of 0, or more than 4, leaves y at 0.
        int questCount = this.uStageData.questList.Count;
        float y = 0f;
        if (questCount == 1)
        {
            y = 384f;
        }
        else if (questCount == 2)
        {
            y = 288f;
        }
        else if (questCount == 3)
        {
            y = 192f;
        }
        else if (questCount == 4)
        {
            y = 96f;
        }


        string _strName = "MoveTo__ListPanel";
        // The open and close slides share this tween name, so stopping it first keeps an
        // unfinished slide from fighting the new one.
        iTween.StopByName(this.questListFrame.gameObject, _strName);
        // iTween calls completeOpenPanel by name on this GameObject when the slide ends, so
        // renaming that method breaks the hand-off without a compile error.
        iTween.MoveTo(this.questListFrame.gameObject, iTween.Hash(
            "name", _strName,
            "y", y,
            "isLocal", true,
            "time", time,
            "delay", 0f,
            "easeType", iTween.EaseType.easeOutCubic,
            "oncomplete", "completeOpenPanel",
            "oncompletetarget", this.gameObject)
        );
    }

    /// <summary>
    /// Handles at most one of two sub tutorials, checking AFTER_QUEST_LIST_COST first. In that case
    /// talk 001 runs; when it ends, the sub tutorial is reported finished, and talk 002 starts only
    /// if rootObj still exists and BattleManager is not initialized. In the first-go-quest case,
    /// the talk object hidden by OpenPanel is shown again, or talk 002 is started if there is none.
    /// </summary>
    void completeOpenPanel()
    {
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_LIST_COST))
        {
            IsBootSubTutorial = true;
            RsSingleton<TalkManager>.Instance.ResetCloseTalk();
            RsSingleton<TalkManager>.Instance.SetEventData(rootObj.transform, "evt_talk_tutorial_001");
            RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_QUEST_QUEST_LIST_001", delegate
            {
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_LIST_COST, delegate
                {
                    if (rootObj != null && rootObj.transform != null && RsSingleton<BattleManager>.Instance.IsInit() == false)
                    {
                        RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_QUEST_QUEST_LIST_002", delegate
                        {
                        }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER);
                    }
                });
            }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.RESET);
        }
        else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
        {
            IsBootSubTutorial = true;
            m_goTalkMain = RsSingleton<TalkManager>.Instance.GetTalkMainObject();
            if (m_goTalkMain != null)
            {
                m_goTalkMain.SetActive(true);
            }
            else
            {
                RsSingleton<TalkManager>.Instance.ResetCloseTalk();
                RsSingleton<TalkManager>.Instance.SetEventData(rootObj.transform, "evt_talk_tutorial_001");
                RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_QUEST_QUEST_LIST_002", delegate
                {
                }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER);

            }
        }
    }

    /// <summary>
    /// Each item fades from its current alpha to 1 over 0.2 s, staggered by 0.025 s per index, so
    /// item 3 starts after 0.075 s. The update callback is found by name (OnUpdateQuestListValue
    /// plus the index), and handlers exist only for indices 0 to 4, so the fade covers at most five
    /// items.
    /// </summary>
    public void OpenQuestList()
    {
        string _strName = "";
        for (int i = 0; i < this.questListItem.Count; i++)
        {
            _strName = "questList_alpha_" + i;
            // CloseQuestList uses the same tween name, so an opening fade cancels a closing one on
            // the same item.
            iTween.StopByName(this.questListItem[i].gameObject, _strName);
            iTween.ValueTo(this.questListItem[i].gameObject, iTween.Hash(
                "name", _strName,
                "from", this.questListItem[i].widgetMain.alpha,
                "to", 1.0f,
                "time", 0.2f,
                "delay", 0f + (0.025f * i),
                "onupdate", "OnUpdateQuestListValue" + i,
                "onupdatetarget", this.gameObject)
            );
        }
    }

    public void OpenQuestListNoTime()
    {
        for (int i = 0; i < this.questListItem.Count; i++)
        {
            this.questListItem[i].widgetMain.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Works like OpenQuestList but fades down to 0.01, the same value SetData gives new items.
    /// </summary>
    public void CloseQuestList()
    {
        string _strName = "";
        for (int i = 0; i < this.questListItem.Count; i++)
        {
            _strName = "questList_alpha_" + i;
            iTween.StopByName(this.questListItem[i].gameObject, _strName);
            iTween.ValueTo(this.questListItem[i].gameObject, iTween.Hash(
                "name", _strName,
                "from", this.questListItem[i].widgetMain.alpha,
                "to", 0.01f,
                "time", 0.2f,
                "delay", 0f + (0.025f * i),
                "onupdate", "OnUpdateQuestListValue" + i,
                "onupdatetarget", this.gameObject)
            );
        }
    }

    public void CloseQuestListNoTime()
    {
        for (int i = 0; i < this.questListItem.Count; i++)
        {
            this.questListItem[i].widgetMain.alpha = 0.01f;
        }
    }

    /// <summary>
    /// These handlers are the targets of the per-index onupdate names built in OpenQuestList and
    /// CloseQuestList. iTween finds them by name, so they must keep exactly these names.
    /// </summary>
    private void OnUpdateQuestListValue0(float _a)
    {
        this.questListItem[0].widgetMain.alpha = _a;
    }

    private void OnUpdateQuestListValue1(float _a)
    {
        this.questListItem[1].widgetMain.alpha = _a;
    }

    private void OnUpdateQuestListValue2(float _a)
    {
        this.questListItem[2].widgetMain.alpha = _a;
    }

    private void OnUpdateQuestListValue3(float _a)
    {
        this.questListItem[3].widgetMain.alpha = _a;
    }

    private void OnUpdateQuestListValue4(float _a)
    {
        this.questListItem[4].widgetMain.alpha = _a;
    }

    /// <summary>
    /// Slides the frame back to y 550, where OpenPanel starts it; completeClosePanel then hides the
    /// objects.
    /// </summary>
    public void ClosePanel()
    {
        LogHelper.Log("taro_log @@@@@ ClosePanel");

        float y = 550f;
        string _strName = "MoveTo__ListPanel";
        iTween.StopByName(this.questListFrame.gameObject, _strName);
        iTween.MoveTo(this.questListFrame.gameObject, iTween.Hash(
            "name", _strName,
            "y", y,
            "isLocal", true,
            "time", 0.3f,
            "delay", 0f,
            "easeType", iTween.EaseType.easeOutCubic,
            "oncomplete", "completeClosePanel",
            "oncompletetarget", this.gameObject)
        );
    }

    /// <summary>
    /// Moves the frame 550 up from wherever it is rather than to a fixed spot, so a frame at y 192
    /// ends at 742. OpenPanel sets an absolute start position, so the offset does not pile up
    /// across openings. Both objects are hidden at once.
    /// </summary>
    public void ClosePanelNoTime()
    {
        this.questListFrame.gameObject.transform.localPosition = new Vector3(this.questListFrame.gameObject.transform.localPosition.x,
                                                                             this.questListFrame.gameObject.transform.localPosition.y + 550f,
                                                                             this.questListFrame.gameObject.transform.localPosition.z);

        this.questListFrame.gameObject.SetActive(false);
        this.panelQuestList.SetActive(false);
    }

    private void completeClosePanel()
    {
        // The coroutine is started by its name string, so renaming co_WaitClosePanel breaks this
        // call without a compile error.
        RsUtil.StartCoroutineSafe(this, "co_WaitClosePanel");
    }

    /// <summary>
    /// Hides the frame one frame after the slide ends, and the list panel one frame after that.
    /// </summary>
    private IEnumerator co_WaitClosePanel()
    {
        yield return null;

        this.questListFrame.gameObject.SetActive(false);

        yield return null;

        this.panelQuestList.SetActive(false);

    }


    /// <summary>
    /// Uses the same order as UpdateViewStage (lock first, then achievementFlg equal to 1), so the
    /// glow shows only for an unlocked, uncleared stage.
    /// </summary>
    public void DispSelectGlow()
    {
        if (this.uStageData.lockingFlg == true)
        {
            this.effectSelectGlow.SetActive(false);
        }
        else if (this.uStageData.achievementFlg == 1)
        {
            this.effectSelectGlow.SetActive(false);
        }
        else
        {
            this.effectSelectGlow.SetActive(true);
        }
    }

    private void OnClick_StageBanner()
    {
    }

    /// <summary>
    /// priority is 1-based, so priority 1 plays slot 0. The mark holds PLUS_EFFECT for half the
    /// head particle system's duration (1 s for a 2 s system), then switches to CLEAR and the
    /// particles are hidden.
    /// </summary>
    public IEnumerator PlayClear(int priority)
    {
        int index = priority - 1;
        UICompositeToggle toggle = this.questClearToggle[index];
        toggle.indexValue = (int)TOGGLE_CLEAR.PLUS_EFFECT;
        particlePlusList[index].gameObject.SetActive(true);
        ParticleSystem p = particlePlusList[index].GetParticleSystemHead();
        yield return new WaitForSeconds(p.duration / 2);
        toggle.indexValue = (int)TOGGLE_CLEAR.CLEAR;
        particlePlusList[index].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the new mark and runs the notice animation, then turns the particle and controller off
    /// after controllerNew.CallBackTime; spriteNew stays on.
    /// </summary>
    public IEnumerator PlayStageNew()
    {
        spriteNew.gameObject.SetActive(true);
        UISupporter.SetActive(particleNew, controllerNew, isActive: true);
        controllerNew.AnimationSequence();
        yield return new WaitForSeconds(controllerNew.CallBackTime);
        UISupporter.SetActive(particleNew, controllerNew, isActive: false);
    }

    /// <summary>
    /// Index 2 is TOGGLE_CLEAR.PLUS_EFFECT, applied to the first quest slot.
    /// </summary>
    public void Test()
    {
        questClearToggle[0].indexValue = 2;
    }
}
