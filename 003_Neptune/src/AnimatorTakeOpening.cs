/*
 * Plays an opening sequence from an additively loaded scene and controls how it can be skipped.
 * LoadScene starts the load, and Update checks every frame. Once the load is reported done, Update
 * collects the tagged scene roots, applies setup for the opening type (cards, avatars, area art),
 * hides the roots, and runs _StartScene. _StartScene shows the roots, plays the START take from
 * the configured frame, and sets fades and cameras. CanSkip decides whether skipping is allowed,
 * using the master-data skip type and flags that sequence SendMessage hooks set. A click on the
 * shared SkipController then either skips at once or opens a confirm dialog whose callback runs
 * ExecuteSkip.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class AnimatorTakeOpening : AnimatorTakeSceneBase
{
    /// <summary>
    /// Take name that ExecuteSkip jumps to. SkipOn records it together with m_skipFrame.
    /// </summary>
    private string m_skipTarckName = null;
    /// <summary>
    /// Target frame for a skip. If it is negative, ExecuteSkip fires _AnimatorEvent instead of
    /// jumping.
    /// </summary>
    private int m_skipFrame = 0;
    /// <summary>
    /// Set by SkipOn and cleared by SkipOff, InitializeStage and _StartScene. When the skip type is
    /// neither Always nor SingleTap, this flag alone decides CanSkip.
    /// </summary>
    private bool m_isSkipOn = false;

    private SkipCallback m_skipCallbackMethod;
    /// <summary>
    /// Seconds left during which skipping is blocked. Update counts it down with scaled time and
    /// clamps it at 0. It is set to 0.5 while loading and to 0.25 after a confirmed skip.
    /// </summary>
    private float m_notOutskipWindowTime = 0.0f;
    private float m_keppWindowStopTimeScale = 0.0f;

    /// <summary>
    /// Found by object name in OnEnable and released in OnDisable. It stays null if no
    /// "SkipController" object exists, and every use checks for that.
    /// </summary>
    private SkipController m_skipController = null;
    private EventDelegate m_skipClickEvent = null;
    /// <summary>
    /// Blocks further skip clicks while a skip confirm dialog is open. The dialog's close callback
    /// clears it.
    /// </summary>
    private bool m_isSimpleTap = false;

    // 作業用
    [SerializeField]
    public bool _IsSceneDebug;
    private int _DBGSceneId;
    [SerializeField]
    public string _DBGSceneName = string.Empty;

    /// <summary>
    /// Branch targets indexed by TrackSelect. Only indices 0 to 2 are ever written.
    /// </summary>
    private string[] m_tarckPlayName = new string[5];
    /// <summary>
    /// Start frames paired with m_tarckPlayName by index.
    /// </summary>
    private int[] m_tarckPlayFrame = new int[5];

    private delegate void SkipCallback();
    /// <summary>
    /// Yes and Select1 both map to index 0, and No and Select2 both map to 1. SetYesNoNextTrack and
    /// SetNextTrack therefore overwrite the same slots, and whichever runs last wins.
    /// </summary>
    public enum TrackSelect
    {
        Yes = 0,
        No = 1,
        Select1 = 0,
        Select2 = 1,
        Select3 = 2,
    }

    /// <summary>
    /// シーケンス用開始メソッド
    /// </summary>
    public void PlayOpeningResult()
    {
        _AnimatorEvent();
    }

    /// <summary>
    /// 選択肢用再生開始情報
    /// </summary>
    public void SetYesNoNextTrack(string trackNameYes, int frameYes, string trackNameNo, int frameNo)
    {
        m_tarckPlayName[(int)TrackSelect.Yes] = trackNameYes;
        m_tarckPlayFrame[(int)TrackSelect.Yes] = frameYes;
        m_tarckPlayName[(int)TrackSelect.No] = trackNameNo;
        m_tarckPlayFrame[(int)TrackSelect.No] = frameNo;
    }

    /// <summary>
    /// シーケンス用次のトラック情報
    /// </summary>
    public void SetNextTrack(string trackName1, int frame1, string trackName2, int frame2, string trackName3, int frame3)
    {
        m_tarckPlayName[(int)TrackSelect.Select1] = trackName1;
        m_tarckPlayFrame[(int)TrackSelect.Select1] = frame1;
        m_tarckPlayName[(int)TrackSelect.Select2] = trackName2;
        m_tarckPlayFrame[(int)TrackSelect.Select2] = frame2;
        m_tarckPlayName[(int)TrackSelect.Select3] = trackName3;
        m_tarckPlayFrame[(int)TrackSelect.Select3] = frame3;
    }

    /// <summary>
    /// シーケンス用スキップ機能
    /// </summary>
    public void SkipLastForSendMessage()
    {
        SkipLast();
    }

    /// <summary>
    /// シーケンス用スキップ開始機能
    /// </summary>
    public void SkipOnForSendMessage(string param)
    {
        // Splits on the underscore character. The first piece is the take name and the second is
        // parsed as the frame. For example, "TrackA_120" becomes take "TrackA", frame 120.
        string[] paramData = param.Split("_" [0]);
        SkipOn(paramData[0], int.Parse(paramData[1]));
    }

    /// <summary>
    /// シーケンス用スキップ終了機能
    /// </summary>
    public void SkipOffForSendMessage()
    {
        SkipOff();
    }

    /// <summary>
    /// シーケンス用シーン再生機能
    /// </summary>
    public void PlayResumesSceneForSendMessage(int select)
    {
        PlayResumesScene(select);
    }
    /// <summary>
    /// =======================================<br />
    /// MonoBehavior 更新チェック<br />
    /// <br />
    /// ローディングが終わり次第、シーンを再生する<br />
    /// スキップが可能かどうかをチェック 可能ならスキップボタン表示<br />
    /// =======================================
    /// </summary>
    private void OnEnable()
    {
        // The skip button is shared and looked up by name each time the component is enabled.
        // OnSkipClick is registered by its method name through EventDelegate.
        GameObject skipController = GameObject.Find("SkipController");
        m_skipController = null;
        if(skipController != null)
        {
            m_skipController = skipController.GetComponent<SkipController>();
            m_skipClickEvent = new EventDelegate(this, "OnSkipClick");
            m_skipController.SetClickEvent(m_skipClickEvent);
        }
        // シンプルタップのガード用
        m_isSimpleTap = false;
        // スキップフラグ OFF
        m_isSkipOn = false;
        // タイミングごとのスキップは禁止
        m_notOutskipWindowTime = 0.0f;
    }

    private void OnDisable()
    {
        // Hides the button and unregisters the click before the references are dropped, so a later
        // click cannot reach this disabled component.
        if(m_skipController != null)
        {
            m_skipController.SkipOff();
            m_skipController.RemoveClickEvent(m_skipClickEvent);
        }
        m_skipClickEvent = null;
        m_skipController = null;
    }

    private void Update()
    {
        // Countdown uses scaled time. It does not advance while Time.timeScale is 0, such as
        // during the frozen first frame of _StartScene.
        m_notOutskipWindowTime -= Time.deltaTime;
        if(m_notOutskipWindowTime < 0)
        {
            m_notOutskipWindowTime = 0;
        }

        if(m_isSceneLoading)
        {
            // スキップ禁止時間猶予
            m_notOutskipWindowTime = 0.5f;

            if(isLoadedScene)
            {
                m_isSceneLoading = false;

                // Order matters here. The roots are collected while still active, because
                // FindGameObjectsWithTag only returns active objects. The per-type setup then runs
                // on them, and only afterwards are they hidden until _StartScene shows them again.
                GetAnimationSceneRoot();

                CheckUnnecessaryAMTween();

                SpecialSettingAfterSceneLoad();

                SetAnimationSceneRootActive(false);
            }
        }

        // Handles a StartScene call that arrived before the load finished. Clearing m_isSceneStart
        // first ensures the coroutine starts only once.
        if(m_isSceneStart && isLoadedScene)
        {
            // 念の為
            m_isSceneStart = false;

            RsUtil.StartCoroutineSafe(this, _StartScene());
        }

        // CK以外でスキップボタンを押せるかどうかを判定
        if(CanSkip() == true)
        {
            if(m_skipController != null)
            {
                SkipController.SkipSizeType skipSizeType = SkipController.SkipSizeType.Default;
                
                if((masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.SingleTap))
                {
                    skipSizeType = SkipController.SkipSizeType.FullScreen;
                }
                // スキップボタン表示
                m_skipController.SkipOn(skipSizeType);
            }
        }
        else
        {
            if(m_skipController != null)
            {
                // スキップボタン非表示
                m_skipController.SkipOff();
            }
        }
    }
    // ======================================================
    // 個別設定
    // ======================================================

    /// <summary>
    /// =======================================<br />
    /// 個別設定<br />
    /// <br />
    /// シーンの種類によって、画像アセットの差し替え等を行う
    /// =======================================
    /// </summary>
    private void SpecialSettingAfterSceneLoad()
    {
        // Normal and GvGStart need no extra setup. AreaOp runs as a coroutine because it must wait
        // for avatar preloading.
        OpeningSceneData.eOpeningType openingType = GetOpeningType();

        switch(openingType)
        {
        case OpeningSceneData.eOpeningType.Normal:
            break;
        case OpeningSceneData.eOpeningType.Gacha:
            {
                SetCard();
            }break;
        case OpeningSceneData.eOpeningType.JobAvatar:
            {
                SetWindwAvatar();
            }break;
        case OpeningSceneData.eOpeningType.GvGStart:
        {}break;
        case OpeningSceneData.eOpeningType.AreaOp:
            {
                RsUtil.StartCoroutineSafe(this, SetAreaOpForYield());
            }break;
        case OpeningSceneData.eOpeningType.FirstSakura:
            {
                SetFirstSakura();
            }
            break;
        case OpeningSceneData.eOpeningType.TutorialEquip:
            {
                SetTutorialEquip();
            }
            break;
        }
    }

    /// <summary>
    /// =======================================<br />
    /// シーンシーケンスの初期化<br />
    /// =======================================
    /// </summary>
    public override void InitializeStage(int option)
    {
        // The option argument is ignored, and 0 is always passed to the base.
        base.InitializeStage(0);

        m_isSkipOn = false;
    }

    /// <summary>
    /// =======================================<br />
    /// シーンシーケンスの終了<br />
    /// =======================================
    /// </summary>
    public override void ExitStage()
    {
        base.ExitStage();

        // SE止める
        SoundManager.SeAllStop(1.5f);

        // Tears down the loaded scene and its dialog, closes any open talk, and then applies the
        // end fade set in master data.
        UnloadScene();
        RsSingleton<TalkManager>.Instance.CloseTalk(false, false);

        SetCameraFade(masterDataManager.AnimationOpeningData.PlayEndFadeType);
    }

    /// <summary>
    /// 退避用シーンシーケンス情報
    /// </summary>
    public override void InitializeAnimation()
    {
        LogHelper.Log("[_ATB:g](InitializeAnimation) ");

        base.InitializeAnimation();

        // CKの方で、カメを消そうとしているが一応カメラをアクティブにしておく
        InitializeCamera(true, true, true);

        isLoadedScene = false;
        m_isSceneStart = false;

        UnloadScene();

        LoadScene();
        StartScene();
    }

    /// <summary>
    /// アセットのロードを開始
    /// </summary>
    public void LoadScene()
    {
        // Stays empty when the table has no row for the id and no debug name is set. The empty
        // name is still passed to the loader.
        string sceneName = string.Empty;
        int sceneId = GetSceneId();
        LogHelper.Log("sceneId " + sceneId);
        OpeningSceneData sceneData = masterDataManager.Instance.GetOpeningSceneData(sceneId);

        //OpeningSceneDataがnullだたら、tblにそのidがない。
        if (sceneData != null) {
            sceneName = sceneData.Filename;
        }

        if(_IsSceneDebug && _DBGSceneName != string.Empty)
        {
            sceneName = _DBGSceneName;
        }

        LogHelper.Log("sceneName : " + sceneName);

        LogHelper.Log("[_ATB:g]abilityId : " + sceneId + " * " + sceneName);
        // Uses LoadLevelAdditiveAsync rather than the base LoadScene(string). m_isSceneLoading is
        // raised here so that Update takes over the post-load steps.
        LoadLevelAdditiveAsync(sceneName);

        // ロード中のフラグオン
        m_isSceneLoading = true;
    }

    /// <summary>
    /// アセットロードが終わってから開始させる
    /// m_isSceneStartは実質的なフラグ
    /// </summary>
    public override void StartScene()
    {
        // Overrides the base so that the coroutine version of _StartScene in this class is the one
        // started.
        if(isLoadedScene)
        {
            m_isSceneStart = false;
            RsUtil.StartCoroutineSafe(this, _StartScene());
        }
        else
        {
            m_isSceneStart = true;
        }
    }

    protected IEnumerator _StartScene()
    {
        InitializeData(true);

        SetAnimationSceneRootActive(true);
        m_isSkipOn = false;

        // SceneEndMsgを殺しとく
        m_uIDialogMsg = null;

        // Polls every 0.1 seconds until AnimatorTimeline.aData exists.
        while(AnimatorTimeline.aData == null)
        {
            // 001407 : 0039287 : オープニングSkip機能の障害
            // aData初期化が間に合わずにムービーを再生するとエラーが出るので、初期化を待つ
            yield return new WaitForSeconds(0.1f);
        }


        // When enabled and the opening starts past frame 0, playback is held back one extra
        // second.
        if(masterDataManager.AnimationOpeningData.IsGuardFrameSkipOpen && masterDataManager.AnimationOpeningData.StartFrame > 0)
        {
            Debug.LogWarning(" guard frame skip", false);
            yield return new WaitForSeconds(1.0f);
        }

        // Time scale is saved and set to 0 before PlayFromFrame. AnimatorTimelineResume restores
        // it after one frame.
        m_keppTimeScale = Time.timeScale;
        Time.timeScale = 0;
        AnimatorTimeline.PlayFromFrame("START",masterDataManager.AnimationOpeningData.StartFrame, false);

        // ============================================
        // opening_parameter.csvのフェード種別からカメラフェードをコントロール
        // ============================================
        SetCameraFade(masterDataManager.AnimationOpeningData.PlayStartFadeType);

        // 状況に合わせてカメラの有効無効をコントロール
        if(masterDataManager.AnimationOpeningData.CameraDisable == AnimationOpening.CameraDisableType.EnableAll)
        {
            // カメラ有効
            CameraEnabled(true);
        }
        else if(masterDataManager.AnimationOpeningData.CameraDisable == AnimationOpening.CameraDisableType.DisableFont)
        {
            // クロスカム用死なないカメラだけ外しておく
            CameraBackEnabled(true);
            CameraMainEnabled(true);
            CameraFrontEnabled(false);
        }
        else if(masterDataManager.AnimationOpeningData.CameraDisable == AnimationOpening.CameraDisableType.DisableAll)
        {
            // すべてのカメラを殺す為には、独自で管理が必要
            CameraEnabled(false);
        }

        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

    protected override IEnumerator AnimatorTimelineResume()
    {
        // The loop yields exactly once, so the saved time scale comes back on the next frame.
        int count = 0;
        while(count < 1)
        {
            yield return null;
            count++;
        }
        UnityEngine.Time.timeScale = m_keppTimeScale;
    }

    /// <summary>
    /// シーンをのスウィッチを切り替え
    /// </summary>
    private int GetSceneId()
    {
        int sceneId = masterDataManager.AnimationOpeningData.SceneId;

        if(_IsSceneDebug)
        {
            sceneId = _DBGSceneId;
        }

        return sceneId;
    }

    private OpeningSceneData.eOpeningType GetOpeningType()
    {
        // Falls back to Normal when the table has no row for the id, so a missing row skips all
        // per-type setup.
        int sceneId = GetSceneId();
        OpeningSceneData sceneData = masterDataManager.Instance.GetOpeningSceneData(sceneId);

        if(sceneData == null)
        {
            return OpeningSceneData.eOpeningType.Normal;
        }

        return sceneData.OpeningType;
    }

    /// <summary>
    /// The out card always goes on "GachaResultCard"; slots TutoItem_01 to TutoItem_10 are filled
    /// up to the shorter of the InCard and EquipCard lengths, taking their cards from EquipCard.
    /// </summary>
    private void SetCard()
    {
        GameObject go = null;

        go = GameObject.Find("GachaResultCard");
        SetCardTexture(go, masterDataManager.AnimationOpeningData.OutCard, true, SaveTutorialCardMaterial);

        // Example: with 12 InCard entries and 7 EquipCard entries, cardMax becomes 7, so
        // TutoItem_01 through TutoItem_07 are filled. D2 pads the slot number to two digits.
        int cardMax = 10;
        cardMax = Mathf.Min(cardMax, masterDataManager.AnimationOpeningData.InCard.Length);
        cardMax = Mathf.Min(cardMax, masterDataManager.AnimationOpeningData.EquipCard.Length);
        for(int i=0; i<cardMax; i++)
        {
            go = GameObject.Find("TutoItem_" + string.Format("{0:D2}", i + 1));
            SetCardTexture(go, masterDataManager.AnimationOpeningData.EquipCard[i], false, null);
        }
    }

    /// <summary>
    /// チュートリアルガチャマテリアル保存
    /// </summary>
    /// <param name="material"></param>
    private void SaveTutorialCardMaterial(Material material)
    {
        LogHelper.Log("GachaStatus : renderer : material : " + material);
        // Unity's implicit bool check is false for null or destroyed materials, so only a live
        // material is stored in the opening data.
        if(material)
        {
            masterDataManager.AnimationOpeningData.OutCardMaterial = material;
            LogHelper.Log("GachaStatus : masterDataManager.AnimationOpeningData.OutCardMaterial : " + masterDataManager.AnimationOpeningData.OutCardMaterial);
        }
    }

    private void SetTutorialEquip()
    {
        // 武器の着替え
        uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(uUserCardDeckSet.DECK_NUM.REGULAR_1, uUserCardDeck.DECK_KIND.ATTACK);
        List<uUserCard> list = userCardDeck.cards;

        // For weapons, idCnt advances for every list entry, null or not, so slot numbers follow
        // list position. For the list [A, null, B], Weapon_01 gets A, Weapon_02 is left untouched,
        // and Weapon_03 gets B. Entries past the tenth are ignored.
        int idCnt = 0;
        foreach(uUserCard card in list)
        {
            if(card != null)
            {
                int _cardMax = 10;
                if(idCnt < _cardMax)
                {
                    GameObject goCardIcon = null;
                    goCardIcon = GameObject.Find("Weapon_" + string.Format("{0:D2}", idCnt + 1));
                    SetCardIconTexture(goCardIcon, card.cardId, false, null);
                }
            }
            idCnt++;
        }
        // 防具の着替え

        int protectorCnt = 0;
        uUserCardDeck uUserCardDeckProtector = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(uUserCardDeckSet.DECK_NUM.REGULAR_1, uUserCardDeck.DECK_KIND.DEFENSE);
        List<uUserCard> listProtector = uUserCardDeckProtector.cards;
        foreach (uUserCard card in listProtector)
        {
            if (card != null) {
            int _cardMax = 10;
            if (protectorCnt < _cardMax) {
                GameObject goCardIcon = null;
                goCardIcon = GameObject.Find("Protector_" + string.Format("{0:D2}", protectorCnt + 1));
                SetCardIconTexture(goCardIcon, card.cardId, false, null);
                protectorCnt++;
            }
            }
        }
    }
    private void SetWindwAvatar()
    {
        int avatarM = masterDataManager.Instance.UserJob.jobAvatarId;
        // Example: jobAvatarId 3 gives avatarF 11.
        int avatarF = avatarM + 8;

        GameObject goAvatar01 = null;
        GameObject goAvatar02 = null;
        GameObject goJobWindow01 = null;
        GameObject goJobWindow02 = null;

        goAvatar01 = GameObject.Find("Avatar01");
        goAvatar02 = GameObject.Find("Avatar02");
        goJobWindow01 = GameObject.Find("JobWindow01");
        goJobWindow02 = GameObject.Find("JobWindow02");

        SetAvatar(goAvatar01, avatarM, false);
        SetAvatar(goAvatar02, avatarF, false);

        string animationName = string.Empty;
        // Subtraction binds tighter than &, so this is ((avatarM - 1) & 0xFFFE) + 1. Clearing the
        // low bit rounds to an odd number. For example, 3 and 4 both give 3, producing "f_003",
        // and 11 and 12 both give 11, producing "e_011".
        int set = (avatarM - 1 & 0xFFFE) + 1;
        animationName = "f_" + set.ToString("D3");
        SetSkinName(goJobWindow01, animationName);

        set = (avatarF - 1 & 0xFFFE) + 1;
        animationName = "e_" + set.ToString("D3");
        SetSkinName(goJobWindow02, animationName);
    }

    /// <summary>
    /// =======================================<br />
    /// 事前アセットロード<br />
    /// =======================================
    /// </summary>
    public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        int _job_id = masterDataManager.statusWork.jobEditData.jobId;
        JobAvatarData _avatar_man = masterDataManager.Instance.GetJobAvatarDefaultData(_job_id, JobAvatarData.eSex.MAN);
        JobAvatarData _avatar_woman = masterDataManager.Instance.GetJobAvatarDefaultData(_job_id, JobAvatarData.eSex.WOMAN);

        // Stays true until both avatar loads have finished in sequence, male first and then
        // female. SetAreaOpForYield waits on this flag.
        m_isPreLoading = true;

        yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(_avatar_man.JobAvatarId));
        yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(_avatar_woman.JobAvatarId));

        m_isPreLoading = false;
    }

    /// <summary>
    /// =======================================<br />
    /// エリアオープニング上書き<br />
    /// <br />
    /// 事前ロードがOKになるまで大人しくしているメソッド
    /// =======================================
    /// </summary>
    private IEnumerator SetAreaOpForYield()
    {
        RsUtil.StartCoroutineSafe(this, PreLoadInit(this));

        // Waits each frame for the preload to clear the flag, so that SetAreaOp assigns avatars
        // that are already loaded.
        while(m_isPreLoading)
        {
            LogHelper.Log("LoadPrefab / IsPreLoading .....");
            yield return null;
        }

        SetAreaOp();
    }

    /// <summary>
    /// =======================================<br />
    /// エリアオープニング上書き<br />
    /// <br />
    /// エリアに関する情報を上書きする
    /// </summary>
    private void SetAreaOp()
    {
        int areaId = masterDataManager.questWork.SelectAreaId;
        int _job_id = masterDataManager.statusWork.jobEditData.jobId;
        JobData _job_data = masterDataManager.Instance.GetJobData(_job_id);
        JobAvatarData _avatar_man = masterDataManager.Instance.GetJobAvatarDefaultData(_job_id, JobAvatarData.eSex.MAN);
        JobAvatarData _avatar_woman = masterDataManager.Instance.GetJobAvatarDefaultData(_job_id, JobAvatarData.eSex.WOMAN);
        GameObject goAvatar01 = null;
        GameObject goAvatar02 = null;
        GameObject goAreaInfo = null;
        GameObject goJobNameBig = null;
        GameObject near_obj = GameObject.Find("areaOP_bg_near");
        GameObject far_obj = GameObject.Find("areaOP_bg_far");

        // The background sprites are chosen by area id and assigned in the load callbacks.
        // near_obj and far_obj are looked up beforehand.
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Sprite>("UIParts/AreaOp/areaOP_bg_near_" + areaId.ToString(), (prefab) =>
        {
            SetSprite(near_obj, prefab);
        });

        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Sprite>("UIParts/AreaOp/areaOP_bg_far_" + areaId.ToString(), (prefab) =>
        {
            SetSprite(far_obj, prefab);
        });

        goAvatar01 = GameObject.Find("Avatar01");
        goAvatar02 = GameObject.Find("Avatar02");

        SetAvatar(goAvatar01, _avatar_man.JobAvatarId, false);
        SetAvatar(goAvatar02, _avatar_woman.JobAvatarId, false);

        goAreaInfo = GameObject.Find("questTitle");
        // The quest title is the job name followed by a fixed suffix. The large name label gets
        // the job name alone.
        AnimatorBase.SetTextMeshProText(goAreaInfo, _job_data.JobName + "編");

        goJobNameBig = GameObject.Find("jobname_big");
        AnimatorBase.SetTextMeshProText(goJobNameBig, _job_data.JobName);
        TMPro.TextMeshPro job_name_tmp = goJobNameBig.GetComponent<TMPro.TextMeshPro>();

        // Shrinks the large job name as it gets longer. For example, a 3-character name uses scale
        // 0.11, font size 120 and spacing 0, while a 10-character name uses scale 0.055, size 110
        // and spacing -1. Any length not listed, including 1 or 2 characters, takes the default
        // case, which has the same values as 10.
        switch (_job_data.JobName.Length) {
        case 3:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.11f, 0.11f, 1.0f);
            job_name_tmp.fontSize = 120.0f; 
            job_name_tmp.characterSpacing = 0f;
            break;
        case 4:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.10f, 0.10f, 1.0f);
            job_name_tmp.fontSize = 120.0f; 
            job_name_tmp.characterSpacing = -0.5f;
            break;
        case 5:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.09f, 0.09f, 1.0f);
            job_name_tmp.fontSize = 120.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        case 6:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.08f, 0.08f, 1.0f);
            job_name_tmp.fontSize = 120.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        case 7:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.07f, 0.07f, 1.0f);
            job_name_tmp.fontSize = 120.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        case 8:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.065f, 0.065f, 1.0f);
            job_name_tmp.fontSize = 110.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        case 9:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.060f, 0.060f, 1.0f);
            job_name_tmp.fontSize = 110.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        case 10:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.055f, 0.055f, 1.0f);
            job_name_tmp.fontSize = 110.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        default:
            job_name_tmp.gameObject.transform.localScale = new Vector3 (0.055f, 0.055f, 1.0f);
            job_name_tmp.fontSize = 110.0f; 
            job_name_tmp.characterSpacing = -1f;
            break;
        }
    }
    private void SetFirstSakura()
    {
        string objName = string.Empty;
        
        // Only area ids 1 to 4 have a background. For any other id, objName stays empty and
        // nothing is changed.
        switch(masterDataManager.questWork.SelectAreaId)
        {
        case 1: objName = "Quest_BG_Knight"; break;
        case 2: objName = "Quest_BG_Monk"; break;
        case 3: objName = "Quest_BG_Wizard"; break;
        case 4: objName = "Quest_BG_Machine"; break;
        }

        if(objName != string.Empty)
        {
            GameObject go = GameObject.Find("Story/_background");
            Transform boardTransform = go.transform.FindChild(objName);
            GameObject board = boardTransform != null ? boardTransform.gameObject : null;
            // Siblings are hidden only when the chosen background child exists. If it is missing,
            // every background child keeps its current state.
            if(board != null)
            {
                foreach(Transform child in go.transform)
                {
                    child.gameObject.SetActive(false);
                }

                board.SetActive(true);
            }
        }
    }
    /// <summary>
    /// =======================================<br />
    /// 分岐用再生<br />
    /// =======================================
    /// </summary>
    public void PlayResumesScene()
    {
        // Plays the slot at index 0, which is shared by Yes and Select1.
        PlayResumesScene(0);
    }
    public void PlayResumesScene(int select)
    {
        // Plays whatever SetNextTrack or SetYesNoNextTrack last stored at this index.
        AnimatorTimeline.PlayFromFrame(m_tarckPlayName[select], m_tarckPlayFrame[select], false);
    }
    /// <summary>
    /// =======================================<br />
    /// 演出再生<br />
    /// =======================================
    /// </summary>
    private void SetCameraFade(AnimationOpening.FadeType _fadeType)
    {
        switch (_fadeType)
        {
            // Normal fades last 2 seconds, and the Immediate variants use 0. A FadeType not listed
            // here leaves the fade unchanged.
            case AnimationOpening.FadeType.BlackFadeOut:      CameraFadeBlackOut(2.0f);  break;
            case AnimationOpening.FadeType.BlackFadeIn:       CameraFadeBlackIn(2.0f, null);  break;
            case AnimationOpening.FadeType.ImmediateBlackFadeOut:      CameraFadeBlackOut(0);  break;
            case AnimationOpening.FadeType.ImmediateBlackFadeIn:       CameraFadeBlackIn(0, null);  break;
            case AnimationOpening.FadeType.WhiteFadeOut:      CameraFadeWhiteOut(2.0f);  break;
            case AnimationOpening.FadeType.WhiteFadeIn:       CameraFadeWhiteIn(2.0f);  break;
            case AnimationOpening.FadeType.ImmediateWhiteFadeOut:      CameraFadeWhiteOut(0);  break;
            case AnimationOpening.FadeType.ImmediateWhiteFadeIn:       CameraFadeWhiteIn(0);  break;
        }
    }
    private void CameraEnabled(bool isEnabled)
    {
        CameraBackEnabled(isEnabled);
        CameraMainEnabled(isEnabled);
        CameraFrontEnabled(isEnabled);
    }
    private void CameraBackEnabled(bool isEnabled)
    {
        GameObject go = GameObject.Find("CameraBACK");
        // The camera is found by object name. A missing object is skipped without error.
        if(go != null)
        {
            Camera ca = go.GetComponent<Camera>();
            ca.enabled = isEnabled;
        }
    }
    private void CameraMainEnabled(bool isEnabled)
    {
        GameObject go = GameObject.Find("CameraMAIN");
        if(go != null)
        {
            Camera ca = go.GetComponent<Camera>();
            ca.enabled = isEnabled;
        }
    }
    private void CameraFrontEnabled(bool isEnabled)
    {
        GameObject go = GameObject.Find("CameraFRONT");
        if(go != null)
        {
            Camera ca = go.GetComponent<Camera>();
            ca.enabled = isEnabled;
        }
    }

    /// <summary>
    /// =======================================<br />
    /// スキップ<br />
    /// <br />
    /// スキップが確定したら、次の演出にいけるように
    /// 下記を参照。
    ///
    /// SetNextTrack
    /// PlayResumesScene
    /// =======================================
    /// </summary>
    private void OnSkipClick()
    {
        // Ignores clicks while a confirm dialog is open or while CanSkip refuses.
        if(m_isSimpleTap)
        {
            return;
        }

        if(CanSkip() == false)
        {
            return;
        }

        // シンプルタップの場合即座にスキップ
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.SingleTap)
        {
            m_isSimpleTap = false;
            ExecuteSkip();
            return;
        }

        m_isSimpleTap = true;
        LogHelper.Log("[_ATB:g] OnSkipClick");

        int selectOpening = masterDataManager.AnimationOpeningData.SceneId;
        OpeningSceneData openingSceneData = masterDataManager.Instance.GetOpeningSceneData(selectOpening);

        // A scene-type skip opens the dialog in scene mode, and any other type opens it in movie
        // mode. Both modes call OnCallbackTutorialSkip on confirm, and both clear the guard when
        // the dialog closes.
        if(openingSceneData.SkipType == OpeningSceneData.SKIP_TYPE.SCENE)
        {
            var dd = RsGUIManager.ReqDialog<UIDialogTutorialSkip>(
            "Tutorial/UIDialogTutorialSkip",
            true, (int x) => {
                m_isSimpleTap = false;
            }, null);

            dd.BootAsSceneSkip(OnCallbackTutorialSkip, null);
            return;
        }

        var d = RsGUIManager.ReqDialog<UIDialogTutorialSkip>(
        "Tutorial/UIDialogTutorialSkip",
        true, (int x) => {
            m_isSimpleTap = false;
        }, null);

        d.BootAsMovieSkip(OnCallbackTutorialSkip, null);
    }

    /// <summary>
    /// チュートリアルスキップコールバック
    /// </summary>
    void OnCallbackTutorialSkip()
    {
        LogHelper.Log("[_ATB:g] UIDialogTutorialSkip End");

        // A pending timeline skip id is consumed here and reset to 0. The id 46 also saves the job
        // tree tutorial step through the API before the skip runs.
        if(masterDataManager.Instance.lastTimelineSkipId > 0)
        {
            // スキップがチェックが必要なものはここで
            if(masterDataManager.Instance.lastTimelineSkipId == 46)
            {
                TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.TUTORIAL_C_JOBTREE);
            }
            masterDataManager.Instance.lastTimelineSkipId = 0;
        }

        ExecuteSkip();

        // OnSkipClickのガードがあるけど一応
        m_notOutskipWindowTime = 0.25f;
        m_uIDialogMsg = null;
    }

    private void ExecuteSkip()
    {
        // 002282: 【ムービー・】(1)CKムービ中にメッセージ欄真っ黒になることがある
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.NotUse)
        {
            return;
        }

        // CK上のカットの番号
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.Always || masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.SingleTap)
        {
            _AnimatorEvent();
            return;
        }

        // スキップトラック情報がないとダメ絶対
        if(m_skipFrame < 0)
        {
            _AnimatorEvent();
            return;
        }
        // Converts the running time to a frame count at 30 per second. For example, 2.5 seconds
        // gives frame 75.
        int moveFrame = (int) (AnimatorTimeline.runningTime * 30);

        // 移動先を超えてしまうとＮＧ
        if(AnimatorTimeline.nowPlayingTake == m_skipTarckName && m_skipFrame > moveFrame)
        {
            AnimatorTimeline.Stop();
            AnimatorTimeline.PlayFromFrame(m_skipTarckName, m_skipFrame, false);
            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
        }
    }

    /// <summary>
    /// =======================================<br />
    /// スキップ可能かどうか<br />
    /// <br />
    /// csvから取得した情報と実際の判定を比較して行動する。
    /// =======================================
    /// </summary>
    private bool CanSkip()
    {
        // 開始時等読み込みが終わっていない場合NG
        if(m_isSceneLoading)
        {
            return false;
        }

        // シーン読み込みが終わっていて、開始２クリック目
        if(m_isSceneStart)
        {
            return false;
        }

        // ちゃんとシーケンス側で消しとくこと。
        if(m_uIDialogMsg != null)
        {
            return false;
        }

        // 多重起動防止
        if(m_notOutskipWindowTime > 0)
        {
            return false;
        }

        // 002282: 【ムービー・】(1)CKムービ中にメッセージ欄真っ黒になることがある
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.NotUse)
        {
            return false;
        }

        // forCKで一度もスキップに触れてない場合無視
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.Always)
        {
            return true;
        }

        // シンプルタップの場合
        if(masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.SingleTap)
        {
            return true;
        }

        if(m_isSkipOn)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// =======================================<br />
    /// シーケンス開始用フラグを立てる<br />
    /// <br />
    /// スキップボタンの表示を許可するフラグ
    /// </summary>
    private void SkipLast()
    {
        // Changes the shared master data, so from now on CanSkip always allows skipping and
        // ExecuteSkip ends the whole sequence.
        masterDataManager.AnimationOpeningData.SkipType = AnimationOpening.OPSkipType.Always;
    }

    private void SkipOn(string trackName, int frame)
    {
        m_isSkipOn = true;
        m_skipTarckName = trackName;
        m_skipFrame = frame;
    }

    private void SkipOff()
    {
        // UIパーツを殺す
        m_isSkipOn = false;

        // Also removes the message dialog, which otherwise keeps CanSkip returning false.
        if(m_uIDialogMsg != null)
        {
            RsGUIManager.RemoveDialog(m_uIDialogMsg, true, false);
            m_uIDialogMsg = null;
        }
    }

}
