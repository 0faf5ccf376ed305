/*
 * Stages the guild-versus-guild top screen battle. It preloads effect prefabs, the background
 * texture and every slot's avatar, registers each ally and enemy slot in m_CharacterList, and then
 * plays one staged event per StartAnimation call. The event (opening scene, reset, trap, attack,
 * counter, overdrive, revenge or cheer) is chosen by the manager's current process type. All
 * battle inputs, such as counts, ids, participation flags, attack and opponent slots and
 * intensities, come from masterDataManager.TopGVGBattleParamData rather than from parameters. An
 * attack picks a random ready attacker, and a later HIT_ATTACK Notification picks a random
 * defender on the other side. Update advances the skip and voice-throttle timers every frame and
 * applies participation changes.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AnimatorTakeGVGTop : AnimatorTakeSceneBase
{
    private const float dt = 0.01f;

    /// <summary>
    /// Looked up by name at the start of every StartAnimation. PlayResult calls OnOpeningFinished
    /// on its UIScreenGuildBattle component only if that lookup found an object.
    /// </summary>
    GameObject m_uIScreenGuildBattle;


    //-----------------------------------------------------------------
    // Inspector Params.
    //-----------------------------------------------------------------
    [SerializeField]
    GameObject OverDriveEffectOne;
    [SerializeField]
    GameObject OverDriveEffectPlayer;
    [SerializeField]
    GameObject OverDriveEffectEnemy;
    /// <summary>
    /// Inspector copy of the ally intensity. OnValidate pushes edits into the param data, and
    /// Update reads the param data back every frame, so at run time the param data holds the value
    /// that counts.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField]
    float PLayerAttackIntensity;      // 0(低い) ～ 1(高い).
    [Range(0f, 1f)]
    [SerializeField]
    float EnemyAttackIntensity;       // 0(低い) ～ 1(高い).

    /// <summary>
    /// Ally slot objects indexed by slot number. InitializeStage deactivates and retags all of
    /// them, while StartBackwardCheer finds ally objects by name instead.
    /// </summary>
    [SerializeField]
    GameObject[] _Characters;
    [SerializeField]
    GameObject[] _EnemyCharacters;
    /// <summary>
    /// Parent groups for each side. They are hidden while the opening scene plays and shown again
    /// by PlayResult, and backward-cheer effects are instantiated under the ally group.
    /// </summary>
    [SerializeField]
    GameObject _GvgP_Group;
    [SerializeField]
    GameObject _GvgE_Group;
    [SerializeField]
    GameObject _LoadedFieldRoot;
    /// <summary>
    /// Filled by PreLoadInit from a texture chosen by side sizes. ExitStage clears it so
    /// UnloadUnusedAssets can release the texture.
    /// </summary>
    [SerializeField]
    SpriteRenderer _FieldSprite;

    //-----------------------------------------------------------------
    // Private Variable.
    //-----------------------------------------------------------------
    private float CameraZ = -135f;
    private Vector3 Vector3FloorPlayers = new Vector3(0f, 0f, 0f);
    private Vector3 Vector3FloorEnemies = new Vector3(0f, 0f, 0f);
    float m_lastPLayerAttackIntensity;
    float m_lastEnemyAttackIntensity;
    /// <summary>
    /// Randomised attack interval from GetNextAttackTime. It is recomputed in InitializeStage and
    /// whenever UpdateCharacterBattle sees that side's intensity change.
    /// </summary>
    float m_PlayerNextAttackLimitTime;
    float m_EnemyNextAttackLimitTime;
    float m_PlayerAttackTime;
    float m_EnemyAttackTime;
    /// <summary>
    /// Per-slot offset passed to GVGCharacterPuppet.Initialize. It is indexed by slot number for
    /// allies and enemies alike, so a slot index must stay below its 15 entries.
    /// </summary>
    float[] m_charactoffset = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 5f, 5f, 10f, 0f, 0f, 0f, 5f, 5f, 5f };
    float m_attackVoiceInvalidTime;             // 攻撃音が頻発しないよう規制する時間。SEのPlayはこの時間が過ぎた後のみ受け付ける。
    float m_attackVoiceShortInvalidTime;        // 攻撃音の短時間規制。SEのPlayはこの時間が過ぎた後のみ受け付ける。
    float m_attackVoiceJudgmentTime;            // 攻撃音を短期間で何度も鳴らすのを規制するため判定期間。
    float m_attackVoiceSilentTime;              // 攻撃音停止経過時間。
    float m_damageVoiceInvalidTime;             // ダメージ音が頻発しないよう規制する時間。SEのPlayはこの時間が過ぎた後のみ受け付ける。
    float m_damageVoiceShortInvalidTime;        // ダメージ音の短時間規制。SEのPlayはこの時間が過ぎた後のみ受け付ける。
    float m_damageVoiceJudgmentTime;            // ダメージ音を短期間で何度も鳴らすのを規制するため判定期間。
    float m_damageVoiceSilentTime;              // ダメージ音停止経過時間。
    /// <summary>
    /// Damage voice requests counted inside the current 1.5 s judgment window. The third request
    /// starts the 2.5 s block, and Update zeroes the count once the window has run out.
    /// </summary>
    int m_damageVoiceCount;

    /// <summary>
    /// Number of slots per side already registered in m_CharacterList. InitializeGVGCharacters
    /// starts from here, so after each event it is set to the current count; a later player-add
    /// then registers only the new slots.
    /// </summary>
    int m_nowPlayerCount;
    int m_nowEnemyCount;
    /// <summary>
    /// Per-slot effect instances with 12 slots each, created on demand by StartRevenge and
    /// StartOverDrive and destroyed in ExitStage. A null slot means the effect has to be created
    /// before it can be played.
    /// </summary>
    GameObject[] LoadedRevengeEffectPlayer = new GameObject[12];
    GameObject[] LoadedRevengeEffectEnemy = new GameObject[12];

    GameObject[] LoadedOverDriveEffectPlayer = new GameObject[12];
    GameObject[] LoadedOverDriveEffectEnemy = new GameObject[12];
    GameObject m_fxPowerUpPlayers;              // [使用禁止]OverDriveエフェクト再生用のオブジェクト(LoadOverDrive時にロードしたデータが張り付く)
    GameObject m_fxPowerUPEnemies;              // [使用禁止]OverDriveエフェクト再生用のオブジェクト(LoadOverDrive時にロードしたデータが張り付く)
    /// <summary>
    /// Holds the most recently created backward-cheer effect. Each cheer destroys the held instance
    /// before creating new ones.
    /// </summary>
    GameObject m_fxBackwardCheerPlayers;
    GameObject m_fxBackwardCheerEnemies;

    int m_testCount;

    /// <summary>
    /// Set only by the opening event. While it is set, Update shows the full-screen skip control
    /// once the scene is no longer loading and m_skipWaitTime has run out.
    /// </summary>
    bool m_isSkipOn;
    /// <summary>
    /// Delay before the skip control may appear. StartAnimation sets it to 1 s, and Update counts
    /// it down to 0.
    /// </summary>
    float m_skipWaitTime;
    SkipController m_skipController;
    /// <summary>
    /// Kept so OnDisable can remove exactly the delegate that OnEnable registered with the skip
    /// controller.
    /// </summary>
    EventDelegate m_skipClickEvent;

    /// <summary>
    /// Bookkeeping for one registered slot: its side, slot number, row, ids, and two lock timers.
    /// The timers keep the same character from being picked again as attacker for 2 s or as
    /// defender for 1 s.
    /// </summary>
    class GVGCharacter
    {
        /// <summary>
        /// Slot index on its own side, matched against AttackNo and OpponentNo from the param data
        /// when choosing attackers and defenders.
        /// </summary>
        public int m_no;
        public bool m_isParticipation;
        public GameObject m_character;
        public int m_jobId;
        public int m_avatarId;
        public ProtectType m_protectType;
        public AttachmentType m_attachmentType;
        /// <summary>
        /// Seconds left before this character may be chosen as an attacker. UpdateCharacterBattle
        /// decrements it and floors it at 0.
        /// </summary>
        public float m_notAttackTime;
        public float m_notDamagedTime;
        /// <summary>
        /// Target slot copied from OpponentNo when this character starts an attack. Notification
        /// reads it to choose the defender.
        /// </summary>
        public int m_opponentNo;

        /// <summary>
        /// Notification treats every value other than PLAYER, NON included, as the enemy side, so
        /// the defender for such an attacker comes from PLAYER.
        /// </summary>
        public enum AttachmentType
        {
            NON = 0,
            PLAYER = 1,
            ENEMY = 2,
        }

        /// <summary>
        /// Row assigned by GetParamProtectType. Only VANGUARD characters are ever picked as
        /// attackers, while characters in either row can be hit.
        /// </summary>
        public enum ProtectType
        {
            VANGUARD = 0,       // 前衛.
            REARGUARD = 1       // 後衛.
        }
    }

    /// <summary>
    /// Registry of every initialized slot on both sides, searched for attackers, for defenders and
    /// by GameObject. InitializeGVGCharacter fills it; InitializeStage and ExitStage clear it.
    /// </summary>
    List<GVGCharacter> m_CharacterList = new List<GVGCharacter>();


    /// <summary>
    /// Resets the camera rig through GVGTop1st. GvGInitialize uses this path, and
    /// GvGCameraInitialize calls the camera reset directly with the same effect.
    /// </summary>
    public void _InitializeAnimationData()
    {
        GVGTop1st();
    }

    /// <summary>
    /// Both sides must be within 8 for the near camera. For example, 8 against 8 gives -105, but 9
    /// allies against 3 enemies gives -135.
    /// </summary>
    void CheckCount_forCameraZ()
    {
        if (masterDataManager.TopGVGBattleParamData.MyCount <= 8 && masterDataManager.TopGVGBattleParamData.EnemyCount <= 8)
        {
            CameraZ = -105.0f;
        }
        else
        {
            CameraZ = -135.0f;
        }
    }


    /// <summary>
    /// The ContextMenu attribute lets the reset be triggered by hand from the inspector in the
    /// editor.
    /// </summary>
    [ContextMenu("GVGTop1st")]
    private void GVGTop1st()
    {
        _InitializeCameraAnimationData();
    }

    [ContextMenu("_InitializeCameraAnimationData")]
    public void _InitializeCameraAnimationData()
    {
        // Cancels running AMTween tweens on the take root and the light first, so a tween still in
        // flight cannot overwrite the values set below.
        AnimatorBase.CancelAMTweens(m_AnimatorTakeRoot.gameObject);
        AnimatorBase.CancelAMTweens(_AnimatorDirectionalLight);

        // Must run before the camera position is set below, because that line reads CameraZ.
        CheckCount_forCameraZ();

        // Returns the light to 0.8 and makes both black overlay sprites fully transparent,
        // clearing any fade.
        _AnimatorDirectionalLight.GetComponent<Light>().intensity = 0.8f;
        _SpriteBlack.GetComponent<SpriteRenderer>().color = Color.clear;
        _SpriteBlackMain.GetComponent<SpriteRenderer>().color = Color.clear;

        // The camera is pulled back along Z with no rotation, the crane is tilted 40 degrees on X,
        // and the crane is lowered by 20 units.
        _CameraMAIN.GetComponent<Transform>().localPosition = new Vector3(0.0f, 0.0f, CameraZ);
        _CameraMAIN.GetComponent<Transform>().localEulerAngles = Vector3.zero;
        _CraneAngleX.GetComponent<Transform>().localEulerAngles = new Vector3(40.0f, 0.0f, 0.0f);
        _CraneAngleY.GetComponent<Transform>().localEulerAngles = new Vector3(0.0f, 0f, 0.0f);
        _CranePosition.GetComponent<Transform>().localPosition = new Vector3(0.0f, -20.0f, 0.0f);
    }

    /// <summary>
    /// Resets the intensity bookkeeping and both voice throttles, then hooks the skip button if a
    /// SkipController object exists in the scene.
    /// </summary>
    void OnEnable()
    {
        // A non-negative debug intensity overrides both sides and is written back, so the param
        // data and the inspector agree.
        if (masterDataManager.TopGVGBattleParamData.DebugAttackIntensity >= 0)
        {
            PLayerAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
            EnemyAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
            masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity = PLayerAttackIntensity;
            masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity = EnemyAttackIntensity;
        }
        m_lastPLayerAttackIntensity = PLayerAttackIntensity;
        m_lastEnemyAttackIntensity = EnemyAttackIntensity;
        m_PlayerAttackTime = 0f;
        m_EnemyAttackTime = 0f;
        m_attackVoiceInvalidTime = 0f;
        m_attackVoiceShortInvalidTime = 0f;
        m_attackVoiceJudgmentTime = 0f;
        // Silent times start high (10 s attack, 7 s damage), so the first voice after enabling
        // gets the top rate. For attack, 10 - 2 clamps the Lerp factor to 1, and
        // GetAttackVoicePlayRate returns 0.85.
        m_attackVoiceSilentTime = 10f;
        m_damageVoiceInvalidTime = 0f;
        m_damageVoiceShortInvalidTime = 0f;
        m_damageVoiceJudgmentTime = 0f;
        m_damageVoiceSilentTime = 7f;
        m_damageVoiceCount = 0;

        //スキップ処理
        {
            // GameObject.Find returns only active objects. Without an active SkipController the
            // skip path stays off, and every later use is guarded by the null check.
            GameObject skipObj = GameObject.Find("SkipController");
            m_skipController = null;
            if (skipObj != null)
            {
                m_skipController = skipObj.GetComponent<SkipController>();
                // EventDelegate resolves the handler from this method-name string, so OnSkipClick
                // must keep that exact name.
                m_skipClickEvent = new EventDelegate(this, "OnSkipClick");

                m_skipController.SetClickEvent(m_skipClickEvent);
            }

            m_isSkipOn = false;
        }
    }

    /// <summary>
    /// Undoes OnEnable: it unregisters the click handler and hides the skip control before dropping
    /// both references.
    /// </summary>
    void OnDisable()
    {
        if (m_skipController != null)
        {
            m_skipController.RemoveClickEvent(m_skipClickEvent);
            m_skipController.SkipOff();
        }

        m_skipClickEvent = null;
        m_skipController = null;
    }

    /// <summary>
    /// Runs when inspector values change. Pushing the sliders into the param data is what makes
    /// them stick, because Update overwrites the fields from the param data each frame.
    /// </summary>
    void OnValidate()
    {
        masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity = PLayerAttackIntensity;
        masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity = EnemyAttackIntensity;
    }

    /// <summary>
    /// Order per frame: timers advance first, then the scene-load flags are handled, then the skip
    /// control is refreshed. The intensities are re-read last, so UpdateCharacterBattle always sees
    /// this frame's values.
    /// </summary>
    void Update()
    {
        //---------------------
        // スキップボタン
        //---------------------
        m_skipWaitTime -= Time.deltaTime;
        if (m_skipWaitTime < 0f)
        {
            m_skipWaitTime = 0f;
        }

        // Block timers count down and silent timers count up. Each countdown is floored at 0
        // below, so a positive value always means that block is still active.
        m_attackVoiceInvalidTime -= Time.deltaTime;
        m_attackVoiceShortInvalidTime -= Time.deltaTime;
        m_attackVoiceJudgmentTime -= Time.deltaTime;
        m_attackVoiceSilentTime += Time.deltaTime;
        m_damageVoiceInvalidTime -= Time.deltaTime;
        m_damageVoiceShortInvalidTime -= Time.deltaTime;
        m_damageVoiceJudgmentTime -= Time.deltaTime;
        m_damageVoiceSilentTime += Time.deltaTime;

        if (m_attackVoiceInvalidTime < 0f)
        {
            m_attackVoiceInvalidTime = 0f;
        }
        if (m_attackVoiceShortInvalidTime < 0f)
        {
            m_attackVoiceShortInvalidTime = 0f;
        }
        if (m_attackVoiceJudgmentTime < 0f)
        {
            m_attackVoiceJudgmentTime = 0f;
        }
        if (m_damageVoiceInvalidTime < 0f)
        {
            m_damageVoiceInvalidTime = 0f;
        }
        if (m_damageVoiceShortInvalidTime < 0f)
        {
            m_damageVoiceShortInvalidTime = 0f;
        }
        // When the damage judgment window expires, the request count is cleared too.
        // GetDamageVoicePlayRate then returns 1 until the next request opens a new window.
        if (m_damageVoiceJudgmentTime < 0f)
        {
            m_damageVoiceJudgmentTime = 0f;
            m_damageVoiceCount = 0;
        }

        // Once a requested scene has finished loading, its root is fetched and its tweens are
        // checked. The root is then kept inactive until a start is requested.
        if (m_isSceneLoading && isLoadedScene)
        {
            m_isSceneLoading = false;
            GetAnimationSceneRoot();
            CheckUnnecessaryAMTween();

            SetAnimationSceneRootActive(false);
        }

        //---------------------
        // LoadSceneが終わったら再生開始する.
        //---------------------
        if (m_isSceneStart && isLoadedScene)
        {
            // A start requested before the load completed is deferred to here. Clearing the flag
            // first makes it run only once.
            m_isSceneStart = false;
            _StartScene();
        }

        // The control is switched on or off every frame rather than on change. It therefore hides
        // again while a scene is loading and during the first second after StartAnimation.
        if (m_isSkipOn)
        {
            if (m_isSceneLoading || m_skipWaitTime > 0f)
            {
                if (m_skipController != null)
                {
                    m_skipController.SkipOff();
                }
            }
            else
            {
                if (m_skipController != null)
                {
                    m_skipController.SkipOn(SkipController.SkipSizeType.FullScreen);
                }
            }
        }
        else
        {
            if (m_skipController != null)
            {
                m_skipController.SkipOff();
            }
        }


        // Keeps the debug override in force each frame, then copies the param data into the
        // fields. Clamping to 0..1 happens later in UpdateCharacterBattle.
        if (masterDataManager.TopGVGBattleParamData.DebugAttackIntensity >= 0)
        {
            masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
            masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
        }
        PLayerAttackIntensity = masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity;
        EnemyAttackIntensity = masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity;

        UpdateCharacterBattle();
    }

    /// <summary>
    /// Rebuilds the roster from scratch. All slot objects are hidden and retagged, and the list and
    /// registered counts are zeroed, so InitializeGVGCharacters registers every slot from 0 with
    /// battle setup. Only option 0 also shows and initializes the puppets; other values register
    /// characters while leaving them hidden.
    /// </summary>
    public override void InitializeStage(int option = 0)
    {
        base.InitializeStage(0);

        m_CharacterList.Clear();

        // キャラクター情報をリセット
        foreach (GameObject character in _Characters)
        {
            character.SetActive(false);
            character.tag = "SkelGVGPlayer";
        }
        foreach (GameObject character in _EnemyCharacters)
        {
            character.SetActive(false);
            character.tag = "SkelGVGEnemy";
        }

        bool isStart = false;
        if (option == 0)
        {
            isStart = true;
        }

        m_nowPlayerCount = 0;
        m_nowEnemyCount = 0;
        InitializeGVGCharacters(isStart, true);

        m_PlayerAttackTime = 0f;
        m_EnemyAttackTime = 0f;
        // Draws fresh randomised intervals for both sides. Recording the intensities as last seen
        // stops UpdateCharacterBattle from recomputing the intervals on its first frame.
        m_PlayerNextAttackLimitTime = GetNextAttackTime(PLayerAttackIntensity);
        m_EnemyNextAttackLimitTime = GetNextAttackTime(EnemyAttackIntensity);
        m_lastPLayerAttackIntensity = PLayerAttackIntensity;
        m_lastEnemyAttackIntensity = EnemyAttackIntensity;

        //スキップ処理
        m_isSkipOn = false;

        //---------------------
        // LoadSceneが呼ばれたらフラグだけOnにしてUpdateでチェックを始める.
        //---------------------
        m_isSceneLoading = false;

        m_skipWaitTime = 0.0f;
    }

    /// <summary>
    /// Coroutine that loads the effect prefabs one after another, then the background, then each
    /// slot's avatar. It finally waits until no puppet is still changing avatar. m_isPreLoading
    /// stays true for the whole run, which pauses UpdateCharacterBattle and holds
    /// StartAnimationForYield.
    /// </summary>
    public override System.Collections.IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;

        yield return LoadPrefab(monoBehaviour, FX_GVGTOP_OVERDRIVE_ALLY);
        yield return LoadPrefab(monoBehaviour, FX_GVGTOP_OVERDRIVE_ENEMY);
        yield return LoadPrefab(monoBehaviour, FX_GVGTOP_BACKWARD_CHEER);
        yield return LoadPrefab(monoBehaviour, FX_GVGTOP_ENTRY);
        yield return LoadPrefab(monoBehaviour, FX_GVGTOP_REVENGE);

        yield return LoadPrefab(monoBehaviour, FX_GVG_AILMENT_RUNAWAY);
        yield return LoadPrefab(monoBehaviour, "Prefab/Battle/AnimatorBattle_Ailment_Trance");
        yield return LoadPrefab(monoBehaviour, FX_GVG_AILMENT_DARKNESS);
        yield return LoadPrefab(monoBehaviour, FX_GVG_AILMENT_ZOMBIE);

        // With both sides at most 8, the default or grand prix texture is drawn at scale 10.6. If
        // either side is larger, the 12-member texture is used at scale 13.5.
        string _textureName = "UIParts/BackGround/Background_GVGTop";
        if (masterDataManager.TopGVGBattleParamData.MyCount <= 8
            && masterDataManager.TopGVGBattleParamData.EnemyCount <= 8)
        {
            if (masterDataManager.TopGVGBattleParamData.IsGrandPrix)
            {
                _textureName = GVGEventResources.GvgTopBg2d();
            }

            // The sprite is built from the whole texture with a centred pivot inside the load
            // callback, so _FieldSprite has no new sprite until that callback has run.
            yield return RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Texture2D>(_textureName, (x) =>
            {
                _FieldSprite.sprite = Sprite.Create(x, new Rect(0, 0, x.width, x.height), new Vector2(0.5f, 0.5f));
                _FieldSprite.transform.localScale = new Vector3(10.6f, 10.6f);
            });
        }
        else
        {
            yield return RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Texture2D>("UIParts/BackGround/Background_GVGTop_12", (x) =>
            {
                _FieldSprite.sprite = Sprite.Create(x, new Rect(0, 0, x.width, x.height), new Vector2(0.5f, 0.5f));
                _FieldSprite.transform.localScale = new Vector3(13.5f, 13.5f);
            });
        }

        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_Dummy");

        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_DamageSword01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_DamageMagic01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_DamageFist01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_DamageGun01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_DamageBomb01");

        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorGvGTop_TimeBombDamage");

        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_AttackMagic01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_AttackGun01");
        yield return LoadPrefab(monoBehaviour, "Prefab/EffectMaster/AnimatorBattle_AttackBomb01");

        // Avatars load slot by slot. Each slot waits for its avatar before its puppet is
        // initialized with the same ids and offset that InitializeGVGCharacters uses.
        for (int i = 0; i < masterDataManager.TopGVGBattleParamData.MyCount; i++)
        {
            GameObject player = GetPlayerGameObject(i);
            GVGCharacter.ProtectType type = GetParamProtectType(i);
            int jobId = masterDataManager.TopGVGBattleParamData.MyJobId[i];
            int avatarId = masterDataManager.TopGVGBattleParamData.MyAvatarId[i];
            float offset = m_charactoffset[i];

            GVGCharacterPuppet puppet = player.GetComponent<GVGCharacterPuppet>();

            yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
            puppet.Initialize(jobId, avatarId, offset);
        }

        for (int i = 0; i < masterDataManager.TopGVGBattleParamData.EnemyCount; i++)
        {
            GameObject enemy = GetEnemyGameObject(i);
            GVGCharacter.ProtectType type = GetParamProtectType(i);
            int jobId = masterDataManager.TopGVGBattleParamData.EnemyJobId[i];
            int avatarId = masterDataManager.TopGVGBattleParamData.EnemyAvatarId[i];
            float offset = m_charactoffset[i];

            GVGCharacterPuppet puppet = enemy.GetComponent<GVGCharacterPuppet>();

            yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
            puppet.Initialize(jobId, avatarId, offset);
        }

        // A puppet may still be swapping avatars after the load coroutines return. Polling
        // CheckPreLoadInit once per frame holds the preload open until every slot reports done.
        while (!CheckPreLoadInit())
        {
            yield return null;
        }

        m_isPreLoading = false;
    }

    /// <summary>
    /// Returns false as soon as any ally or enemy slot within the current counts is still changing
    /// avatar, and true only when every one of them has settled.
    /// </summary>
    bool CheckPreLoadInit()
    {
        for (int i = 0; i < masterDataManager.TopGVGBattleParamData.MyCount; i++)
        {
            GameObject player = GetPlayerGameObject(i);
            GVGCharacterPuppet puppet = player.GetComponent<GVGCharacterPuppet>();

            if (puppet.IsAvaterChanging)
            {
                return false;
            }
        }

        for (int i = 0; i < masterDataManager.TopGVGBattleParamData.EnemyCount; i++)
        {
            GameObject enemy = GetEnemyGameObject(i);
            GVGCharacterPuppet puppet = enemy.GetComponent<GVGCharacterPuppet>();

            if (puppet.IsAvaterChanging)
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// Tears the stage down. It unloads the scene, returns registered puppets to their initial
    /// avatar and destroys the overdrive and revenge effects. It then drops the background before
    /// asking Unity to unload unused assets.
    /// </summary>
    public override void ExitStage()
    {
        base.ExitStage();

        UnloadScene();

        //リソースを解除する
        ResetAvatars();
        // ResetAvatars walks m_CharacterList, so the list may only be cleared after that call.
        m_CharacterList.Clear();

        if (m_fxPowerUpPlayers)
        {
            Destroy(m_fxPowerUpPlayers);
        }
        if (m_fxPowerUPEnemies)
        {
            Destroy(m_fxPowerUPEnemies);
        }
        for (int i = 0; i < 12; ++i)
        {
            if (LoadedOverDriveEffectPlayer[i] != null)
            {
                Destroy(LoadedOverDriveEffectPlayer[i]);
            }
            if (LoadedRevengeEffectPlayer[i] != null)
            {
                Destroy(LoadedRevengeEffectPlayer[i]);
            }
        }
        for (int i = 0; i < 12; ++i)
        {
            if (LoadedOverDriveEffectEnemy[i] != null)
            {
                Destroy(LoadedOverDriveEffectEnemy[i]);
            }
            if (LoadedRevengeEffectEnemy[i] != null)
            {
                Destroy(LoadedRevengeEffectEnemy[i]);
            }
        }

        // Dropping the sprite reference first lets UnloadUnusedAssets release the background
        // texture.
        _FieldSprite.sprite = null;
        Resources.UnloadUnusedAssets();

    }


    /// <summary>
    /// Calls InitAvatar only on registered slots. A slot object never added to m_CharacterList
    /// keeps its current avatar.
    /// </summary>
    void ResetAvatars()
    {
        foreach (GVGCharacter chara in m_CharacterList)
        {
            GameObject chr = chara.m_character;
            GVGCharacterPuppet puppet = chr.GetComponent<GVGCharacterPuppet>();
            puppet.InitAvatar();
        }
    }

    /// <summary>
    /// Goes straight to StartAnimation without preloading. StartAnimationForYield is the variant
    /// that runs PreLoadInit first.
    /// </summary>
    public override void InitializeAnimation()
    {
        StartAnimation();
    }

    /// <summary>
    /// Starts PreLoadInit on this behaviour and polls m_isPreLoading every frame, logging while it
    /// waits, before running the event.
    /// </summary>
    System.Collections.IEnumerator StartAnimationForYield()
    {
        RsUtil.StartCoroutineSafe(this, PreLoadInit(this));
        while (m_isPreLoading)
        {
            LogHelper.Log("LoadPrefab / IsPreLoading .....");
            yield return null;
        }

        StartAnimation();
        yield break;
    }

    /// <summary>
    /// Plays one staged event chosen by CurrentGVGProcessType, then re-syncs the intensity fields
    /// from the param data. Setting m_skipWaitTime to 1 s means the skip control, when enabled,
    /// appears one second after this call.
    /// </summary>
    void StartAnimation()
    {
        m_uIScreenGuildBattle = GameObject.Find("UIScreenGuildBattle");
        GVGCharacter chara;
        List<AnimatorTakeGVGTop.GVGCharacter> characterList;


        GameObject gameobject;
        GVGCharacterPuppet puppet;
        string soundError = string.Empty;

        //-----------------------------------------
        m_testCount = 0;
        //-----------------------------------------
        m_isSkipOn = false;
        isLoadedScene = false;

        m_skipWaitTime = 1f;

        switch (masterDataManager.Instance.CurrentGVGProcessType)
        {
            // While the opening scene plays, both groups and the field are hidden, a lighter scene
            // is used on low-performance devices, and skipping is allowed. PlayResult, reached
            // from the skip button, restores the field.
            case masterDataManager.ProcessType.GvG1stInitialize:        // 初回登場.
                base.InitializeAnimation();
                InitializeCamera(true, true, true);
                _GvgP_Group.SetActive(false);
                _GvgE_Group.SetActive(false);
                _FieldSprite.gameObject.SetActive(false);
                if (PerformanceManager.isLowPerformance)
                {
                    LoadScene("GvGTopOpeningC_GS_Low");
                }
                else
                {
                    LoadScene("GvGTopOpeningC_GS");
                }

                StartScene();
                m_isSkipOn = true;
                break;

            // Counts are zeroed around the reset and then set to the current sizes, so later
            // InitializeGVGCharacters calls treat every current slot as already registered. Each
            // participant returns to battle idle after 0.5 s plus up to 1 s of random stagger.
            case masterDataManager.ProcessType.GvGInitialize:           // 初期化.
                base.InitializeAnimation();
                InitializeCamera(true, false, true);
                m_nowPlayerCount = 0;
                m_nowEnemyCount = 0;
                _InitializeAnimationData();
                ComebackBattleGVGCharacter(0.5f);
                m_nowPlayerCount = masterDataManager.TopGVGBattleParamData.MyCount;
                m_nowEnemyCount = masterDataManager.TopGVGBattleParamData.EnemyCount;
                break;

            // Same as GvGInitialize but with only the camera reset and a 0.1 s base delay.
            case masterDataManager.ProcessType.GvGCameraInitialize:     // カメラ位置のみ初期化.
                base.InitializeAnimation();
                InitializeCamera(true, false, true);
                m_nowPlayerCount = 0;
                m_nowEnemyCount = 0;
                _InitializeCameraAnimationData();
                ComebackBattleGVGCharacter(0.1f);
                m_nowPlayerCount = masterDataManager.TopGVGBattleParamData.MyCount;
                m_nowEnemyCount = masterDataManager.TopGVGBattleParamData.EnemyCount;
                break;

            case masterDataManager.ProcessType.GvGTrapTriggered:        // トラップ発動.
                TrapTriggeredGVGCharacter();
                m_nowPlayerCount = masterDataManager.TopGVGBattleParamData.MyCount;
                m_nowEnemyCount = masterDataManager.TopGVGBattleParamData.EnemyCount;
                break;

            // Registers only the slots from the previous counts up to the new ones; for example,
            // going from 6 to 8 allies adds slots 6 and 7. Everyone, old and new, then returns to
            // battle idle after 1 s plus random stagger.
            case masterDataManager.ProcessType.GvGAddPLayer:            // プレイヤー追加.
                InitializeGVGCharacters(true);
                ComebackBattleGVGCharacter(1f);
                m_nowPlayerCount = masterDataManager.TopGVGBattleParamData.MyCount;
                m_nowEnemyCount = masterDataManager.TopGVGBattleParamData.EnemyCount;
                break;

            // Picks one random ready vanguard in slot AttackNo, blocks it from attacking again for
            // 2 s, stores its target slot and orders the attack. If no character qualifies,
            // nothing plays, revenge included.
            case masterDataManager.ProcessType.GvGAttackPLayer:         // プレイヤー側で掛けた攻撃の攻撃処理.
                characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.PLAYER, masterDataManager.TopGVGBattleParamData.AttackNo);
                if (characterList.Count > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so every drawn
                    // index is valid for the list.
                    chara = characterList[Random.Range(0, characterList.Count)];
                    chara.m_notAttackTime = 2.0f;
                    chara.m_opponentNo = masterDataManager.TopGVGBattleParamData.OpponentNo;
                    gameobject = chara.m_character;
                    puppet = gameobject.GetComponent<GVGCharacterPuppet>();
                    // 攻撃開始指示.
                    puppet.CommandOrder(GVGCharacterPuppet.Command.ATTACK_OUT_BEFORE);

                    // Revenge plays on the attacking slot's effect, with side 1 meaning allies.
                    bool isRevenge = (masterDataManager.TopGVGBattleParamData.IsRevenge);
                    if (isRevenge)
                    {
                        StartRevenge(1, masterDataManager.TopGVGBattleParamData.AttackNo);
                    }
                }
                break;

            case masterDataManager.ProcessType.GvGAttackEnemy:          // 敵側で掛けた攻撃の攻撃処理.
                characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.ENEMY, masterDataManager.TopGVGBattleParamData.AttackNo);
                if (characterList.Count > 0)
                {
                    chara = characterList[Random.Range(0, characterList.Count)];
                    chara.m_notAttackTime = 2.0f;
                    chara.m_opponentNo = masterDataManager.TopGVGBattleParamData.OpponentNo;
                    gameobject = chara.m_character;
                    puppet = gameobject.GetComponent<GVGCharacterPuppet>();
                    // 攻撃開始指示.
                    puppet.CommandOrder(GVGCharacterPuppet.Command.ATTACK_OUT_BEFORE);

                    bool isRevenge = (masterDataManager.TopGVGBattleParamData.IsRevenge);
                    if (isRevenge)
                    {
                        StartRevenge(2, masterDataManager.TopGVGBattleParamData.AttackNo);
                    }
                }
                break;

            // Delegates to CounterAttackGVGCharacter, passing the side that started the exchange.
            case masterDataManager.ProcessType.GvGCounterAttackPlayer:      // プレイヤー側で掛けたカウンター攻撃の攻撃処理.
                CounterAttackGVGCharacter(GVGCharacter.AttachmentType.PLAYER);
                break;

            case masterDataManager.ProcessType.GvGCounterAttackEnemy:       // 敵側で掛けたカウンター攻撃の攻撃処理.
                CounterAttackGVGCharacter(GVGCharacter.AttachmentType.ENEMY);
                break;

            // Side 1 is allies and side 2 is enemies. An OverDrive value other than Ally or Enemy
            // plays nothing.
            case masterDataManager.ProcessType.GvGOverDriveStart:           // OverDrive開始.
                if (masterDataManager.TopGVGBattleParamData.OverDrive == AnimationGVGTop.OverDriveType.Ally)
                {
                    StartOverDrive(1, masterDataManager.TopGVGBattleParamData.OverDrivePercent);
                }
                else if (masterDataManager.TopGVGBattleParamData.OverDrive == AnimationGVGTop.OverDriveType.Enemy)
                {
                    StartOverDrive(2, masterDataManager.TopGVGBattleParamData.OverDrivePercent);
                }
                break;

            case masterDataManager.ProcessType.GvGOverDriveEnd:             // OverDrive終了.
                if (masterDataManager.TopGVGBattleParamData.OverDrive == AnimationGVGTop.OverDriveType.Ally)
                {
                    EndOverDrive(1);
                }
                else if (masterDataManager.TopGVGBattleParamData.OverDrive == AnimationGVGTop.OverDriveType.Enemy)
                {
                    EndOverDrive(2);
                }
                break;

            case masterDataManager.ProcessType.GvGBackwardCheer:            // 後方応援.
                StartBackwardCheer();
                break;
            case masterDataManager.ProcessType.GvGBackwardCheerAll:         // 全体後方応援.
                StartBackwardCheerAll();
                break;
        }



        // Same debug override and field re-sync as in Update.
        if (masterDataManager.TopGVGBattleParamData.DebugAttackIntensity >= 0)
        {
            masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
            masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity = masterDataManager.TopGVGBattleParamData.DebugAttackIntensity;
        }
        PLayerAttackIntensity = masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity;
        EnemyAttackIntensity = masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity;
    }

    /// <summary>
    /// Events that can be reported back through Notification.
    /// </summary>
    public enum Notice
    {
        HIT_ATTACK,         // 被ダメージ処理.
    }

    /// <summary>
    /// Handles a landed hit. The reporting object is looked up in m_CharacterList, and the damage
    /// effect comes from that attacker's avatar data, or 0 if there is none. One random eligible
    /// character on the opposite side in slot m_opponentNo is ordered to react and is shielded from
    /// further hits for 1 s. If nobody qualifies, the hit shows no reaction.
    /// </summary>
    public void Notification(GameObject obj, Notice notice)
    {
        GVGCharacter chara = GetGVGCharacter(obj);
        if (notice == AnimatorTakeGVGTop.Notice.HIT_ATTACK)
        {
            // 被ダメージ処理.
            chara = GetGVGCharacter(obj);
            GVGCharacter.AttachmentType damageCharacterType;
            if (chara.m_attachmentType == GVGCharacter.AttachmentType.PLAYER)
            {
                damageCharacterType = GVGCharacter.AttachmentType.ENEMY;
            }
            else
            {
                damageCharacterType = GVGCharacter.AttachmentType.PLAYER;
            }
            int damageEffectId = 0;
            JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(chara.m_avatarId);
            if (avatarData != null)
            {
                damageEffectId = avatarData.DamageEffectId;
            }

            List<GVGCharacter> damagedCharacterList = GetDamagedCharacterList(damageCharacterType, chara.m_opponentNo);
            if (damagedCharacterList.Count > 0)
            {
                chara = damagedCharacterList[Random.Range(0, damagedCharacterList.Count)];
                chara.m_notDamagedTime = 1.0f;
                GameObject gameobject = chara.m_character;
                GVGCharacterPuppet puppet = gameobject.GetComponent<GVGCharacterPuppet>();
                // ダメージ被ダメージ指示.
                puppet.CommandOrder(GVGCharacterPuppet.Command.ATTACKED_REACTION, damageEffectId);
            }
        }
    }

    /// <summary>
    /// 攻撃音の再生を申請する
    /// </summary>
    public void NoticePlayAttackVoice()
    {
        // 短時間抑止タイマーはいったん最大値にして計算する
        m_attackVoiceShortInvalidTime = 0.2f;

        // 攻撃音停止タイマーリセット
        m_attackVoiceSilentTime = 0f;

        // 鳴りすぎてるか判定用タイマー
        if (m_attackVoiceJudgmentTime > 0f)
        {
            // 鳴りすぎている
            m_attackVoiceJudgmentTime = 0f;
            // Two requests within the 1.5 s judgment window block attack voices for 2.5 s. For
            // example, requests at 0 s and 1.0 s block voices until 3.5 s.
            m_attackVoiceInvalidTime = 2.5f;
        }
        else
        {
            // 判定用タイマーがなっていないときに鳴らした場合、判定期間を起動する
            m_attackVoiceJudgmentTime = 1.5f;
        }
    }

    /// <summary>
    /// Returns 0 while either block is running; otherwise the rate grows with time since the last
    /// request. The Lerp factor is clamped to 0..1. Up to 2 s of silence gives 1, log 0 and a rate
    /// of 0.2. At 2.5 s it gives 5.5, log about 0.74 and about 0.68. At 3 s or more it gives 10,
    /// log 1 and 0.85.
    /// </summary>
    public float GetAttackVoicePlayRate()
    {
        // 一定時間残ってたら鳴らさない
        if (m_attackVoiceInvalidTime > 0f)
        {
            return 0f;
        }
        if (m_attackVoiceShortInvalidTime > 0f)
        {
            return 0f;
        }

        // 停止時間が長いと再生可能性高くする
        float ui = Mathf.Lerp(1f, 10f, m_attackVoiceSilentTime - 2f);
        ui = Mathf.Log10(ui);
        ui = Mathf.Lerp(0.2f, 0.85f, ui);

        return ui;
    }

    /// <summary>
    /// ダメージ音の再生を申請する
    /// </summary>
    public void NoticePlayDamageVoice()
    {
        // 短時間抑止タイマーはいったん最大値にして計算する
        m_damageVoiceShortInvalidTime = 0.2f;

        // ダメージ音停止タイマーリセット
        m_damageVoiceSilentTime = 0f;

        // 鳴りすぎてるか判定用タイマーが沈黙しているかどうか
        if (m_damageVoiceJudgmentTime > 0f)
        {
            // 判定用タイマーが沈黙していないときに鳴らした場合、回数を加算する
            m_damageVoiceCount += 1;

            // This is the third request inside one window. Requests at 0, 0.5 and 1.0 s block
            // damage voices until 3.5 s and restart the count.
            if (m_damageVoiceCount >= 3)
            {
                // 3回同時になったら、規制する
                m_damageVoiceJudgmentTime = 0f;
                m_damageVoiceInvalidTime = 2.5f;
                m_damageVoiceCount = 0;
            }
            else
            {
                // まだ規制しない
            }
        }
        else
        {
            // 判定用タイマーが沈黙しているとき、判定期間を起動する
            m_damageVoiceJudgmentTime = 1.5f;

            // 回数をリセットして1にしておく
            m_damageVoiceCount = 1;
        }
    }

    /// <summary>
    /// Same shape as the attack rate but running from 0.4 to 1. Up to 2 s of silence gives 0.4; 2.5
    /// s gives a Lerp of 3.5, log about 0.54 and about 0.73; 3 s or more gives 1. With no window
    /// open the count is 0, so the rate is 1 straight away.
    /// </summary>
    public float GetDamageVoicePlayRate()
    {
        // 一定時間残ってたら鳴らさない
        if (m_damageVoiceInvalidTime > 0f)
        {
            return 0f;
        }
        if (m_damageVoiceShortInvalidTime > 0f)
        {
            return 0f;
        }
        if (m_damageVoiceCount == 0)
        {
            return 1f;
        }

        // 停止時間が長いと再生可能性高くする
        float ui = Mathf.Lerp(1f, 6f, m_damageVoiceSilentTime - 2f);
        ui = Mathf.Log10(ui);
        ui = Mathf.Lerp(0.4f, 1f, ui);

        return ui;
    }

    /// <summary>
    /// Skipped entirely during preload. It clamps both intensities to 0..1 and recomputes a side's
    /// attack interval only when that intensity changed since the last frame. It then ticks every
    /// character's lock timers and promotes non-participating characters whose param-data flag has
    /// turned true.
    /// </summary>
    void UpdateCharacterBattle()
    {
        if (m_isPreLoading)
        {
            return;
        }

        if (PLayerAttackIntensity > 1f)
        {
            PLayerAttackIntensity = 1f;
        }
        else if (PLayerAttackIntensity < 0f)
        {
            PLayerAttackIntensity = 0f;
        }

        if (EnemyAttackIntensity > 1f)
        {
            EnemyAttackIntensity = 1f;
        }
        else if (EnemyAttackIntensity < 0f)
        {
            EnemyAttackIntensity = 0f;
        }

        if (m_lastPLayerAttackIntensity != PLayerAttackIntensity)
        {
            m_PlayerNextAttackLimitTime = GetNextAttackTime(PLayerAttackIntensity);
        }
        if (m_lastEnemyAttackIntensity != EnemyAttackIntensity)
        {
            m_EnemyNextAttackLimitTime = GetNextAttackTime(EnemyAttackIntensity);
        }

        // キャラクター.
        foreach (GVGCharacter chara in m_CharacterList)
        {
            chara.m_notAttackTime -= Time.deltaTime;
            chara.m_notDamagedTime -= Time.deltaTime;
            if (chara.m_notAttackTime < 0.0f)
            {
                chara.m_notAttackTime = 0f;
            }
            if (chara.m_notDamagedTime < 0.0f)
            {
                chara.m_notDamagedTime = 0f;
            }
            // Participation only ever switches on here. A flag going back to false does not change
            // a character that is already participating.
            if (chara.m_isParticipation == false)
            {
                if (chara.m_attachmentType == GVGCharacter.AttachmentType.PLAYER)
                {
                    // m_no indexes the participation arrays, so they must cover every registered
                    // slot.
                    bool isParticipation = masterDataManager.TopGVGBattleParamData.MyParticipation[chara.m_no];
                    if (isParticipation == true)
                    {
                        chara.m_isParticipation = true;
                        GameObject gameobject = chara.m_character;
                        GVGCharacterPuppet puppet = gameobject.GetComponent<GVGCharacterPuppet>();
                        puppet.InitializeParticipation(0.0f);
                    }
                }
                else if (chara.m_attachmentType == GVGCharacter.AttachmentType.ENEMY)
                {
                    bool isParticipation = masterDataManager.TopGVGBattleParamData.EnemyParticipation[chara.m_no];
                    if (isParticipation == true)
                    {
                        chara.m_isParticipation = true;
                        GameObject gameobject = chara.m_character;
                        GVGCharacterPuppet puppet = gameobject.GetComponent<GVGCharacterPuppet>();
                        puppet.InitializeParticipation(0.0f);
                    }
                }
            }
        }

        m_lastPLayerAttackIntensity = PLayerAttackIntensity;
        m_lastEnemyAttackIntensity = EnemyAttackIntensity;
    }

    /// <summary>
    /// Registers, for each side, the slots from the already registered count up to the current
    /// count, reading ids, participation and offset per slot. With both counts at 0 it registers
    /// every slot.
    /// </summary>
    void InitializeGVGCharacters(bool isStart, bool isBattle = false)
    {
        // 味方陣営.
        for (int i = m_nowPlayerCount; i < masterDataManager.TopGVGBattleParamData.MyCount; i++)
        {
            GameObject player = GetPlayerGameObject(i);
            GVGCharacter.ProtectType type = GetParamProtectType(i);
            int jobId = masterDataManager.TopGVGBattleParamData.MyJobId[i];
            int avatarId = masterDataManager.TopGVGBattleParamData.MyAvatarId[i];
            float offset = m_charactoffset[i];
            bool isParticipation = masterDataManager.TopGVGBattleParamData.MyParticipation[i];
            InitializeGVGCharacter(i, isStart, isBattle, isParticipation, GVGCharacter.AttachmentType.PLAYER, type, player, jobId, avatarId, offset);
        }
        // 敵陣営.
        for (int i = m_nowEnemyCount; i < masterDataManager.TopGVGBattleParamData.EnemyCount; i++)
        {
            GameObject enemy = GetEnemyGameObject(i);
            GVGCharacter.ProtectType type = GetParamProtectType(i);
            int jobId = masterDataManager.TopGVGBattleParamData.EnemyJobId[i];
            int avatarId = masterDataManager.TopGVGBattleParamData.EnemyAvatarId[i];
            bool isParticipation = masterDataManager.TopGVGBattleParamData.EnemyParticipation[i];
            float offset = m_charactoffset[i];
            InitializeGVGCharacter(i, isStart, isBattle, isParticipation, GVGCharacter.AttachmentType.ENEMY, type, enemy, jobId, avatarId, offset);
        }
    }

    /// <summary>
    /// Shows every registered object even when it has no puppet, then puts the ones with a puppet
    /// into normal idle.
    /// </summary>
    void ComebackIdleGVGCharacter()
    {
        // 戦闘終了状態に.
        foreach (GVGCharacter chara in m_CharacterList)
        {
            GameObject character = chara.m_character;
            GVGCharacterPuppet puppet = character.GetComponent<GVGCharacterPuppet>();
            character.SetActive(true);
            if (puppet == null)
            {
                continue;
            }
            puppet.InitializeIdle();
        }
    }

    /// <summary>
    /// Participants get battle idle after time plus a random 0 to 1 s, so they do not move in step;
    /// for time 0.5 the delays fall between 0.5 and 1.5 s. Others get the non-participation setup.
    /// </summary>
    void ComebackBattleGVGCharacter(float time = 0f)
    {
        // 戦闘中に戻す.
        foreach (GVGCharacter chara in m_CharacterList)
        {
            GameObject character = chara.m_character;
            GVGCharacterPuppet puppet = character.GetComponent<GVGCharacterPuppet>();
            character.SetActive(true);
            if (puppet == null)
            {
                continue;
            }

            // 戦闘中の指定.
            if (chara.m_isParticipation)
            {
                puppet.InitializeBattleIdle(time + Random.Range(0.0f, 1.0f));
            }
            else
            {
                puppet.InitializeNonParticipation();
            }
        }
    }

    /// <summary>
    /// Registers one slot. The object is moved to its parent's origin, its puppet is linked to this
    /// object, and a new entry is added to m_CharacterList. The puppet is shown and initialized
    /// only when isStart is set.
    /// </summary>
    void InitializeGVGCharacter(int no, bool isStart, bool isBattle, bool isParticipation, GVGCharacter.AttachmentType attachmentType, GVGCharacter.ProtectType protectType, GameObject gameObject, int jobId, int avatarId, float offset)
    {
        //キャラ固有設定
        Transform localTF = gameObject.transform;
        localTF.localPosition = new Vector3(0, 0, 0);

        GVGCharacterPuppet puppet = gameObject.GetComponent<GVGCharacterPuppet>();
        puppet.SetAnimatorTakeGVGTop(this);

        GVGCharacter chara = new GVGCharacter();
        chara.m_no = no;
        chara.m_isParticipation = isParticipation;
        chara.m_character = gameObject;
        chara.m_protectType = protectType;
        chara.m_attachmentType = attachmentType;
        chara.m_jobId = jobId;
        chara.m_avatarId = avatarId;

        // The entry is added before the isStart check, so a slot is registered even when it stays
        // hidden.
        m_CharacterList.Add(chara);

        if (isStart)
        {
            gameObject.SetActive(true);
            puppet.Initialize(jobId, avatarId, offset);

            // Battleタグが指定されていた場合.
            if (isBattle)
            {
                // Participants get the delayed battle idle, while non-participants get the
                // non-participation setup.
                if (isParticipation)
                {
                    // 戦闘.
                    puppet.InitializeBattleIdle(Random.Range(2.25f, 3f));
                }
                else
                {
                    // 非参戦.
                    puppet.InitializeNonParticipation();
                }
            }
        }
    }

    /// <summary>
    /// Plays the trap reaction on slot TrapTriggeredNo of the side named by TrapTriggered. Any
    /// value other than Ally selects the enemy side.
    /// </summary>
    void TrapTriggeredGVGCharacter()
    {
        GameObject gameobject;
        if (masterDataManager.TopGVGBattleParamData.TrapTriggered == AnimationGVGTop.OverDriveType.Ally)
        {
            // 味方.
            gameobject = GetPlayerGameObject(masterDataManager.TopGVGBattleParamData.TrapTriggeredNo);
        }
        else
        {
            // 敵方.
            gameobject = GetEnemyGameObject(masterDataManager.TopGVGBattleParamData.TrapTriggeredNo);
        }
        GVGCharacterPuppet puppet = gameobject.GetComponent<GVGCharacterPuppet>();
        puppet.InitializeTrapTriggered();
    }

    /// <summary>
    /// For a PLAYER exchange, the enemy in slot OpponentNo counters and the ally in slot AttackNo
    /// takes the hit; for ENEMY the sides swap. Both must be found among ready vanguards, otherwise
    /// neither gets an order. The damage effect comes from the countering character's avatar, and
    /// both characters get the 2 s attack lock.
    /// </summary>
    void CounterAttackGVGCharacter(GVGCharacter.AttachmentType attachmentType)
    {
        GVGCharacter chara = null;
        GVGCharacter chara2 = null;
        if (attachmentType == GVGCharacter.AttachmentType.PLAYER)
        {
            List<GVGCharacter> characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.ENEMY, masterDataManager.TopGVGBattleParamData.OpponentNo);
            if (characterList.Count > 0)
            {
                chara = characterList[Random.Range(0, characterList.Count)];
            }

            characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.PLAYER, masterDataManager.TopGVGBattleParamData.AttackNo);
            if (characterList.Count > 0)
            {
                chara2 = characterList[Random.Range(0, characterList.Count)];
            }
        }
        else
        {
            List<GVGCharacter> characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.PLAYER, masterDataManager.TopGVGBattleParamData.OpponentNo);
            if (characterList.Count > 0)
            {
                chara = characterList[Random.Range(0, characterList.Count)];
            }

            characterList = GetAttackerCharacterList(GVGCharacter.AttachmentType.ENEMY, masterDataManager.TopGVGBattleParamData.AttackNo);
            if (characterList.Count > 0)
            {
                chara2 = characterList[Random.Range(0, characterList.Count)];
            }
        }
        int damageEffectId = 0;

        if (chara != null && chara2 != null)
        {
            JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(chara.m_avatarId);
            if (avatarData != null)
            {
                damageEffectId = avatarData.DamageEffectId;
            }

            chara.m_notAttackTime = 2.0f;
            GameObject gameobject = chara.m_character;
            GVGCharacterPuppet puppet = gameobject.GetComponent<GVGCharacterPuppet>();
            // カウンター攻撃指示.
            puppet.CommandOrder(GVGCharacterPuppet.Command.COUNTER_ATTACK);

            chara2.m_notAttackTime = 2.0f;
            gameobject = chara2.m_character;
            puppet = gameobject.GetComponent<GVGCharacterPuppet>();
            // カウンター受けたよ指示.
            puppet.CommandOrder(GVGCharacterPuppet.Command.COUNTER_DAMAGE_FORM_ATTACK, damageEffectId);
        }
    }

    /// <summary>
    /// Returns the first entry whose object matches, or null when the object was never registered.
    /// </summary>
    GVGCharacter GetGVGCharacter(GameObject gameobject)
    {
        GVGCharacter chara = m_CharacterList.Find(x => x.m_character == gameobject);
        return chara;
    }

    /// <summary>
    /// A candidate must have a puppet, belong to the given side, stand in the vanguard, be out of
    /// its attack lock and be in battle idle. A negative opponentNo, the default, accepts any slot;
    /// otherwise only that slot number qualifies.
    /// </summary>
    List<GVGCharacter> GetAttackerCharacterList(GVGCharacter.AttachmentType attachmentType, int opponentNo = -1)
    {
        List<GVGCharacter> characterList = new List<GVGCharacter>();
        foreach (GVGCharacter chara in m_CharacterList)
        {
            GameObject character = chara.m_character;
            GVGCharacterPuppet puppet = character.GetComponent<GVGCharacterPuppet>();
            if (puppet == null)
            {
                continue;
            }
            if (chara.m_attachmentType != attachmentType)
            {
                continue;
            }
            if (chara.m_protectType != GVGCharacter.ProtectType.VANGUARD)
            {
                // 前衛以外は攻撃しない.
                continue;
            }
            if (chara.m_notAttackTime > 0f)
            {
                continue;
            }
            if (puppet.m_state != GVGCharacterPuppet.State.IDOL_BATTLE)
            {
                // 戦闘中の通常待機状態以外は攻撃出来ない.
                continue;
            }
            if (opponentNo >= 0)
            {
                if (chara.m_no != opponentNo)
                {
                    continue;
                }
            }
            characterList.Add(chara);
        }

        return characterList;
    }

    /// <summary>
    /// Works like the attacker filter but without the row test, with the 1 s hit lock in place of
    /// the attack lock, and with four accepted puppet states.
    /// </summary>
    List<GVGCharacter> GetDamagedCharacterList(GVGCharacter.AttachmentType attachmentType, int opponentNo = -1)
    {
        List<GVGCharacter> characterList = new List<GVGCharacter>();
        foreach (GVGCharacter chara in m_CharacterList)
        {
            GameObject character = chara.m_character;
            GVGCharacterPuppet puppet = character.GetComponent<GVGCharacterPuppet>();
            if (puppet == null)
            {
                continue;
            }
            if (chara.m_attachmentType != attachmentType)
            {
                continue;
            }
            if (chara.m_notDamagedTime > 0f)
            {
                continue;
            }

            if (puppet.m_state != GVGCharacterPuppet.State.IDOL_NORMAL &&
                puppet.m_state != GVGCharacterPuppet.State.IDOL_BATTLE &&
                puppet.m_state != GVGCharacterPuppet.State.NON_PARTICIPATION &&
                puppet.m_state != GVGCharacterPuppet.State.IN_PARTICIPATION)
            {
                // 戦闘中の通常待機状態以外は被撃出来ない.
                // 後衛も含める
                continue;
            }
            if (opponentNo >= 0)
            {
                if (chara.m_no != opponentNo)
                {
                    continue;
                }
            }
            characterList.Add(chara);
        }

        return characterList;
    }

    /// <summary>
    /// Maps intensity through a log curve to an interval and then jitters it by up to 30 percent
    /// either way. At intensity 0.5, the Lerp gives 5.5 and the log about 0.74, so about 1.26 s
    /// before jitter and roughly 0.88 to 1.64 s after.
    /// </summary>
    float GetNextAttackTime(float attackIntensity)
    {
        const float maxTime = 0.3f;
        const float minTime = 4f;

        // Min:4.0f 攻撃が全くない.
        // Max:0.3f 攻撃するたびに.

        float nextTime;

        float ui = Mathf.Lerp(1, 10, attackIntensity);
        ui = Mathf.Log10(ui);
        nextTime = Mathf.Lerp(minTime, maxTime, ui);
        nextTime += nextTime * Random.Range(-0.3f, 0.3f);

        return nextTime;
    }

    /// <summary>
    /// Each of these returns the integer param-data id widened to float.
    /// </summary>
    float GetPLayerParamJobId(int no)
    {
        return masterDataManager.TopGVGBattleParamData.MyJobId[no];
    }

    float GetPLayerParamAvatarId(int no)
    {
        return masterDataManager.TopGVGBattleParamData.MyAvatarId[no];
    }

    float GetEnemyParamJobId(int no)
    {
        return masterDataManager.TopGVGBattleParamData.EnemyJobId[no];
    }

    float GetEnemyParamAvatarId(int no)
    {
        return masterDataManager.TopGVGBattleParamData.EnemyAvatarId[no];
    }

    /// <summary>
    /// In REGULAR mode slots 10 and up are rearguard, so with 12 members slots 10 and 11 never
    /// attack. Every other mode puts all slots in the vanguard.
    /// </summary>
    GVGCharacter.ProtectType GetParamProtectType(int no)
    {
        if (masterDataManager.TopGVGBattleParamData.Mode == AnimationGVGTop.GVG_BATTLE_MODE.REGULAR)
        {
            if (no >= 10)
            {
                return GVGCharacter.ProtectType.REARGUARD;
            }
        }
        return GVGCharacter.ProtectType.VANGUARD;
    }

    /// <summary>
    /// Returns the inspector slot object, or null for an empty entry. The index must be inside the
    /// array.
    /// </summary>
    GameObject GetPlayerGameObject(int no)
    {
        Debug.LogWarning("GetPlayerGameObject(" + no + ") active ? " + _Characters[no].activeSelf);

        if (_Characters[no] != null)
        {
            return _Characters[no];
        }
        return null;
    }

    GameObject GetEnemyGameObject(int no)
    {
        if (_EnemyCharacters[no] != null)
        {
            return _EnemyCharacters[no];
        }
        return null;
    }

    /// <summary>
    /// Maps an ailment to the effect prefab path preloaded by PreLoadInit. Any other value gets a
    /// fixed string that is not a prefab path.
    /// </summary>
    string GetStateEffectFilename(AnimationGVGTop.StatusError statusErrorType)
    {
        if (statusErrorType == AnimationGVGTop.StatusError.Darkness)
        {
            return FX_GVG_AILMENT_DARKNESS;
        }
        else if (statusErrorType == AnimationGVGTop.StatusError.Touwaku)
        {
            return FX_GVG_AILMENT_RUNAWAY;
        }
        else if (statusErrorType == AnimationGVGTop.StatusError.Trance)
        {
            return "Prefab/Battle/AnimatorBattle_Ailment_Trance";
        }
        else if (statusErrorType == AnimationGVGTop.StatusError.Zombie)
        {
            return FX_GVG_AILMENT_ZOMBIE;
        }

        return "Not Suport";
    }

    /// <summary>
    /// CheerTargetNo is zero-based, so target 0 looks up the object named GvGP1. If found, the
    /// cheer effect is placed at its local position under the ally group and the sound plays after
    /// 0.5 s. Its skeleton animation switches to levelup at 0.7 s and back to battle idle at 2.0 s.
    /// </summary>
    [ContextMenu("StartBackwardCheer")]
    private void StartBackwardCheer()
    {
        float time = 0.5f;

        if (m_fxBackwardCheerPlayers != null)
        {
            DestroyImmediate(m_fxBackwardCheerPlayers.gameObject);
        }

        int playerNo = masterDataManager.TopGVGBattleParamData.CheerTargetNo + 1;
        string objectName = "GvGP" + playerNo;
        GameObject player = GameObject.Find(objectName);
        if (player)
        {
            Vector3 energyPos = player.transform.localPosition;
            m_fxBackwardCheerPlayers = GetCacheInstance(_GvgP_Group, FX_GVGTOP_BACKWARD_CHEER, energyPos,true);
            AnimatorBase.PlayOneShotParticle(m_fxBackwardCheerPlayers, time + 0.1f, true);
            AMInvoke(PlayStagingSE, time, "gouken_04_speedup");

            Component c = player.GetComponentInChildren<SkeletonAnimation>();
            // The AnimationName property setter is fetched by reflection so AMTween can call it
            // after a delay, with the animation name as its argument.
            MethodInfo methodInfo = c.GetType().GetMethod("set_AnimationName");
            AMTween.InvokeMethod(c, AMTween.Hash("delay", (time + 0.2f), "methodinfo", methodInfo, "parameters", new object[] { "levelup" }));
            AMTween.InvokeMethod(c, AMTween.Hash("delay", (time + 1.5f), "methodinfo", methodInfo, "parameters", new object[] { "idle_battle_lp" }));
        }
    }

    /// <summary>
    /// Same cheer for allies GvGP1 to GvGP plus MyCount, with the sound played once.
    /// m_fxBackwardCheerPlayers ends up holding the last instance created.
    /// </summary>
    [ContextMenu("StartBackwardCheerAll")]
    private void StartBackwardCheerAll()
    {
        float time = 0.5f;

        if (m_fxBackwardCheerPlayers != null)
        {
            DestroyImmediate(m_fxBackwardCheerPlayers.gameObject);
        }
        AMInvoke(PlayStagingSE, time, "gouken_04_speedup");

        for (int i = 1; i <= masterDataManager.TopGVGBattleParamData.MyCount; i++)
        {
            string objectName = "GvGP" + i;
            GameObject player = GameObject.Find(objectName);
            if (player)
            {
                Vector3 energyPos = player.transform.localPosition;
                m_fxBackwardCheerPlayers = GetCacheInstance(_GvgP_Group, FX_GVGTOP_BACKWARD_CHEER, energyPos,true);
                AnimatorBase.PlayOneShotParticle(m_fxBackwardCheerPlayers, time + 0.1f, true);

                Component c = player.GetComponentInChildren<SkeletonAnimation>();
                MethodInfo methodInfo = c.GetType().GetMethod("set_AnimationName");
                AMTween.InvokeMethod(c, AMTween.Hash("delay", (time + 0.2f), "methodinfo", methodInfo, "parameters", new object[] { "levelup" }));
                AMTween.InvokeMethod(c, AMTween.Hash("delay", (time + 1.5f), "methodinfo", methodInfo, "parameters", new object[] { "idle_battle_lp" }));
            }
        }
    }

    /// <summary>
    /// Same levelup then battle-idle switch, at delay plus 0.1 s and delay plus 1.4 s. With the 0.2
    /// s delay from StartOverDrive, that is 0.3 s and 1.6 s.
    /// </summary>
    void StartLevelupMotion(GameObject _target, float _delay)
    {
        if (_target)
        {
            Component c = _target.GetComponentInChildren<SkeletonAnimation>();
            MethodInfo methodInfo = c.GetType().GetMethod("set_AnimationName");
            AMTween.InvokeMethod(c, AMTween.Hash("delay", (_delay + 0.1f), "methodinfo", methodInfo, "parameters", new object[] { "levelup" }));
            AMTween.InvokeMethod(c, AMTween.Hash("delay", (_delay + 1.4f), "methodinfo", methodInfo, "parameters", new object[] { "idle_battle_lp" }));
        }
    }

    /// <summary>
    /// Applause depends on percent: 6 and up uses the third sound, 4 or 5 the second, 2 or 3 the
    /// first, and below 2 none. Side 1 is allies and side 2 is enemies. The side-wide effect and
    /// each slot effect are instantiated only when missing, and the levelup motion runs only when a
    /// slot effect is newly created. Every effect is then replayed.
    /// </summary>
    private void StartOverDrive(int pos, int percent)
    {
        if (percent >= 6)
        {
            SoundManager.SeStagingPlay("applause_03", 1f);
        }
        else if (percent >= 4)
        {
            SoundManager.SeStagingPlay("applause_02", 1f);
        }
        else if (percent >= 2)
        {
            SoundManager.SeStagingPlay("applause_01", 1f);
        }

        if (pos == 1)
        {
            //味方
            if (m_fxPowerUpPlayers == null)
            {
                // Created once and parented to this object. Later starts replay the same instance
                // until EndOverDrive destroys it.
                m_fxPowerUpPlayers = (GameObject)Instantiate(OverDriveEffectPlayer);
                m_fxPowerUpPlayers.transform.parent = transform;
            }
            // Runs over all 12 effect slots but acts only on slots below the side's current count.
            for (int i = 0; i < 12; ++i)
            {
                if (i < masterDataManager.TopGVGBattleParamData.MyCount)
                {
                    if (LoadedOverDriveEffectPlayer[i] == null)
                    {
                        LoadedOverDriveEffectPlayer[i] = (GameObject)Instantiate(OverDriveEffectOne);
                        LoadedOverDriveEffectPlayer[i].transform.parent = _Characters[i].transform;
                        LoadedOverDriveEffectPlayer[i].transform.localPosition = Vector3.zero;

                        //ここで、キャラにモーションかけておく
                        StartLevelupMotion(_Characters[i], 0.2f);
                    }

                    AnimatorBase.PlayOneShotParticle(LoadedOverDriveEffectPlayer[i], 0.1f, true);
                }
            }
            AnimatorBase.PlayOneShotParticle(m_fxPowerUpPlayers, 0.1f, true);
        }
        if (pos == 2)
        {
            //敵
            if (m_fxPowerUPEnemies == null)
            {
                m_fxPowerUPEnemies = (GameObject)Instantiate(OverDriveEffectEnemy);
                m_fxPowerUPEnemies.transform.parent = transform;
            }
            for (int i = 0; i < 12; ++i)
            {
                if (i < masterDataManager.TopGVGBattleParamData.EnemyCount)
                {
                    if (LoadedOverDriveEffectEnemy[i] == null)
                    {
                        LoadedOverDriveEffectEnemy[i] = (GameObject)Instantiate(OverDriveEffectOne);
                        LoadedOverDriveEffectEnemy[i].transform.parent = _EnemyCharacters[i].transform;
                        LoadedOverDriveEffectEnemy[i].transform.localPosition = Vector3.zero;

                        //ここで、キャラにモーションかけておく
                        StartLevelupMotion(_EnemyCharacters[i], 0.2f);
                    }

                    AnimatorBase.PlayOneShotParticle(LoadedOverDriveEffectEnemy[i], 0.1f, true);
                }
            }
            AnimatorBase.PlayOneShotParticle(m_fxPowerUPEnemies, 0.1f, true);
        }
    }

    /// <summary>
    /// Creates the revenge effect under the character in slot characterIndex the first time, then
    /// replays its ParticleActivation child if it has one. The index must be below 12.
    /// </summary>
    private void StartRevenge(int pos, int characterIndex)
    {
        if (pos == 1)
        {
            //味方
            if (LoadedRevengeEffectPlayer[characterIndex] == null)
            {
                LoadedRevengeEffectPlayer[characterIndex] = GetCacheInstance(_Characters[characterIndex], FX_GVGTOP_REVENGE, Vector3.zero, false);
            }

            ParticleActivation energyPow = LoadedRevengeEffectPlayer[characterIndex].GetComponentInChildren<ParticleActivation>();
            if (energyPow != null)
            {
                AnimatorBase.PlayOneShotParticle(energyPow.gameObject, 0.1f, true);
            }
        }
        if (pos == 2)
        {
            //敵
            if (LoadedRevengeEffectEnemy[characterIndex] == null)
            {
                LoadedRevengeEffectEnemy[characterIndex] = GetCacheInstance(_EnemyCharacters[characterIndex], FX_GVGTOP_REVENGE, Vector3.zero, false);
            }

            ParticleActivation energyPow = LoadedRevengeEffectEnemy[characterIndex].GetComponentInChildren<ParticleActivation>();
            if (energyPow != null)
            {
                AnimatorBase.PlayOneShotParticle(energyPow.gameObject, 0.1f, true);
            }
        }
    }

    /// <summary>
    /// Stops emission at once and destroys the effects 0.4 s later, leaving particles already
    /// emitted on screen until then. Once destroyed, the slots compare equal to null under Unity's
    /// equality, so the next StartOverDrive instantiates them again along with the levelup motion.
    /// Any pos other than 1 ends the enemy side.
    /// </summary>
    private void EndOverDrive(int pos = 1)
    {
        if (pos == 1)
        {
            if (m_fxPowerUpPlayers)
            {
                AnimatorBase.SetEnableEmittion(m_fxPowerUpPlayers, 0f, false);
                Destroy(m_fxPowerUpPlayers, 0.4f);
            }
            for (int i = 0; i < 12; ++i)
            {
                if (i < masterDataManager.TopGVGBattleParamData.MyCount)
                {
                    if (LoadedOverDriveEffectPlayer[i] != null)
                    {
                        AnimatorBase.SetEnableEmittion(LoadedOverDriveEffectPlayer[i], 0f, false);
                        Destroy(LoadedOverDriveEffectPlayer[i], 0.4f);
                    }
                }
            }
        }
        else
        {
            if (m_fxPowerUPEnemies)
            {
                AnimatorBase.SetEnableEmittion(m_fxPowerUPEnemies, 0f, false);
                Destroy(m_fxPowerUPEnemies.gameObject, 0.4f);
            }
            for (int i = 0; i < 12; ++i)
            {
                if (i < masterDataManager.TopGVGBattleParamData.EnemyCount)
                {
                    if (LoadedOverDriveEffectEnemy[i] != null)
                    {
                        AnimatorBase.SetEnableEmittion(LoadedOverDriveEffectEnemy[i], 0f, false);
                        Destroy(LoadedOverDriveEffectEnemy[i], 0.4f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches the battle process type to normal attack, starts the battle take and hides this
    /// object.
    /// </summary>
    private void TestProg()
    {
        masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.GvGNormalAttack;
        AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BATTLE);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends the opening: it hides skip, stops sounds, unloads the scene, fades in from white over 1
    /// s and shows both groups and the field. It tells the guild battle screen if one was found,
    /// then resets the camera and returns characters to battle idle with the same count bracketing
    /// as GvGInitialize.
    /// </summary>
    public void PlayResult()
    {
        m_isSkipOn = false;
        if (m_skipController != null)
        {
            m_skipController.SkipOff();
        }

        SoundManager.SeAllStop(2f);
        UnloadScene();
        CameraFadeWhiteIn(1f);
        _GvgP_Group.SetActive(true);
        _GvgE_Group.SetActive(true);
        _FieldSprite.gameObject.SetActive(true);
        if (m_uIScreenGuildBattle)
        {
            UIScreenGuildBattle script = m_uIScreenGuildBattle.GetComponent<UIScreenGuildBattle>();
            script.OnOpeningFinished();
        }

        m_nowPlayerCount = 0;
        m_nowEnemyCount = 0;
        _InitializeCameraAnimationData();
        ComebackBattleGVGCharacter(0.5f);
        m_nowPlayerCount = masterDataManager.TopGVGBattleParamData.MyCount;
        m_nowEnemyCount = masterDataManager.TopGVGBattleParamData.EnemyCount;
    }



    //------------------------------------
    // スキップ処理
    //------------------------------------
    void OnSkipClick()
    {
        // Invoked through the EventDelegate registered in OnEnable. Skipping simply runs the same
        // end-of-opening path as PlayResult.
        LogHelper.Log("OnSkipClick");
        PlayResult();
    }
}
