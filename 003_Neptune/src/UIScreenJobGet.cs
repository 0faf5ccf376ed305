/*
 * Plays the full-screen job-get effect. Boot stores the job, avatar, callback and tutorial and
 * quest options, then sets m_isBoot. Init waits for that flag, builds the job-get animation
 * through UISupporter and closes the loading barrier. When the screen is shown, a coroutine
 * initializes the animation data, starts it and fades out the black mask.
 */
using System.Collections;
using UnityEngine;

public class UIScreenJobGet : UIScreen
{
    private int m_openJobId = 0;
    private int m_openJobAvatarId = 0;
    private UIAnimationCommonJobGet.PiecesType m_avatarPiecesType = UIAnimationCommonJobGet.PiecesType.One;
    private UIAnimationCommonJobGet.PiecesType m_namePiecesType = UIAnimationCommonJobGet.PiecesType.One;

    [SerializeField]
    private UIPlayBlackMask blackMask = null;

    [SerializeField]
    private UITexture textureTmp;

    private UIAnimationCommonJobGet m_animJobGet = null;
    private JobData m_jobData = null;
    private bool m_isBoot = false;
    private bool m_isWorldClear = false;
    private System.Action m_callback = null;
    private bool isIgnoreSubTutorial = false;
    private int clearQuestId;

    public void Boot(int _job_id = 0, int _job_avatar_id = 0, bool _is_world_clear = false, System.Action _callback = null, bool isIgnoreSubTutorial = false, int clearQuestId = -1)
    {
        UIAnimationCommonJobGet.PiecesType typeAvatar = UIAnimationCommonJobGet.PiecesType.One;

        // More than one initial avatar for the job selects the two-piece type; zero or one avatars
        // keep One.
        System.Collections.Generic.List<JobAvatarData> list = masterDataManager.Instance.MasterJobAvatarList.FindAll(x => x.JobId == _job_id && x.InitialFlg == true);
        if (list != null && list.Count > 1)
        {
            typeAvatar = UIAnimationCommonJobGet.PiecesType.Two;
        }

        m_openJobId = _job_id;
        m_openJobAvatarId = _job_avatar_id;
        m_avatarPiecesType = typeAvatar;

        // Init polls this flag, so the screen only gets past its wait after Boot is called.
        m_isBoot = true;

        m_isWorldClear = _is_world_clear;

        m_callback = _callback;

        this.isIgnoreSubTutorial = isIgnoreSubTutorial;
        // -1 is the default when no quest id is given.
        this.clearQuestId = clearQuestId;
    }

    protected override IEnumerator Init()
    {
        // The black mask opens first and is faded out only after the animation has started.
        blackMask.Open(false);
        while (!m_isBoot)
        {
            yield return null;
        }

        m_animJobGet = UISupporter.CreateUIJobGet(gameObject, m_openJobId, m_openJobAvatarId, m_callback);
        m_animJobGet.isIgnoreSubTutorial = isIgnoreSubTutorial;
        m_animJobGet.ClearQuestId = clearQuestId;
        m_animJobGet.texturetmp = textureTmp;

        // 最序盤で通信画面を残しているので、ここで閉じる
        UIDialogLoadingBarrier.HideDialog(0, false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnShown()
    {
        base.OnShown();
        // The coroutine is started by name, and only if Init has already created the animation
        // object.
        if (m_animJobGet != null)
        {
            RsUtil.StartCoroutineSafe(this, "co_WaitInitialized", null);
        }
    }

    //初期化待ちして演出スタート
    private IEnumerator co_WaitInitialized()
    {
        // Resetting the flag before InitializeData makes the loop wait for this initialization and
        // not an earlier one.
        m_animJobGet.IsInitialized = false;
        m_animJobGet.InitializeData();
        while (!m_animJobGet.IsInitialized)
        {
            yield return null;
        }

        LogHelper.Log(">@>@>@>@> UIScreenJobGet - co_WaitInitialized A");

        m_animJobGet.StartAnimation();

        // A 0.2 s pause after the animation starts, then a 0.5 s fade of the mask.
        yield return new WaitForSeconds(0.2f);

        yield return RsUtil.StartCoroutineSafe(this, blackMask.PlayFadeOut(0.5f));
    }

    protected override void OnHidden()
    {
        base.OnHidden();
    }
}
