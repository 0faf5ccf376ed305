/*
 * Drives the animated job tree list screen. StartAnimation shows a loading dialog and fades the
 * camera out. A coroutine then hides the widget and waits while m_isPreLoading is set, during
 * which PreLoadInit loads every avatar with a positive ID. After that it applies the per-job data
 * to icons, avatars, rank layout, labels and buttons, and CodeView schedules a timed sequence of
 * tweens and reflected method calls. Per-job arrays in JobTreeListAnimationData are indexed by job
 * slot, while avatars use two slots per job (2i and 2i+1). The button handlers either reset
 * avatars and forward the job ID to a callback, or fill the shared job edit data and open a
 * selection dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Input for Initialize. JobNameText, JobIDs and RankStates are read at indexes 0 to
/// JobAvatarNum-1. AvatarIDs is read at indexes 0 to JobAvatarNum*2-1, so it must hold two entries
/// per job.
/// </summary>
[System.Serializable]
public class JobTreeListAnimationData
{
    public string[] JobNameText;
    public int[] JobIDs;
    public int[] AvatarIDs;
    /// <summary>
    /// Number of job slots to show. The serialized view arrays hold 4 jobs (8 avatars), so values
    /// above 4 would index past them, and rank icons are laid out only for 1 to 4.
    /// </summary>
    public int JobAvatarNum = 4;

    /// <summary>
    /// Initialize shows the NotOpen and Master icons, shows the Hyde icon and hides both avatars of
    /// a Hyde job, and darkens the avatars of a NotOpen job. Open gets only the default color.
    /// </summary>
    public enum JobStateType { Hyde, NotOpen, Open, Master }
    /// <summary>
    /// This field is private and not marked for serialization, so Unity does not save it. It must
    /// be assigned through RankStates before Initialize or PreLoadComplete read it.
    /// </summary>
    private JobStateType[] rankStates;
    public JobStateType[] RankStates
    {
        get { return this.rankStates; }
        set { rankStates = value; }
    }
}

[System.Serializable] 
public class UIAnimationQuestJobTreeList : AnimatorTakeBase
{
    public JobTreeListAnimationData data;
    /// <summary>
    /// RankIcons and RankIconsSkel3D are paired by index, and Initialize positions both according
    /// to JobAvatarNum.
    /// </summary>
    [SerializeField] GameObject[] RankIcons = new GameObject[4];
    [SerializeField] GameObject[] RankIconsSkel3D = new GameObject[4];
    [SerializeField] GameObject Title;
    [SerializeField] GameObject RankGroup;
    [SerializeField] UILabel[] JobLabels = new UILabel[4];
    /// <summary>
    /// Two avatars per job: job i uses entries 2i and 2i+1.
    /// </summary>
    [SerializeField] GameObject[] SpineAvatars = new GameObject[8];
    [SerializeField] GameObject[] IconNotOpen   = new GameObject[4];
    [SerializeField] GameObject[] IconMaster    = new GameObject[4];
    [SerializeField] GameObject[] IconHyde      = new GameObject[4];
    [SerializeField] GameObject[] PlusButtons   = new GameObject[4];
    [SerializeField] GameObject[] FrameButtons  = new GameObject[4];
    /// <summary>
    /// Optional. Initialize activates it, and CodeView deactivates it through btnBarrierOnComplete
    /// after 2.0s delay plus 0.1s tween time.
    /// </summary>
    [SerializeField] GameObject objectBtnBarrier = null;

    // JOBSELECT
    public delegate void SelectJob(int jobId);
    /// <summary>
    /// Invoked by ButtonSelectAnimation only when assigned.
    /// </summary>
    public SelectJob SelectJobCallBack;
    
    /// <summary>
    /// Collapses every avatar to zero scale after resetting it, so avatars stay invisible until
    /// WaitAvatar restores their scale.
    /// </summary>
    public void ResetAvatar()
    {
        foreach( GameObject avatar in SpineAvatars )
        {
            AnimatorBase.ResetAvatar( avatar );
            avatar.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Run by CodeView through AMInvoke 0.6s into the sequence. It hides the loading dialog shown
    /// by StartAnimation, fades the camera in and makes the avatars visible again.
    /// </summary>
    public void WaitAvatar()
    {
        UIDialogLoadingConnect.HideDialog( true, false );
        CameraFadeBlackIn( 0.5f );
        foreach( GameObject avatar in SpineAvatars )
        {
            avatar.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Every state icon and button is switched off first, so a repeated call starts from a clean
    /// state and only the slots that the current data selects are switched on.
    /// </summary>
    public void Initialize()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@ Initialize() Start");

        foreach (GameObject icon in IconNotOpen)
        {
            icon.SetActive(false);
        }
        foreach (GameObject icon in IconMaster)
        {
            icon.SetActive(false);
        }
        foreach (GameObject icon in IconHyde)
        {
            icon.SetActive(false);
        }
        foreach (GameObject bt in PlusButtons)
        {
            bt.SetActive(false);
        }
        foreach (GameObject bt in FrameButtons)
        {
            bt.SetActive(false);
        }

        // Example: RankStates {Open, NotOpen, Master, Hyde} shows IconNotOpen[1] and IconMaster[2]
        // here, and the later loop shows IconHyde[3], hides avatars 6 and 7, and darkens avatars 2
        // and 3.
        for (int i = 0; i < data.JobAvatarNum; i++ )
        {
            if( data.RankStates[i] == JobTreeListAnimationData.JobStateType.NotOpen )
            {
                IconNotOpen[i].SetActive(true);
            }
        }

        for (int i = 0; i < data.JobAvatarNum; i++)
        {
            if (data.RankStates[i] == JobTreeListAnimationData.JobStateType.Master)
            {
                IconMaster[i].SetActive(true);
            }
        }

        // Avatars with an ID of zero or below are deactivated and never set up.
        for (int i = 0; i < data.JobAvatarNum * 2; i++)
        {
            if (data.AvatarIDs[i] > 0)
            {
                SpineAvatars[i].SetActive(true);
                SetAvatar(SpineAvatars[i], data.AvatarIDs[i], false);
            }
            else
            {
                SpineAvatars[i].SetActive(false);
            }
        }

        // A Hyde state overrides the activation done above, even when the avatar IDs are positive.
        for (int i = 0; i < data.JobAvatarNum; i++)
        {
            if (data.RankStates[i] == JobTreeListAnimationData.JobStateType.Hyde)
            {
                IconHyde[i].SetActive(true);
                SpineAvatars[i * 2].SetActive(false);
                SpineAvatars[(i * 2) + 1].SetActive(false);
            }

            // The color is reset to default before darkening, so a NotOpen tint replaces any
            // earlier color. Hyde avatars keep whatever color they already had.
            if (data.RankStates[i] != JobTreeListAnimationData.JobStateType.Hyde)
            {
                skeletonColorDefault(SpineAvatars[i * 2].gameObject);
                skeletonColorDefault(SpineAvatars[(i * 2) + 1].gameObject);
            }

            if (data.RankStates[i] == JobTreeListAnimationData.JobStateType.NotOpen)
            {
                skeletonColorBlackOut(SpineAvatars[i * 2].gameObject);
                skeletonColorBlackOut(SpineAvatars[(i * 2) + 1].gameObject);
            }
        }

        // The group and all icons are hidden first. JobAvatarNum 0 keeps them hidden, and a value
        // above 4 falls to the default case, which leaves the group active with no icons.
        RankGroup.SetActive(false);
        foreach (GameObject rank in RankIcons)
        {
            rank.SetActive(false);
        }
        if (data.JobAvatarNum >= 1)
        {
            RankGroup.SetActive(true);
            switch (data.JobAvatarNum)
            {
                // One job centers a single icon. Two jobs sit side by side at x -144 and 170.
                // Three jobs add a centered icon below at y -370. Four jobs form a 2x2 grid. The
                // 3D skeleton icons follow the same pattern on a larger scale.
                case 1:
                    RankIcons[0].SetActive(true);
                    RankIcons[0].gameObject.transform.localPosition = new Vector3(48f, 20f, 0f);
                    RankIconsSkel3D[0].gameObject.transform.localPosition = new Vector3(0f, 7000f, 0f);
                    break;

                case 2:
                    RankIcons[0].SetActive(true);
                    RankIcons[1].SetActive(true);
                    RankIcons[0].gameObject.transform.localPosition = new Vector3(-144f, 20f, 0f);
                    RankIcons[1].gameObject.transform.localPosition = new Vector3(170f, 20f, 0f);

                    RankIconsSkel3D[0].gameObject.transform.localPosition = new Vector3(-5700f, 7000f, 0f);
                    RankIconsSkel3D[1].gameObject.transform.localPosition = new Vector3(4000f, 7000f, 0f);
                    break;

                case 3:
                    RankIcons[0].SetActive(true);
                    RankIcons[1].SetActive(true);
                    RankIcons[2].SetActive(true);
                    RankIcons[0].gameObject.transform.localPosition = new Vector3(-144f, 20f, 0f);
                    RankIcons[1].gameObject.transform.localPosition = new Vector3(170f, 20f, 0f);
                    RankIcons[2].gameObject.transform.localPosition = new Vector3(48f, -370f, 0f);

                    RankIconsSkel3D[0].gameObject.transform.localPosition = new Vector3(-5700f, 7000f, 0f);
                    RankIconsSkel3D[1].gameObject.transform.localPosition = new Vector3(4000f, 7000f, 0f);
                    RankIconsSkel3D[2].gameObject.transform.localPosition = new Vector3(0f, -5000f, 0f);
                    break;

                case 4:
                    RankIcons[0].SetActive(true);
                    RankIcons[1].SetActive(true);
                    RankIcons[2].SetActive(true);
                    RankIcons[3].SetActive(true);

                    RankIcons[0].gameObject.transform.localPosition = new Vector3(-144f, 20f, 0f);
                    RankIcons[1].gameObject.transform.localPosition = new Vector3(170f, 20f, 0f);
                    RankIcons[2].gameObject.transform.localPosition = new Vector3(-144f, -370f, 0f);
                    RankIcons[3].gameObject.transform.localPosition = new Vector3(170f, -370f, 0f);

                    RankIconsSkel3D[0].gameObject.transform.localPosition = new Vector3(-5700f, 7000f, 0f);
                    RankIconsSkel3D[1].gameObject.transform.localPosition = new Vector3(4000f, 7000f, 0f);
                    RankIconsSkel3D[2].gameObject.transform.localPosition = new Vector3(-5700f, -5000f, 0f);
                    RankIconsSkel3D[3].gameObject.transform.localPosition = new Vector3(4000f, -5000f, 0f);
                    break;

                default:
                    break;

            }

        }

        // The frame button and the plus button of each slot both carry that slot's job ID as their
        // UIButtonTween commandValue.
        for (int i = 0; i < data.JobAvatarNum; i++)
        {
            JobLabels[i].text = data.JobNameText[i];
        }
        for (int i = 0; i < data.JobAvatarNum; i++)
        {
            FrameButtons[i].SetActive(true);
            FrameButtons[i].GetComponent<UIButtonTween>().commandValue = data.JobIDs[i];
        }
        for (int i = 0; i < data.JobAvatarNum; i++)
        {
            PlusButtons[i].SetActive(true);
            PlusButtons[i].GetComponent<UIButtonTween>().commandValue = data.JobIDs[i];
        }

        // Unity's object bool test is false for an unassigned or destroyed object, so the barrier
        // is optional.
        if (objectBtnBarrier)
        {
            objectBtnBarrier.SetActive(true);
        }
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@ Initialize() End");
    }

    /// <summary>
    /// Resets the tint to opaque white. Does nothing if the object has no SkeletonAnimation or its
    /// skeleton is not built yet.
    /// </summary>
    void skeletonColorDefault(GameObject go)
    {
        SkeletonAnimation skelAnim = go.GetComponent<SkeletonAnimation>();
        if (skelAnim != null && skelAnim.skeleton != null)
        {
            skelAnim.skeleton.R = 1.0f;
            skelAnim.skeleton.G = 1.0f;
            skelAnim.skeleton.B = 1.0f;
            skelAnim.skeleton.A = 1.0f;
        }
    }

	/// <summary>
	/// Darkens the tint to RGB 0.3/0.35/0.4 at full opacity, with the same null guards as
	/// skeletonColorDefault.
	/// </summary>
	void skeletonColorBlackOut(GameObject go)
    {
		SkeletonAnimation skelAnim = go.GetComponent<SkeletonAnimation>();
		if (skelAnim != null && skelAnim.skeleton != null )
		{
			skelAnim.skeleton.R = 0.3f;
			skelAnim.skeleton.G = 0.35f;
			skelAnim.skeleton.B = 0.4f;
            skelAnim.skeleton.A = 1f;
		}
    }

    /// <summary>
    /// Tweens already on this object are cancelled first so that a replay does not stack on them.
    /// Every target is found by name through GameObject.Find, so a missing object throws here.
    /// Delays are in seconds from this call.
    /// </summary>
    void CodeView()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@ CodeView() Start");

        AnimatorBase.CancelAMTweens(gameObject);

        AMInvoke(() => { WaitAvatar(); }, 0.6f);

		// The mask is set inactive at 0s and at 0.1s, and active at 1.3s.
		GameObject go17 = GameObject.Find("TimelineActiveBg");
		Component src17 = go17.GetComponent("TimelineActive");
		System.Reflection.MethodInfo mi17 = src17.GetType().GetMethod("Active");
		AMTween.InvokeMethod(src17, AMTween.Hash("delay", 0.0000f, "methodinfo", mi17, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), false })); 
		AMTween.InvokeMethod(src17, AMTween.Hash("delay", 0.1000f, "methodinfo", mi17, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), false })); 
		AMTween.InvokeMethod(src17, AMTween.Hash("delay", 1.3000f, "methodinfo", mi17, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), true })); 

		// Five staging sounds play at 0.3, 0.8, 1.4, about 2.0 and 2.4 seconds.
		GameObject go18 = GameObject.Find("CS_PlayStagingSE");
		Component src18 = go18.GetComponent("TimelinePlayStagingSE");
		System.Reflection.MethodInfo mi18 = src18.GetType().GetMethod("PlayStagingSE");
		AMTween.InvokeMethod(src18, AMTween.Hash("delay", 0.3000f, "methodinfo", mi18, "parameters", new object[] { "tutorial_c_01_sf" })); 
		AMTween.InvokeMethod(src18, AMTween.Hash("delay", 0.8000f, "methodinfo", mi18, "parameters", new object[] { "tutorial_c_line02" })); 
		AMTween.InvokeMethod(src18, AMTween.Hash("delay", 1.4000f, "methodinfo", mi18, "parameters", new object[] { "tutorial_c_05_line" })); 
		AMTween.InvokeMethod(src18, AMTween.Hash("delay", 1.9999999f, "methodinfo", mi18, "parameters", new object[] { "tutorial_c_05_line" })); 
		AMTween.InvokeMethod(src18, AMTween.Hash("delay", 2.4000f, "methodinfo", mi18, "parameters", new object[] { "tutorial_a_camera_whoosh" })); 

		// PlayOneShot is called with false at 0.1s and with true at 0.7s, and emission is turned
		// off at 3.4s.
		GameObject go19 = GameObject.Find("job_change_01");
		Component src19 = go19.GetComponent("ParticleActivation");
		System.Reflection.MethodInfo mi19 = src19.GetType().GetMethod("PlayOneShot");
		System.Reflection.MethodInfo mi20 = src19.GetType().GetMethod("SetEnableEmittion");
		AMTween.InvokeMethod(src19, AMTween.Hash("delay", 0.1000f, "methodinfo", mi19, "parameters", new object[] { false })); 
		AMTween.InvokeMethod(src19, AMTween.Hash("delay", 0.7000f, "methodinfo", mi19, "parameters", new object[] { true })); 
		AMTween.InvokeMethod(src19, AMTween.Hash("delay", 3.4000f, "methodinfo", mi20, "parameters", new object[] { false })); 

		// Snapped to the start position first, then moved from y 36 to y -40 starting at 0.4s over
		// 3.8s, so it settles at 4.2s.
		Component src21 = GameObject.Find("LowerLimit").GetComponent("Transform");
		System.Reflection.PropertyInfo pi21 = src21.GetType().GetProperty("localPosition");
		pi21.SetValue(src21, new Vector3(5f, 36f, 0.0f), null);
		AMTween.PropertyTo(src21, AMTween.Hash("delay", 0.4000f, "time", 3.8000f, "propertyinfo", pi21, "from", new Vector3(5f, 36f, 0.0f), "to", new Vector3(5f,-40f,0.0f), "easetype", "easeInOutCubic" ));

		// Set once with no tween.
		Component src22 = GameObject.Find("APP_CameraZoom").GetComponent("TimelineObject");
		System.Reflection.PropertyInfo pi22 = src22.GetType().GetProperty("localPosition");
		pi22.SetValue(src22, new Vector3(0.0f, 0.0f, -49.0f), null);

		// Scales the background from 15000 down to 3000 between 0.1s and 1.3s.
		Component src25 = GameObject.Find("Texture_BG").GetComponent("Transform");
		System.Reflection.PropertyInfo pi25 = src25.GetType().GetProperty("localScale");
		pi25.SetValue(src25, new Vector3(15000f, 15000f, 1.0f), null);
		AMTween.PropertyTo(src25, AMTween.Hash("delay", 0.1000f, "time", 1.2000f, "propertyinfo", pi25, "from", new Vector3(15000f, 15000f, 1.0f), "to", new Vector3(3000f,3000f,1.0f), "easetype", "easeInOutExpo" ));

		// This widget's alpha flickers 0→1 at 0.9s, back to 0 at about 0.933s, and to 1 at about
		// 0.967s. Each step lasts 0.0333s, one frame at 30 fps.
		Component src26 = gameObject.GetComponent("UIWidget");
		System.Reflection.PropertyInfo pi26 = src26.GetType().GetProperty("alpha");
		pi26.SetValue(src26, 0.0f, null);
		AMTween.PropertyTo(src26, AMTween.Hash("delay", 0.9000f, "time", 0.0333333351f, "propertyinfo", pi26, "from", 0.0f, "to", 1.0f, "easetype", "linear" ));
		AMTween.PropertyTo(src26, AMTween.Hash("delay", 0.9333333f, "time", 0.0333333351f, "propertyinfo", pi26, "from", 1.0f, "to", 0.0f, "easetype", "linear" ));
		AMTween.PropertyTo(src26, AMTween.Hash("delay", 0.9666666f, "time", 0.0333333351f, "propertyinfo", pi26, "from", 0.0f, "to", 1.0f, "easetype", "linear" ));

		// The footer fades in between 0.1s and 0.3s.
		Component src27 = GameObject.Find("Footer").GetComponent("UIWidget");
		System.Reflection.PropertyInfo pi27 = src27.GetType().GetProperty("alpha");
		pi27.SetValue(src27, 0.0f, null);
		AMTween.PropertyTo(src27, AMTween.Hash("delay", 0.1000f, "time", 0.2000f, "propertyinfo", pi27, "from", 0.0f, "to", 1.0f, "easetype", "easeOutCubic" ));

		// The title grows vertically from 0 to 1 between 0.1s and 0.3s, and the back ease
		// overshoots slightly before it settles.
		Component src29 = GameObject.Find("Title").GetComponent("Transform");
		System.Reflection.PropertyInfo pi29 = src29.GetType().GetProperty("localScale");
		pi29.SetValue(src29, new Vector3(1.0f, 0.0f, 1.0f), null);
		AMTween.PropertyTo(src29, AMTween.Hash("delay", 0.1000f, "time", 0.2000f, "propertyinfo", pi29, "from", new Vector3(1.0f, 0.0f, 1.0f), "to", new Vector3(1.0f,1.0f,1.0f), "easetype", "easeOutBack" ));


        // ValueTo only drives the named callbacks. The update handler is empty, and on completion
        // the barrier is deactivated.
        if (objectBtnBarrier)
        {
            AMTween.ValueTo(this.gameObject, AMTween.Hash("delay", 2.0f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "btnBarrierOnUpdate", "oncomplete", "btnBarrierOnComplete", "oncompleteparams", 1f));
        }

        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@ CodeView() End");
    }

    private void btnBarrierOnUpdate(object o)
    {
    }

    /// <summary>
    /// Called by name from the CodeView tween. That tween is started only when objectBtnBarrier is
    /// assigned.
    /// </summary>
    private void btnBarrierOnComplete(object o)
    {
        objectBtnBarrier.SetActive(false);
    }

    /// <summary>
    /// Entry point for the whole sequence, also available from the component's Inspector context
    /// menu.
    /// </summary>
    [ContextMenu("StartAnimation")]
    public void StartAnimation()
    {
        UIDialogLoadingConnect.ShowDialog();
        CameraFadeBlackOut(0.0f);
        RsUtil.StartCoroutineSafe(this, StartAnimationForYield());
    }

    /// <summary>
    /// Hides the widget, waits while the avatars preload, refreshes the avatars, applies the data,
    /// schedules CodeView and then sets alpha back to 1.
    /// </summary>
    IEnumerator StartAnimationForYield()
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.alpha = 0.0f;

        // PreLoadInit runs as a separate coroutine, and this loop checks its m_isPreLoading flag
        // once per frame.
        RsUtil.StartCoroutineSafe(this, PreLoadInit(this));
        while (m_isPreLoading)
        {
            LogHelper.Log("LoadPrefab / IsPreLoading .....");
            yield return null;
        }

        PreLoadComplete();

        Initialize();

        PreLoadComplete();

        CodeView();

        widget.alpha = 1.0f;
        yield break;
    }

    /// <summary>
    /// Collapses all avatars before handing the job ID to the callback.
    /// </summary>
    public void ButtonSelectAnimation(int jobId)
    {
        ResetAvatar();
        if( this.SelectJobCallBack != null )
        {
            SelectJobCallBack(jobId);
        }
    }

    /// <summary>
    /// Uses the job's default avatar, or 0 when there is none. The shared jobEditData is written
    /// before the dialog is requested, and the dialog is booted with the same IDs.
    /// </summary>
    public void ButtonJobSelect(int jobId)
    {

        int avatarID = 0;
        JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarDefaultData(jobId);

        if (avatarData != null)
        {
            avatarID = avatarData.JobAvatarId;
        }

        masterDataManager.statusWork.jobEditData.jobId = jobId;
        masterDataManager.statusWork.jobEditData.avatarId = avatarID;
        masterDataManager.statusWork.jobEditData.JobChangeButton = false;
        UIDialogJobSelectForParts dialog = RsGUIManager.ReqDialog<UIDialogJobSelectForParts>(
            "UIDialogJobSelectForParts", true);
        dialog.isStatas = true;
        dialog.Boot(masterDataManager.statusWork.jobEditData.jobId, avatarID);
    }

    /// <summary>
    /// Loads the avatars one after another, yielding on each load. A repeated ID is loaded again
    /// for every slot that holds it. The flag is cleared only when the loop finishes.
    /// </summary>
    IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;

        for (int i = 0; i < data.JobAvatarNum * 2; i++)
        {
            if( data.AvatarIDs[i] > 0 )
            {
                yield return LoadAvatarById(monoBehaviour, data.AvatarIDs[i]);
            }
        }

        m_isPreLoading = false;
    }

    /// <summary>
    /// Deactivates and then reactivates each avatar with a positive ID so that its components run
    /// their disable and enable handling. Slot i belongs to job i/2, so slot 5 checks
    /// RankStates[2], and avatars of Hyde jobs are skipped.
    /// </summary>
    void PreLoadComplete()
    {
        for (int i = 0; i < data.JobAvatarNum * 2; i++)
        {
            if (data.AvatarIDs[i] > 0 && data.RankStates[i / 2] != JobTreeListAnimationData.JobStateType.Hyde)
            {
                SpineAvatars[i].SetActive(false);
                SpineAvatars[i].SetActive(true);
            }
        }
    }

}
