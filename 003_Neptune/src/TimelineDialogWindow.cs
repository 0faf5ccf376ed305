/*
 * Pauses an AnimatorTimeline take at points where the take calls in, shows a tutorial or event
 * dialog, and resumes the take when that dialog reports back. Most public Apper methods record the
 * playing take and time, pause the timeline, save Time.timeScale into m_keppTimeScale and start a
 * coroutine that opens the dialog, usually one frame later. The close callback (EventEndCallback
 * or a variant) saves the current scale, sets it to 0 and resumes the timeline.
 * AnimatorTimelineResume then puts the saved scale back one frame later. The tutorial gacha path
 * loops through a card panel, a random card swap and a replay of a take, then registers the card
 * through the API.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimelineDialogWindow : MonoBehaviour
{
    string m_ResumeTrackName;
    float  m_ResumeTime;
    /// <summary>
    /// Time scale saved before a pause or a resume and written back by the coroutines; every path
    /// shares it, so a later call overwrites the value an earlier one saved.
    /// </summary>
    float  m_keppTimeScale;
    List<AMTween> CancelTweens = new List<AMTween>(); //AMTweener(モーション０)

    public GameObject dialogPrefab;
    /// <summary>
    /// Card panel of the tutorial gacha, alive from co_ApperDialogYesNoMessage until either button
    /// handler destroys it and clears this field.
    /// </summary>
    UIPartsCardDetailStatus10 partCardDetailStatus;
    /// <summary>
    /// Take and frame handed to ApperDialogYesNoMessage, kept so the panel's parameterless button
    /// handlers can replay that take.
    /// </summary>
    string m_takeName;
    int    m_frame;

    public void ApperDialogUserName()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        // Stores the running time plus one fifteenth of a second; a running time of 2.0 gives
        // about 2.067.
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        // The dialog is opened from a coroutine tied to this component rather than directly.
        RsUtil.StartCoroutineSafe(this, _ApperDialogUserName());
    }

    IEnumerator _ApperDialogUserName()
    {
        // A loop of one iteration yields exactly one frame before the dialog request.
        for(int i = 0; i < 1; ++i) { yield return null; }
        // EventUserNameEndCallback advances the tutorial scene before resuming the timeline.
        RsGUIManager.ReqDialog("Tutorial/UIDialogTutorialInputUserName", false, EventUserNameEndCallback);
        // Writes back the scale saved before the pause, undoing any change made to Time.timeScale
        // in the meantime.
        Time.timeScale = m_keppTimeScale;
    }

    public void ApperDialogJobSelect()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperDialogJobSelect());
    }

    IEnumerator _ApperDialogJobSelect()
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
        // Job selection closes through EventJobSelectEndCallback, which updates the opening take's
        // avatar before resuming.
        RsGUIManager.ReqDialog("Tutorial/UIDialogTutorialJobSelect", false, EventJobSelectEndCallback);
        Time.timeScale = m_keppTimeScale;
    }

    public void ApperDialogInvitationCode()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperDialogInvitationCode());
    }

    IEnumerator _ApperDialogInvitationCode()
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
        RsGUIManager.ReqDialog("Tutorial/UIDialogTutorialInviteCode", false, EventEndCallback);
        Time.timeScale = m_keppTimeScale;
    }

    public void ApperialogTutorialArmsEquipment()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperialogTutorialArmsEquipment());
    }

    IEnumerator _ApperialogTutorialArmsEquipment()
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
        RsGUIManager.ReqDialog("Tutorial/UIDialogTutorialArmsEquipment", false, EventEndCallback);
        Time.timeScale = m_keppTimeScale;
    }

    public void ApperCardDetail()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperCardDetail());
    }
    
    IEnumerator _ApperCardDetail()
    {
    	// This coroutine does not wait a frame, so the card dialog opens in the same frame as the
    	// pause.
    	Time.timeScale = m_keppTimeScale;
    	UIDialogCardDetail dialog =RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", false, (x)=>
    	{
		// In a running tutorial the scene event fires first and EventEndCallback runs from its
		// completion callback; without a TutorialManager, or outside the tutorial, the timeline
		// resumes right away.
		if (RsSingleton<TutorialManager>.Instance != null)
		{
		    if(RsSingleton<TutorialManager>.Instance.IsTutorial) TutorialManager.NextSceneEvent(true, ()=> EventEndCallback(x));
		    else  EventEndCallback(x);
		}
		else EventEndCallback(x);
    	});
    	// Options are set on the returned dialog after the request, along with the card drawn in
    	// the opening animation data.
    	dialog.IsNoUseAnim = false;
    	dialog.IsUseBg = false;
    	dialog.IsUseIcons = false;
    	dialog.CardId = masterDataManager.AnimationOpeningData.OutCard;
	Time.timeScale = m_keppTimeScale;
	yield break;
    }
    IEnumerator waitApperCardDetail(int x)
    {
    	for(int i = 0; i < 5; ++i) { yield return null; }
		EventEndCallback(x);
    }

    public void ApperEquipEnhanceSet()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperEquipEnhanceSet());
    }

    IEnumerator _ApperEquipEnhanceSet()
    {
        // No dialog is shown: after half a second of scaled time the timeline resumes through
        // EventEndCallback with value 0.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = m_keppTimeScale;
        EventEndCallback(0);
    }

    //業務講師、のメッセージ表示
    public void ApperLecture(string EventId, string GroupId)
    {
    }
    IEnumerator _ApperLecture(string EventId, string GroupId)
    {
        for(int i = 0; i < 1; ++i) { yield return null; }

        GameObject obj = GameObject.Find("UIScreenTutorial");
        RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, EventId);
        TalkMessageData message_data = RsSingleton<TalkManager>.Instance.GetTalkMessageData(GroupId, 1, false);
        UIDialogLecture dialog = RsGUIManager.ReqDialog<UIDialogLecture>("UIDialogLecture", false, EventEndCallback);
        dialog.Initialize(message_data.title, message_data.message, 1);
        Time.timeScale = m_keppTimeScale;
    }

    public void ApperJobDeathblow(int MaterialType)
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperJobDeathblow(MaterialType));
    }

    IEnumerator _ApperJobDeathblow(int MaterialType)
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
        // MaterialType 0 selects action abilities for the edit screen; any other value selects
        // support abilities.
        masterDataManager.statusWork.abilityEditData.editAbilityType = MaterialType == 0 ? AbilityData.eType.Action : AbilityData.eType.Support;
        GameObject TakeOpening = GameObject.Find("Take_Opening");
        // Each lookup is by scene object name and is skipped when the object or its component is
        // missing; the opening skip type is set to Non only when the SkipController component
        // exists.
        if (TakeOpening != null)
        {
            AnimatorTakeOpening animatorTakeOpening = TakeOpening.GetComponent<AnimatorTakeOpening>();
            if (animatorTakeOpening != null)
            {
                animatorTakeOpening.SkipOffForSendMessage();
            }
        }
        GameObject go = GameObject.Find("SkipController");
        if (go != null)
        {
            SkipController controller = go.GetComponent<SkipController>();
            if (controller != null)
            {
                controller.SkipOff();
                masterDataManager.AnimationOpeningData.SkipType = AnimationOpening.OPSkipType.Non;
            }
        }

        RsGUIManager.ReqDialog("Job/UIDialogSimpleJobDeathblow", false, EventEndCallback);
        Time.timeScale = m_keppTimeScale;
    }
    public void ApperDialogGVGOpening()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperDialogGVGOpening());
    }

    IEnumerator _ApperDialogGVGOpening()
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
    }

    /// <summary>
    /// ミニゲーム「怒ゾリカウント停止」で「10000pt」突破後の報酬獲得　演出
    /// </summary>
    public void ErrandRodoriCountStopReward()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, co_ErrandRodoriCountStopReward());
    }
    private IEnumerator co_ErrandRodoriCountStopReward()
    {
        yield return null;
        //  対象データ取得
        MonitorData monitor = masterDataManager.Instance.MasterMonitorList.Find(x =>   x.Name == "questDoorPt");
        //  報酬データ取得
        ExtendRewardData reward = masterDataManager.Instance.MasterExtendRewardList.Find(x =>   x.TableName == "monitor_m"
           && x.PrimaryKey == "monitor_id"
           && x.PrimaryId == monitor.MonitorId
        );
        // The reward is matched by table name, key column and the monitor's id; with no match no
        // dialog opens and EventEndCallback is not called from here.
        if (reward != null)
        {
            // The reward dialog's value is ignored; the timeline resumes with 0.
            System.Action<int> endCallback = (val) =>
            {
                EventEndCallback(0);
            };
            UIDialogCommonReward cr = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, endCallback);
            cr.DirectTitle = "10,000Pt　到達報酬";
            cr.SetAssetValues(reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
        }
        Time.timeScale = m_keppTimeScale;
    }

    #region 降臨戦争「Scene:21_GVGOPWAR」用　カスタム処理

    /// <summary>
    /// The four war-opening entries differ only in the dialog prefab path handed to the shared
    /// helper.
    /// </summary>
    public void ApperDialogSelectionWarOp() {
        _ApperDialogSelectionWarOpDialog( "GVGOP/UIDialogSelectionWarOp");
    }

    public void ApperDialogSelectionWarOpWinPtReward() {
        _ApperDialogSelectionWarOpDialog( "GVGOP/UIDialogSelectionWarOpWinPtReward");
    }

    public void ApperDialogSelectionWarOpPickUp() {
        _ApperDialogSelectionWarOpDialog( "GVGOP/UIDialogSelectionWarOpPickUp");
    }

    public void ApperDialogSelectionWarOpSchedule() {
        _ApperDialogSelectionWarOpDialog( "GVGOP/UIDialogSelectionWarOpSchedule");
    }

    private void _ApperDialogSelectionWarOpDialog(string a_strDialogPath) {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        // The saved scale is passed into the coroutine as an argument as well as kept in the
        // field.
        RsUtil.StartCoroutineSafe(this, _ApperDialogSelectionWarOpDialog(a_strDialogPath, m_keppTimeScale));
    }

    //  ダイアログ生成処理
    private IEnumerator _ApperDialogSelectionWarOpDialog( string a_strDialogPath, float a_fKeepTimeScale) {
        for( int l_i = 0; l_i < 1; ++l_i) {
            yield return null;
        }
        // The dialog opens one frame after the pause and closes through EventEndCallback.
        RsGUIManager.ReqDialog( a_strDialogPath, false, EventEndCallback);
    }

    #endregion

    public void ApperDialogYesNoMessage(string message, string takeName, int frame)
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        LogHelper.Log("dbg_log @@@@@ ApperDialogYesNoMessage");
        m_takeName = takeName;
        m_frame = frame;
        RsUtil.StartCoroutineSafe(this, co_ApperDialogYesNoMessage());
    }

    private IEnumerator co_ApperDialogYesNoMessage()
    {
	bool isLoad = true;
	// The light effect is loaded and cached before the panel is built; isLoad turns false in the
	// load callback, and the loop below polls it each frame.
	yield return RsSingleton<RsAssetManager>.Instance.LoadAsync(AnimatorTakeBase.FX_UI_GACHA_RESULT_LIGHT, (res) =>{
		AnimatorManager.AddCacheObject(AnimatorTakeBase.FX_UI_GACHA_RESULT_LIGHT, res);
		isLoad = false;
	});
	while(isLoad) yield return null;
    	// Builds the card detail panel on the current screen for the card drawn in the opening and
    	// wires its two tutorial buttons to the handlers below.
    	partCardDetailStatus = RsGUIManager.CreateUI<UIPartsCardDetailStatus10>("UIPartsCardDetailStatus10", RsGUIManager.CurrentScreen, true);
    	partCardDetailStatus.BootAsTutorialGacha(masterDataManager.AnimationOpeningData.OutCard, null);
    	partCardDetailStatus.tutorialGachaAgain =_ApperDialogYesNoMessage_ProcDialog1;
    	partCardDetailStatus.tutorialGachaOK =_ApperDialogYesNoMessage_ProcDialog2;

    }
    void _ApperDialogYesNoMessage_ProcDialog1()
    {
	// Again: starts path 1 and then destroys the panel; the fade started there completes later,
	// after the panel is gone.
	_ApperDialogYesNoMessage_ProcDialog(1,m_takeName,m_frame);
	UnityEngine.GameObject.Destroy(partCardDetailStatus.gameObject);
	partCardDetailStatus = null;
    }
    void _ApperDialogYesNoMessage_ProcDialog2()
    {
	// OK: records the gacha result step, releases the drawn card's material and the panel, then
	// finishes through path 0.
	TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.TUTORIAL_A_GACHA_RESULT);
	UnityEngine.GameObject.Destroy(masterDataManager.AnimationOpeningData.OutCardMaterial);
	masterDataManager.AnimationOpeningData.OutCardMaterial = null;
	UnityEngine.GameObject.Destroy(partCardDetailStatus.gameObject);
	partCardDetailStatus = null;
	_ApperDialogYesNoMessage_ProcDialog(0,m_takeName,m_frame);
    }

    IEnumerator _ApperDialogYesNoMessage(string message, string takeName, int frame)
    {
        for(int i = 0; i < 1; ++i) { yield return null; }

        // Yes/no dialog variant whose answer goes to the same handler as the panel buttons; it is
        // placed 280 units below its default position.
        UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.YesNo, (int x) =>
        {
            _ApperDialogYesNoMessage_ProcDialog(x, takeName, frame);
            LogHelper.Log("[_ATB:g] UIDialogMsg.ShowDialog End");
        }, false, UIScreen.Tag.Barrier);
        dialog.transform.localPosition = new Vector3(0, -280, 0);
        Time.timeScale = m_keppTimeScale;
    }

    void _ApperDialogYesNoMessage_ProcDialog(int x, string takeName, int frame)
    {
	LogHelper.Log("TutorialGacha : _ApperDialogYesNoMessage_ProcDialog");
        // 1 means draw again: after a 0.8 s fade to black the loop count grows by one and the card
        // swap and take replay start; any other value registers the card.
        if (x == 1)
        {
        	RsGUIManager.CameraFadeBlackOut(0.8f, () =>
        	{
	            masterDataManager.AnimationOpeningData.GachaLoopCnt++;
	            RsUtil.StartCoroutineSafe(this, _ApperDialogYesNoMessageGachaTexture(takeName, frame));
        	}, false);
        }
        else //終了
        {
            // A loading dialog is shown and the agent's own loading dialog is turned off before
            // the registration requests run.
            UIDialogLoadingConnect.ShowDialog(true, 0f, 1.0f / 255.0f, false);
            APIAgent.Instance.ShowLoadingDialog = false;
            StartCoroutine(_SetCardTutorial());
        }
        return;

    }

    IEnumerator _SetCardTutorial()
    {

        List<APIRequestBase> requestList = new List<APIRequestBase>();

        //  表紙で引いたカードの登録（クエストのアクセスはやめて）
        APIRequestTutorialGacha request = new APIRequestTutorialGacha();
        // Three requests go in one access: the gacha registration with mode 2, the drawn card and
        // the repeat count, then the card list and the deck list.
        request.mode = 2;
        request.cardId = masterDataManager.AnimationOpeningData.OutCard;
        request.loopCount = masterDataManager.AnimationOpeningData.GachaLoopCnt;
        requestList.Add(request);
        requestList.Add(new APIRequestCardList());  	    //  カード一覧を取得
        requestList.Add(new APIRequestCardDeckList());    //  出撃カードを取得
        bool isError = false;
        yield return APIAgent.Instance.Access<uTutorialGacha>(
           requestList,
           (uTutorialGacha res) =>
           {
           },
           (APIError e) =>
           {
               LogHelper.Log("ERROR");
               isError = true;
           },
           false
        );
        // On an API error the coroutine ends here, so neither equipment nor the next scene event
        // runs and the timeline is not resumed.
        if (isError) yield break;
        // Auto equipment is requested for the first regular deck with an empty callback; the scene
        // event below does not wait for it.
        RsSingleton<TutorialManager>.Instance.AccessAutoEquipment(uUserCardDeckSet.DECK_NUM.REGULAR_1, ()=>{});

        // The scene moves on only after the access has finished without an error.
        TutorialManager.NextSceneEvent(true, () => EventEndCallback(0));
    }
    

    IEnumerator _ApperDialogYesNoMessageGachaTexture(string takeName, int frame)
    {
        List<int> ids = new List<int>();
        // Collects the non-zero ids from InCard; for InCard {5, 0, 7}, ids becomes {5, 7}.
        for (int i = 0; i < masterDataManager.AnimationOpeningData.InCard.Length; i++)
        {
            if (masterDataManager.AnimationOpeningData.InCard[i] != 0)
            {
                ids.Add(masterDataManager.AnimationOpeningData.InCard[i]);
            }
        }

        // Integer Range excludes its upper bound, so with two ids randId is 0 or 1.
        int randId = UnityEngine.Random.Range(0, ids.Count);

        LogHelper.Log("randId = " + randId + ", ids.Count = " + ids.Count);

        GameObject go = GameObject.Find("GachaResultCard");
        // The card is swapped only when GachaResultCard exists and the loaded level is main;
        // otherwise the take replays with the card unchanged.
        if (go != null &&
	    Application.loadedLevelName == "main")
        {

            // An uncached icon shows the Empty placeholder texture until the async load finishes.
            if (!RsSingleton<RsAssetManager>.Instance.CardIconIsCached(ids[randId]) )
            {
                //  読み込みが間に合わない可能性有り、ダミー画像に置き換えて誤魔化す
                Texture texture = Resources.Load("Images/Card/thum/Empty", typeof(Texture)) as Texture;
                SetTexture(go, texture);
            }

            bool isLoading = true;

            // The chosen id becomes the drawn card before loading, so the loaded material and the
            // later registration both use it.
            masterDataManager.AnimationOpeningData.OutCard = ids[randId];
            RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(masterDataManager.AnimationOpeningData.OutCard, null, delegate(Material m)
            {
                SetMaterial(go, m,masterDataManager.AnimationOpeningData.OutCard);
                masterDataManager.AnimationOpeningData.OutCardMaterial = m;
                isLoading = false;
            }, true/*チュートリアルでは主人公キャラのはずだから*/);

            while (isLoading) yield return null;
        }

        // Same freeze as EventEndCallback: the scale is saved and set to 0, the take restarts from
        // the stored frame, and the saved scale comes back one frame later.
        m_keppTimeScale=Time.timeScale;
        Time.timeScale=0;

	AnimatorTimeline.Stop();
        AnimatorTimeline.PlayFromFrame(takeName, frame);

        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());

        // WaitForSeconds counts scaled time, so this second runs once the scale is back; the
        // screen then fades in over one second.
        yield return new WaitForSeconds(1.0f);
		RsGUIManager.CameraFadeBlackIn(1.0f, null, false);
    }

    void SetMaterial(GameObject go, Material materialNew,int cardId)
    {
        if (go == null) return;

        MeshRenderer render = go.GetComponent<MeshRenderer>();

        // Renderer.material returns this renderer's own instance; its texture reference is cleared
        // and the instance destroyed before the new material is assigned.
        Material dummy = render.material;
        if (dummy != null)
        {
            if(dummy.mainTexture != null) dummy.mainTexture = null;
            Destroy(dummy);
            render.material = null;
        }
        render.material = materialNew;
        // _MainTex is set again from the new material's main texture.
        render.material.SetTexture("_MainTex",materialNew.mainTexture);

    }
    void SetTexture(GameObject go, Texture texture)
    {
        if (go == null) return;
        MeshRenderer render = go.GetComponent<MeshRenderer>();
        if (render)//TutorialResult_Photo以外では妖怪が設定されていません
        {
            // Reading material gives a per-renderer instance, so only this object's texture
            // changes.
            Material mat = render.material;
            mat.SetTexture("_MainTex", texture);
        }
    }

    private void EventEndCallback(int val)
    {
        LogHelper.Log("ZZZZ EventEndCallback");
        // The scale must be saved before it is zeroed; if it were saved afterwards,
        // AnimatorTimelineResume would write back 0.
        m_keppTimeScale=Time.timeScale;
        Time.timeScale=0;

        AnimatorTimeline.Resume();
        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

    private void EventUserNameEndCallback(int Value)
    {
        if (RsSingleton<TutorialManager>.Instance != null)
        {
            // With a TutorialManager present, the next scene event fires before the timeline
            // resumes; otherwise only the resume runs.
            TutorialManager.NextSceneEvent(true, null);
        }

        m_keppTimeScale=Time.timeScale;
        Time.timeScale=0;

        AnimatorTimeline.Resume();
        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

    private void EventJobSelectEndCallback(int Value)
    {
        LogHelper.Log("EventEndCallback");
        // SetWindwAvatar is sent to the opening take only when that object exists and APIAgent has
        // an instance.
        GameObject go = GameObject.Find("Take_Opening");
        if (go != null && APIAgent.Instance != null)
        {
            go.SendMessage("SetWindwAvatar");
        }

        m_keppTimeScale=Time.timeScale;
        Time.timeScale=0;

        AnimatorTimeline.Resume();
        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

    IEnumerator AnimatorTimelineResume()
    {
        // Yields one frame, so the resumed timeline runs that frame with the time scale at 0.
        for(int i = 0; i < 1; ++i) { yield return null; }
        Time.timeScale=m_keppTimeScale;
    }
    
    // 机の上にボトムメニューをアッパー
    public void ApperShowFooter()
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime      = AnimatorTimeline.runningTime + 1.0f / 15.0f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;
        RsUtil.StartCoroutineSafe(this, _ApperShowFooter());
    }
    
    IEnumerator _ApperShowFooter()
    {
        for(int i = 0; i < 1; ++i) { yield return null; }
        UIFaceFooter.Instance.gameObject.SetActive(true);
        UIFaceFooter.Instance.panel.alpha = 1f;
        // The footer slides up from 110 units below its position in steps of 10 per frame, which
        // takes 11 frames.
        Vector3 endPos = UIFaceFooter.Instance.transform.localPosition;
        Vector3 localPos = endPos;
        localPos.y -= 110;
        UIFaceFooter.Instance.transform.localPosition = endPos;
        while (localPos.y < endPos.y)
        {
            localPos.y += 10;
            UIFaceFooter.Instance.transform.localPosition = localPos;
            yield return null;
        }
        // Snaps to endPos once the stepped slide stops.
        UIFaceFooter.Instance.transform.localPosition = endPos;

        //  The 1st talk for Footer
        GameObject obj = GameObject.Find("UIScreenTutorial");
        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
        RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, "evt_talk_tutorial_001");
        // The talk's close callback resumes the timeline with value 0.
        RsSingleton<TalkManager>.Instance.StartTalk("B_TALK_22", (int x) => EventEndCallback(0), TalkCommand.POSITION.SMITH, TalkManager.REMAIN_TYPE.NO_COLLIDER, true, false, 0f, false);
        Time.timeScale = m_keppTimeScale;
    }
}
