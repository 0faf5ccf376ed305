/*
 * The battle screen for every quest type: it draws the header and footer status, the scrolling
 * field background, per-event overlay parts, raid boss notices and the quest-clear presentation.
 * InitUI runs first: it builds the event part for the current BattleManager quest type, loads
 * background and auto-mode materials, fills quest labels, progress and player status, and enables
 * input. InitUI_APIAfter then applies raid information once the server data is present. During
 * battle the BattleManager singleton drives the display through the Add/Set/Play methods, which
 * animate numbers with named iTween ValueTo tweens whose update callbacks are methods of this
 * class looked up by name. Input is gated by three flags set together through SetButtonActive;
 * each click handler checks its flag and clears the flags before starting work.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// バトル画面.
/// </summary>
public class UIScreenQuestBattle : UIScreen
{
    #region define
    /// <summary>
    /// The two loop background textures wrap between these x positions: when one reaches X_MIN it
    /// jumps to X_BASE minus its overshoot, a 1920-unit jump. Example: x = -1285 gives 640 - (-1280
    /// - -1285) = 635. X_BASE is also the off-screen offset for the story mission banner and the
    /// card pop start.
    /// </summary>
    const float X_BASE = 640f;
    const float X_MIN = -1280f;
    #endregion // define

    [SerializeField]
    protected UIButtonTween footerButton;
    [SerializeField]
    protected GameObject contDownObj;
    /// <summary>
    /// Hidden in OnAwake; SetBlack shows it fully opaque and SetBlackOut fades its alpha from 1 to
    /// 0.
    /// </summary>
    [SerializeField]
    protected UITexture effectBarrier = null;

    [SerializeField]
    public UIPanel panelBg;
    /// <summary>背景.</summary>
    [SerializeField]
    protected UITexture baseBackGround = null;
    /// <summary>背景1.</summary>
    [SerializeField]
    protected UITexture loopBackGround1 = null;
    /// <summary>背景2.</summary>
    [SerializeField]
    protected UITexture loopBackGround2 = null;
    /// <summary>汎用エフェクト用最前面親.</summary>
    [SerializeField]
    public GameObject frontAnimParent = null;
    /// <summary>
    /// When this is null InitQuestTitleInfo skips both the title text and the rank-limit marker.
    /// </summary>
    [SerializeField]
    public EffectQuestInformation questInfo = null;
    [SerializeField]
    private GameObject storyMissionInfo;
    [SerializeField]
    private UILabel storyBlinkText;

    /// <summary>
    /// Set in SetUIRaidInfo to true unless the progress entry for the area raid boss has winCount
    /// equal to its max level.
    /// </summary>
    [Header("ヘッダー")]
    [SerializeField]
	private UICompositeToggle toggleNormalRaidNotAllKilled;
    [SerializeField]
    UITransition transitionHeader;
    [SerializeField]
    Transform objHeader;
    public GameObject raidAdventParent;
    public UICompositeToggle toggleRaidInfo;

    // 撃破フレームのサイズを変更するために追加
    [SerializeField] private UISprite Sprite_RaidFrame;
    /// <summary>
    /// SetUIRaidInfo shows or hides these frames by quest type and resizes Sprite_RaidFrame to 196
    /// for one frame or 310 for both.
    /// </summary>
    [SerializeField] private GameObject Go_AreaRaid;
    [SerializeField] private GameObject Go_RareRaid;
    [SerializeField] private GameObject Go_RaidCompIcon;
    /// <summary>
    /// These four labels blink through the AreaRaid/RareRaid tween pairs below; each pair's
    /// "Appear" label alternates with its "NoAppear" label.
    /// </summary>
    [SerializeField] private UILabel Label_AreaRaidAppear;
    [SerializeField] private UILabel Label_AreaRaidNoAppear;
    [SerializeField] private UILabel Label_RareRaidAppear;
    [SerializeField] private UILabel Label_RareRaidNoAppear;

    public GameObject subdueMissionAndAreaClearParent;
    public GameObject areaClearReward;
    public UILabel labelClearReward;
    public GameObject subdueMissionStatus;
    public UILabel labelSubdueNum;
    public UILabel labelSubdueMission;
    public UILabel labelSubdueReward;

	public UILabel labelMana;
	public List<UIFloatedWidget> floatManaList;
	/// <summary>
	/// The mana value currently displayed, not necessarily the final total; each step of the mana
	/// tween writes it through SetMana.
	/// </summary>
	int m_preMana = 0;

	public UILabel labelBossHp;

    /// <summary>
    /// Set by InitEventUI to whichever event part was created for the quest type; it stays null for
    /// WORLD, STORY, TUTORIAL, MINE_BEFORE and _DEBUG, so GetBackTexturePath returns empty and
    /// InitUI loads no auto-mode background for them.
    /// </summary>
    UIPartsEventQuestBase	EventUI	= null;

	/// <summary>
	/// Only the field matching the current quest type is assigned in InitEventUI; the others stay
	/// null. PlayMineEffect, AddDoorPointTmp and SetFullmoonReward dereference their field
	/// directly, so they depend on being called in the matching quest type.
	/// </summary>
	UIPartsEventFullMoonQuest m_EventFullmoon = null;
	UIPartsEventJokerQuest m_EventJoker = null;
    UIPartsEventMineQuest m_EventMine = null;
    /// <summary>
    /// Errand and door quests share the UIPartsEventDoorQuest prefab; errand calls
    /// ShowObject(false) and SetPoint, door calls ShowObject(true) and SetPointTmp.
    /// </summary>
    UIPartsEventDoorQuest m_EventErrandRodori = null;
    UIPartsEventDoorQuest m_EventDoorQuest = null;
    UIPartsEventMetalRush m_EventMetalRush = null;
	UIPartsEventAvalonWar m_EventAvalonWar = null;

    [SerializeField]
    GameObject rankLimitObject = null;
    /// <summary>
    /// Its width at OnStart is stored in SPRITE_MANA_BG_WIDTH and SetMana widens it from that base
    /// to fit the mana text.
    /// </summary>
    [SerializeField]
    UISprite spriteManaBase = null;

    [Header("フッター")]
    [SerializeField]
    UITransition transitionFooter;
    [SerializeField]
    Transform objFooter;
    [SerializeField]
    GameObject marqueeObj;
    [SerializeField]
    UIScrollStringFont marquee;

    /// <summary>
    /// Created inactive by CacheClear at the start of InitUI; co_DispQuestClear reuses it and
    /// creates a new one only if this is null.
    /// </summary>
    UIAnimationQuestClear animationQuestClear;
    public UICompositeToggle stageToggle;
    public UILabel labelWorldStageName;
    public UILabel labelStoryStageName;
    public UILabel labelStoryMissionName;

	[SerializeField]
	UIPanel footer = null;

	/// <summary>
	/// Created in InitUI under the footer panel; InitUI binds its button to OnClick_BackQuest and
	/// takes buttonBack from it.
	/// </summary>
	UIPartsCommonBack commonBack = null;

	public UIBar barComp;
	public UILabel labelComp;
	/// <summary>
	/// Completion percentage currently displayed; it may exceed 100 because only the bar is
	/// clamped. SaveForRaid writes it, truncated to int, back to questWork.SelectMissionProgress.
	/// </summary>
	float m_preComp = 0;

    public UILabel labelRnak;
    public UIBar barExp;
    public UIFloatedWidget floatExpObj;

	
	/// <summary>
	/// Each gauge uses three bars: the main bar, an "Over" bar frozen at the pre-recovery level,
	/// and a "Recovery" bar that grows point by point during recovery.
	/// </summary>
	public UIProgressBar apBar;
	[SerializeField]
	UIProgressBar apBarRecovery = null;
	[SerializeField]
	ParticleSystem particleRecoveryApBar = null;
	[SerializeField]
	UICompositeToggle toggleApRecovery = null;
	[SerializeField]
	UICanvasWidgetBase canvasRecovery = null;
	[SerializeField]
	TMPro.TextMeshPro labelRecovery = null;
	[SerializeField]
	UILabel labelRecovery2 = null;
	[SerializeField] 
	UIProgressBar apBarOver = null;

	public UIProgressBar bpBar;
	[SerializeField]
	UIProgressBar bpBarRecovery = null;
	[SerializeField]
	ParticleSystem particleRecoveryBpBar;
	[SerializeField]
	UICompositeToggle toggleBpRecovery;
	[SerializeField]
	UICanvasWidgetBase canvasRecoveryBp;
	[SerializeField]
	TMPro.TextMeshPro labelRecoveryBp;
	[SerializeField]
	UILabel labelRecoveryBp2;
	[SerializeField]
	UIProgressBar bpBarOver = null;

	/// <summary>
	/// Delays in seconds before PlayMineEffect plays the ore effect and before AddDoorPointTmp adds
	/// door points.
	/// </summary>
	[SerializeField]
	float oreCountWaitTime = 0;
	[SerializeField]
	float orpsCountWaitTime = 0;

	// Value
	/// <summary>AP.</summary>
	public UILabel labelAP;
	/// <summary>BP.</summary>
	public UILabel labelBP;

	/// <summary>自動モード.</summary>
	public UITexture texAutoBG;

	/// <summary>
	/// Its booleanValue is the screen's record of auto mode; OnClick_ButtonAuto flips it and
	/// co_BackQuest, co_GoGuildBattle and co_RaidInfo stop when it is true.
	/// </summary>
	public UICompositeToggle autoToggle;
	public UISprite spriteAuto;
	public UICompositeToggle raidButtonToggle;

	/// <summary>
	/// Shows the free-BP raid count; SetRaidAppearInfo pops it in with a scale animation only when
	/// the count rises from zero.
	/// </summary>
	public UIBadge badgeFreeBpRaidbossCnt;

	public UIPartsQuestGuildButton guildButton;

	/// <summary>
	/// Slid by MoveCardPop from near the right edge to x 200; toggleMiddleResult chooses which card
	/// or AP/BP variant it shows.
	/// </summary>
	public GameObject cardPop;
	[SerializeField]
	private UICompositeToggle toggleMiddleResult;
	/// <summary>
	/// Played by PlayApToPlayer and PlayBpToPlayer, both of which then wait DELAY_AP_BP_CHR
	/// seconds.
	/// </summary>
	[SerializeField]
	AnimationTransformController controllerApBp;
	[SerializeField]
	GameObject goApFarShow;
	[SerializeField]
	GameObject goAPFarHide;
	[SerializeField]
	GameObject goBpFarShow;
	[SerializeField]
	GameObject goBPFarHide;
    /// <summary>
    /// InitUI assigns one loaded material to every texture in each of these three lists; an empty
    /// list just receives nothing.
    /// </summary>
    [SerializeField] List<UITexture> textureListAutoMode = null;
    [SerializeField] List<UITexture> textureListObiAutoMode = null;
    [SerializeField] List<UITexture> textureListObiInnerAutoMode = null;

    [SerializeField]
    AnimationTransformController controllerBoss;

    /// <summary>
    /// Optional: SetBossHp, SetBossBattleUI and HideBossBattleUI do nothing when it is null.
    /// </summary>
    [Header("ボスバトル")]
    [SerializeField]
    public UIPartsQuestBossBattle partsBossBattle;

    // 背景スクロール位置
    Vector3 m_bgPos1;
    Vector3 m_bgPos2;
    /// <summary>
    /// m_bgPos1 and m_bgPos2 are the logical positions OnUpdate advances by m_vMov per second while
    /// m_isScroll is true; InitUI sets the velocity to -20 on x and starts with scrolling off.
    /// </summary>
    Vector3 m_vMov;
    bool m_isScroll = false;

    /// <summary>
    /// DisableAllButton and EnableAllButton switch every button in this list; it is separate from
    /// the flags used by SetButtonActive.
    /// </summary>
    [SerializeField]
    List<UIButtonTween> buttonList = null;
    public GameObject objTouch;
    [SerializeField]
    UIButtonTween touchObject = null;
    [SerializeField]
    UIButtonTween buttonTapArea = null;
    [SerializeField]
    UIButtonTween buttonRaidList = null;
    [SerializeField]
    UIButtonTween buttonGuildBattle = null;
    [SerializeField]
    UIButtonTween buttonAutoActive = null;
    [SerializeField]
    UIButtonTween buttonAutoInActive = null;
    /// <summary>
    /// Not serialized: InitUI takes it from the first active child of commonBack.RootButton, and it
    /// stays null if none is active, which IsOtherBtn checks before touching it.
    /// </summary>
    UIButtonTween buttonBack = null;
    [SerializeField]
    GameObject toggleCampaginParent = null;
    [SerializeField]
    UICompositeToggle toggleCampagin = null;

    /// <summary>
    /// Set by SetUIRaidInfo only for WORLD quests, to the progress entry of the area raid boss;
    /// SetUISubdueMissionAndAreaClear hides its panel while this is null.
    /// </summary>
    uRaidbossProgressData m_raidbossProgressData = null;

    uint uniqLoopSeId = 0;
    bool orgAutoMode = false;
    bool orgRaidMode = false;
    /// <summary>
    /// Last free-BP count shown; while it is zero, the next positive count makes the badge animate
    /// in, and later changes only update the number.
    /// </summary>
    int prevFreeBpCount = 0;

    /// <summary>
    /// Held only while a timed ChangeBackGroundColor tween runs; completeBackGroundColor calls it
    /// once and clears it.
    /// </summary>
    Action m_cbChangeBackGroundColor = null;

    /// <summary>
    /// m_clearType holds a UIAnimationQuestClear.CLEAR_TYPE as int and m_questName the title, both
    /// chosen in StartQuestClearEffect and passed to the clear animation.
    /// </summary>
    int m_clearType = 0;
    string m_questName = string.Empty;
    /// <summary>
    /// Gate for the clear flows: cleared when a clear presentation starts, set by ClearCallback,
    /// On_SimpleTapClear or the story timer, and polled by co_DispQuestClear.
    /// </summary>
    bool _m_isClearNext = false;

    /// <summary>
    /// Story clear effects are loaded on first use and cached here; co_DispStoryEffectQuestClear
    /// destroys the effect after playing, and Unity's == null reports a destroyed object as null,
    /// so the next use loads it again.
    /// </summary>
    ParticleActivation m_ptclStoryQuestClearSubjugation = null;
    ParticleActivation m_ptclStoryQuestClearSweep = null;
    ParticleActivation m_ptclStoryQuestClearWithdrawal = null;
    ParticleActivation m_ptclStoryQuestClearQuestClear = null;

    /// <summary>
    /// Callback for the current card pop; completeCardPop calls it once and clears it.
    /// </summary>
    Action m_cbCardPop = null;

    /// <summary>
    /// Set by UpdateIsAlreadyClear from the completion bar and exposed through IsAlreadyCleared.
    /// </summary>
    bool isAlreadyCleared = false;

	#region property

    /// <summary>
    /// Seconds PlayApToPlayer and PlayBpToPlayer wait after starting the AP/BP animation;
    /// blackOutTime is the fade length used by SetBlackOut.
    /// </summary>
    float DELAY_AP_BP_CHR = 1f;
    float blackOutTime = 0.8f;
	/// <summary>
	/// The setter goes through SetMana, so the label and its background width update along with the
	/// stored value.
	/// </summary>
	public int Mana
	{
		get{
			return m_preMana;
		}
		set{
			SetMana( value );
		}
	}
	/// <summary>
	/// Unlike Mana, the setter only stores the value; the label and bar keep showing the old
	/// completion until SetComp runs.
	/// </summary>
	public float PreComp
	{
		get{
			return m_preComp;
		}
		set{
			m_preComp = value;
		}
	}
	public void SetAutoDisable()
	{
		spriteAuto.gameObject.SetActive(false);
	}
	public void EnableControllerBoss()
	{
		controllerBoss.gameObject.SetActive ( true );
	}


	// 背景スクロール
	public bool IsScroll
	{
		get{ return m_isScroll;}
		set{ m_isScroll = value; }
	}

	/// <summary>
	/// The barrier starts hidden so the screen is visible until SetBlack is called.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
        effectBarrier.gameObject.SetActive(false);
    }

	protected override void OnStart()
	{
		base.OnStart();
		// Captures the designed width of the mana background before any SetMana call resizes it;
		// SetMana always computes from this base.
		SPRITE_MANA_BG_WIDTH = spriteManaBase.width;
        touchObject.IsIgnoreClickBlock = true;
	}

   
	/// <summary>
	/// The tap-area collider is switched only while that object is active in the hierarchy;
	/// objTouch always follows the value.
	/// </summary>
	public bool IsActionTap
	{
		get{ return m_isActionTap; }
		set{
            m_isActionTap = value;
            if ( buttonTapArea.gameObject.activeInHierarchy ) {
                buttonTapArea.GetComponent<Collider>().enabled = value;
            }
            objTouch.SetActive ( value );
		}
	}
	/// <summary>
	/// Which auto button is switched depends on BattleManager.IsAutoAttack at the moment of the
	/// call; the other button keeps its previous state. The white/gray tint is applied only when
	/// isApplyButtonViewForStatus is true.
	/// </summary>
	public bool IsAutoBtn
	{
		get{return m_isAutoBtn;}
		set{
            m_isAutoBtn = value;
			if (RsSingleton<BattleManager>.Instance.IsAutoAttack == true) {
				UISupporter.SetEnableButtonTween(buttonAutoActive, m_isAutoBtn);
				if (isApplyButtonViewForStatus) {
					buttonAutoActive.GetComponent<UISprite>().color = value ? Color.white : Color.gray;
				}
			} else {
				UISupporter.SetEnableButtonTween(buttonAutoInActive, m_isAutoBtn);
				if (isApplyButtonViewForStatus) {
					buttonAutoInActive.GetComponent<UISprite>().color = value ? Color.white : Color.gray;
				}
			}
		}
	}
	/// <summary>
	/// Covers the raid list button, the footer button and, if found, the back button; the raid
	/// toggle and back tint change only when isApplyButtonViewForStatus is true.
	/// </summary>
	public bool IsOtherBtn
	{
		get{return m_isOtherBtn;}
		set{
            m_isOtherBtn = value;
			if (isApplyButtonViewForStatus) {
				raidButtonToggle.booleanValue = value;
			}
            UISupporter.SetEnableButtonTween( buttonRaidList, value );
			UISupporter.SetEnableButtonTween( footerButton, value );
			if (buttonBack != null) {
				if (isApplyButtonViewForStatus) {
					buttonBack.GetComponent<UISprite>().color = value ? Color.white : Color.gray;
				}
				UISupporter.SetEnableButtonTween(buttonBack, value);
			}
		}
	}
    /// <summary>
    /// Sets all three input groups in one call; the defaults disable auto and other, so
    /// SetButtonActive(false) locks everything, while the tap handler uses (false, true, false) to
    /// keep auto mode reachable.
    /// </summary>
    public  void SetButtonActive(bool _isTap, bool _isAuto = false, bool _isOther = false)
	{
        LogHelper.Log (">@>@>@>@> >@>@>@>@> SetButtonActive - questState : " + RsSingleton<BattleManager>.Instance.questState );
		LogHelper.Log (">@>@>@>@> >@>@>@>@> SetButtonActive : " + _isTap + " : " + _isAuto + " : " + _isOther );
		IsActionTap = _isTap;
        IsAutoBtn   = _isAuto;
		IsOtherBtn  = _isOther;
	}

    /// <summary>
    /// Switches both the tween component and its BoxCollider, so a disabled button neither animates
    /// nor receives clicks.
    /// </summary>
    void SetEnableButtonTween(UIButtonTween button, bool isEnable)
    {
        if (button != null) {
            button.enabled = isEnable;
        }
        BoxCollider coll = button.GetComponent<BoxCollider>();
        if (coll != null) {
            coll.enabled = isEnable;
        }
    }
    /// <summary>
    /// Each element of buttonList is switched through SetEnableButtonTween.
    /// </summary>
    public void DisableAllButton()
    {
        foreach (var elm in buttonList) {
            SetEnableButtonTween(elm, false);
        }
    }
    public void EnableAllButton()
    {
        foreach (var elm in buttonList) {
            SetEnableButtonTween(elm, true);
        }
    }

	#endregion // property

	/// <summary>
	/// Seeds prevRank with the current level so the first SetRank call does not play the pop
	/// animation, then shows the campaign badge: QuestExp sets the toggle false, QuestMoney sets it
	/// true, and any other type hides the badge.
	/// </summary>
	protected override IEnumerator Init()
	{
		if(masterDataManager.Instance.UserStatus != null && masterDataManager.Instance.UserStatus.playerInfo != null)
		{
			prevRank = masterDataManager.Instance.UserStatus.playerInfo.level;
		}
        uCampaignData.eType type = UISupporter.GetCampaignType();
        switch (type) {
        case uCampaignData.eType.QuestExp:
            toggleCampaginParent.gameObject.SetActive ( true );
            toggleCampagin.booleanValue = false;
            break;
        case uCampaignData.eType.QuestMoney:
            toggleCampaginParent.gameObject.SetActive ( true );
            toggleCampagin.booleanValue = true;
            break;
        default:
            toggleCampaginParent.gameObject.SetActive ( false );
            break;
        }
		yield break;
	}

	/// <summary>
	/// Both methods start the same controllerApBp sequence and wait DELAY_AP_BP_CHR (1 s) so the
	/// caller can continue after the animation has had time to play.
	/// </summary>
	public IEnumerator PlayApToPlayer()
	{
		controllerApBp.AnimationSequence();
		yield return new WaitForSeconds( DELAY_AP_BP_CHR );
	}
	public IEnumerator PlayBpToPlayer()
	{
		controllerApBp.AnimationSequence();
		yield return new WaitForSeconds( DELAY_AP_BP_CHR );
	}
	/// <summary>
	/// Hides the far-hide objects; MoveCardPop hides the same objects for the AP_FAR and BP_FAR
	/// results.
	/// </summary>
	public void PostProcApPlayer()
	{
		goAPFarHide.SetActive ( false );
	}
	public void PostProcBpPlayer()
	{
		goBPFarHide.SetActive ( false );
	}
	/// <summary>
	/// Builds the event overlay for the current quest type, parents it to this screen, hands it the
	/// shared header and footer transforms and stores it in EventUI. MINE_BEFORE and any unlisted
	/// type create nothing, so EventUI stays null.
	/// </summary>
	void InitEventUI()
	{
		// The AP recovery effect starts hidden whatever the quest type.
		toggleApRecovery.booleanValue = false;


		switch( RsSingleton<BattleManager>.Instance.questType )
		{
        case BattleManager.QUEST_TYPE.FULLMOON:
		    // The full-moon reward list is applied once here; SetFullmoonReward can apply it again
		    // later on extra stages.
		    m_EventFullmoon = RsGUIManager.CreateUI<UIPartsEventFullMoonQuest> ( "FullMoon/UIPartsEventFullMoonQuest", this.gameObject, true );
			m_EventFullmoon.SetHeader( objHeader );
			m_EventFullmoon.SetFooter( objFooter );
            m_EventFullmoon.ChangeObjectBackground();
            UIFullMoon.SetReward( m_EventFullmoon.rewardList );
			EventUI = m_EventFullmoon;
		    break;
        case BattleManager.QUEST_TYPE.MINE:
            m_EventMine = RsGUIManager.CreateUI<UIPartsEventMineQuest> ( "Mine/UIPartsEventMineQuest", this.gameObject, true );
            m_EventMine.SetHeader( objHeader );
            m_EventMine.SetFooter( objFooter );
            m_EventMine.HeaderUI.Initialize();
            EventUI = m_EventMine;
		    break;
        case BattleManager.QUEST_TYPE.MINE_BEFORE:
		    break;
        case BattleManager.QUEST_TYPE.JOKERHOUSE:
            // The joker part gets no header or footer; only its reward icon is filled
            // asynchronously from the area-clear reward of the selected area.
            m_EventJoker = RsGUIManager.CreateUI<UIPartsEventJokerQuest> ( "Jokerhouse/UIPartsEventJokerQuest", this.gameObject, true );
            // エリアボス撃破報酬用アイコン
            ExtendRewardData areaClearReward = UISupporter.GetWorldAreaClearReward( masterDataManager.questWork.SelectAreaId );
            AssetSupport.LoadIconAsync(
                m_EventJoker.texJokerReward,
                areaClearReward.AssetCategoryId,
                areaClearReward.AssetValue
            );
			EventUI = m_EventJoker;
            break;
        case BattleManager.QUEST_TYPE.ERRAND:
            // Errand and door use the same prefab; the errand variant hides its extra object and
            // shows the world point total.
            m_EventErrandRodori = RsGUIManager.CreateUI<UIPartsEventDoorQuest> ( "UIPartsDoorQuest", this.gameObject, true );
            m_EventErrandRodori.SetHeader( objHeader );
            m_EventErrandRodori.SetFooter( objFooter );
            m_EventErrandRodori.ShowObject(false);
            m_EventErrandRodori.SetPoint( masterDataManager.Instance.DoorQuest.worldStatus.point);
            EventUI = m_EventErrandRodori;
            break;
        case BattleManager.QUEST_TYPE.DOOR:
            m_EventDoorQuest = RsGUIManager.CreateUI<UIPartsEventDoorQuest> ( "UIPartsDoorQuest", this.gameObject, true );
            m_EventDoorQuest.SetHeader( objHeader );
            m_EventDoorQuest.SetFooter( objFooter );
            m_EventDoorQuest.ShowObject(true);
            m_EventDoorQuest.SetPointTmp( masterDataManager.questWork.DoorPointTmpUIPoint );
            EventUI = m_EventDoorQuest;
            break;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
            m_EventMetalRush = RsGUIManager.CreateUI<UIPartsEventMetalRush> ( "MetalRash/UIPartsEventMetalRush", this.gameObject, true );
            m_EventMetalRush.SetHeader( objHeader );
            m_EventMetalRush.SetFooter( objFooter );
            m_EventMetalRush.SetPointHiLow();
            EventUI = m_EventMetalRush;
            break;
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			m_EventAvalonWar = RsGUIManager.CreateUI<UIPartsEventAvalonWar> ( "AvalonWar/UIPartsEventAvalonWar", this.gameObject, true );
			m_EventAvalonWar.SetHeader( objHeader );
			m_EventAvalonWar.SetFooter( objFooter );
			m_EventAvalonWar.UpdateUI();

			// メインキャラ描画が後ろにすでにあるので、Headerの中でも先に描画させます.
			m_EventAvalonWar.transform.SetParent(transitionHeader.transform);
			EventUI = m_EventAvalonWar;
			break;
		}
	}

    /// <summary>
    /// Stops the bar sounds so they do not outlive the screen, then saves the displayed progress
    /// before the base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        StopLoopSe();
        SaveForRaid();
        base.OnDestroy();
    }
    /// <summary>
    /// Both tiles move by m_vMov times the frame time; at -20 per second and 60 fps that is about
    /// 0.33 units per frame. On wrap the y is reset to 568.
    /// </summary>
    protected override void OnUpdate()
    {
        if( IsScroll == true )
        {
            m_bgPos1 += m_vMov * Time.deltaTime;
            m_bgPos2 += m_vMov * Time.deltaTime;
            if( m_bgPos1.x <= X_MIN )
            {
                m_bgPos1 = new Vector3( (X_BASE - (X_MIN - m_bgPos1.x)), 568, 0 );
            }
            if( m_bgPos2.x <= X_MIN )
            {
                m_bgPos2 = new Vector3( (X_BASE - (X_MIN - m_bgPos2.x)), 568, 0 );
            }

            loopBackGround1.transform.localPosition = m_bgPos1;
            loopBackGround2.transform.localPosition = m_bgPos2;
        }

        
    }


	void SetMarquee()
	{
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

		if ( list.Count <= 0 )
		{
			marqueeObj.SetActive( false );
		}
		else
		{
			marqueeObj.SetActive( true );

			marquee.SetTextList( list );
		}
	}

	void StartMarqee()
	{
		if (!marqueeObj.activeInHierarchy) {
			return;
		}

		marquee.ReStart();
	}

	/// <summary>
	/// Lays out the raid notice in the header from the quest type, the selected area's boss and
	/// whether the rare raid is open, then starts the blinking labels for frames that are visible.
	/// For WORLD with an area boss and an open rare raid both frames show at width 310; with only
	/// one frame the width is 196 and the rare frame moves to x -17.
	/// </summary>
	void SetUIRaidInfo()
	{
		bool getReward = false;
		int areaCnt = 0;
		int rareCnt = 0;
		uRaidbossListData raidListData = null;
		if ( masterDataManager.Instance.UserRaidbossList != null ) {
			raidListData = masterDataManager.Instance.UserRaidbossList.raidbossList;
			areaCnt = (raidListData.areaRaidList.ownerRaidboss == null) ? 0 : raidListData.areaRaidList.ownerRaidboss.Count;
			rareCnt = (raidListData.rareRaidList.ownerRaidboss == null) ? 0 : raidListData.rareRaidList.ownerRaidboss.Count;
		}

		if( RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.WORLD ) {

            raidAdventParent.SetActive(true);
			toggleRaidInfo.booleanValue = true;
            // displayData2 of the selected area is the area boss id; 0 means the area has no boss
            // and the area frame is hidden.
            int areaBossID = (masterDataManager.questWork.SelectAreaData != null) ? masterDataManager.questWork.SelectAreaData.displayData2 : 0;

			RaidbossData areaRaidData = null;
			if (masterDataManager.questWork.SelectAreaData != null ){
				areaRaidData = masterDataManager.Instance.GetRaidbossData (areaBossID);
			}

            // エリア最後ボスあり
			if( areaBossID == 0 ) {
                Go_AreaRaid.SetActive(false);
			} else {
                Go_AreaRaid.SetActive(true);
			}

			List<uRaidbossProgressData> raidbossProressList = null;
			if (masterDataManager.Instance.UserRaidbossProgress != null) {
				raidbossProressList = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
			}
			if (masterDataManager.Instance.UserRaidbossProgress != null) {
				raidbossProressList = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
			}
			m_raidbossProgressData = null;

			// isClose stays true unless the first progress entry for this boss has winCount equal
			// to RaidbossMaxLevel; the loop stops at the first matching entry either way.
			bool isClose = true;
			if (areaBossID != 0 && areaRaidData != null && raidbossProressList != null) {
				foreach( uRaidbossProgressData elm in raidbossProressList ) {
					if (elm.raidbossId != areaRaidData.RaidbossId) {
						continue;
					}
					m_raidbossProgressData = elm;

					if (elm.winCount == areaRaidData.RaidbossMaxLevel) {
						isClose = false;
					}
					break;
				}
			}
			toggleNormalRaidNotAllKilled.booleanValue = isClose;

            // While the given sub-tutorial check passes, the rare raid is treated as closed
            // whatever the event times say.
            bool isRareClose = IsRareRaidClose();
            if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
            {
                isRareClose = true;
            }

            // One visible frame uses width 196 with the rare frame shifted to x -17; both visible
            // use width 310.
            if (!isRareClose)
            {
                Go_RareRaid.SetActive(true);
				if( areaBossID == 0 ) {
					Sprite_RaidFrame.width = 196;
					RsUtil.SetLocalPosX(Go_RareRaid.transform, -17);
				} else {
					Sprite_RaidFrame.width = 310;
				}
            }
            else
            {
                Go_RareRaid.SetActive(false);
                // 両フレームが非表示の場合は、エリア撃破情報を表示する.
                if (areaBossID == 0)
                {
                    raidAdventParent.SetActive(true);
                    toggleRaidInfo.booleanValue = false;
                }
                else
                {
                    Sprite_RaidFrame.width = 196;
                    RsUtil.SetLocalPosX(Go_RareRaid.transform, -17);
                }
            }
        }
        else if( RsSingleton<BattleManager>.Instance.questType
            == BattleManager.QUEST_TYPE.FULLMOON ||
            RsSingleton<BattleManager>.Instance.questType
                == BattleManager.QUEST_TYPE.ERRAND ||
            RsSingleton<BattleManager>.Instance.questType
            == BattleManager.QUEST_TYPE.MINE_BEFORE ||
            RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.JOKERHOUSE ||
			RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.AVALON_WAR)
        {
            // Other event quests never show the area frame: the rare frame appears at x -17 while
            // the event is open, otherwise toggleRaidInfo switches to its off state.
            raidAdventParent.SetActive(true);
            Go_AreaRaid.SetActive(false);
            Sprite_RaidFrame.width = 196;
            bool isRareClose = IsRareRaidClose();
            // レアボス開催中
            if ( isRareClose == false ) {
                toggleRaidInfo.booleanValue = true;
                Go_RareRaid.SetActive(true);
                RsUtil.SetLocalPosX(Go_RareRaid.transform, -17);
            } else {
                // レアボス開催がおわってたら.
                toggleRaidInfo.booleanValue = false;
            }
        }
        else if (RsSingleton<BattleManager>.Instance.questType ==
            BattleManager.QUEST_TYPE.MINE ||
            RsSingleton<BattleManager>.Instance.questType ==
            BattleManager.QUEST_TYPE.STORY ||
            RsSingleton<BattleManager>.Instance.questType
            == BattleManager.QUEST_TYPE.DOOR)
        {
            // These quest types keep the parent visible with the toggle in its off state and no
            // frames set here.
            raidAdventParent.SetActive(true);
            toggleRaidInfo.booleanValue = false;
        }
        else
        {
            // Any other quest type hides the whole raid notice.
            raidAdventParent.SetActive(false);
        }

        // 出現白文字点滅
        // エリアボス
        if ( Go_AreaRaid.activeInHierarchy )
        {
            // When the boss has appeared both labels start at 0 and run on the same 2.8 s cycle
            // offset by 1.5 s: "NoAppear" fades in over 0.2–0.9 s, "Appear" over 1.7–2.4 s, so
            // they take turns. Otherwise only the "NoAppear" label is shown, steady at full alpha.
            Label_AreaRaidAppear.alpha = 0.0f;
            Label_AreaRaidNoAppear.alpha = 0.0f;

            bool isAppear_AreaRaid = false;
            if (masterDataManager.Instance.UserRaidbossList != null
             && masterDataManager.Instance.UserRaidbossList.raidbossList != null
             && masterDataManager.Instance.UserRaidbossList.raidbossList.areaRaidList)
            {
                isAppear_AreaRaid = (masterDataManager.Instance.UserRaidbossList.raidbossList.areaRaidList.isRaidbossAppear > 0) ? true : false;
            }
            if (isAppear_AreaRaid == true )
            {
                AreaRaidNoAppear(1.0f, 0.7f, 0.2f);
                AreaRaidAppear(1.0f, 0.7f, 1.7f);
            }
            else
            {
                Label_AreaRaidNoAppear.alpha = 1.0f;
            }
        }
        // レアボス
        if ( Go_RareRaid.activeInHierarchy ) {
            Label_RareRaidAppear.alpha = 0.0f;
            Label_RareRaidNoAppear.alpha = 0.0f;

            bool isAppear_RareRaid = false;
            if( masterDataManager.Instance.UserRaidbossList != null
             && masterDataManager.Instance.UserRaidbossList.raidbossList != null
             && masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList ) {
                isAppear_RareRaid = (masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.isRaidbossAppear > 0) ? true : false;
            }
            if( isAppear_RareRaid == true ) {
                RareRaidNoAppear(1.0f, 0.7f, 0.2f);
                RareRaidAppear(1.0f, 0.7f, 1.7f);
            } else {
                Label_RareRaidNoAppear.alpha = 1.0f;
            }
        }
	}

    /// <summary>
    /// Returns true (closed) if any of the rare raid records is missing or the league id is 0.
    /// Otherwise it parses the start, end and close times and returns false only when now is
    /// between start and close and not after the end time. Example with start 10:00, end 18:00,
    /// close 20:00: 12:00 gives false, 19:00 falls through to true, 21:00 gives true.
    /// </summary>
    bool IsRareRaidClose()
    {
		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : A");
        if (masterDataManager.Instance.RareRaidbossLeagueAssign == null)
        {
            return true;
        }
		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : B");
        if (masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData == null )
        {
            return true;
        }
		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : C");
        if ( masterDataManager.Instance.RareRaidbossEventInfo == null )
        {
            return true;
        }
		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : D");
        if ( masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossLeagueId == 0 )
        {
            return true;
        }
		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : E");
        if ( masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent == null )
        {
            return true;
        }


		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : F");
        // DateTime.Parse reads the strings with the current culture and throws if one cannot be
        // parsed.
        DateTime startTime = DateTime.Parse ( masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.startTime );
        DateTime eiTime = DateTime.Parse (masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.endTime );
        DateTime closeTime = DateTime.Parse (masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.closeTime );

        // The period after endTime and before closeTime deliberately falls through to the closed
        // result.
        if (eiTime < DateTime.Now && DateTime.Now < closeTime)
        {

        }
        else
        {
            if (closeTime >= DateTime.Now && startTime <= DateTime.Now)
            {
                return false;
            }
        }

		LogHelper.Log ("dev_log @@@@@ IsRareRaidClose : G");
        return true;
    }

    /// <summary>
    /// The tween is named so a new call stops the running one first; iTween calls the onupdate and
    /// oncomplete methods by name on this gameObject, so they must keep these exact names.
    /// </summary>
    void AreaRaidNoAppear(float _val, float _time = 0.75f, float _delay = 0f) {
        iTween.StopByName( this.gameObject, "ValueTo_AreaRaidNoAppear" );
        iTween.ValueTo (this.gameObject, iTween.Hash (
            "name", "ValueTo_AreaRaidNoAppear",
            "from", Label_AreaRaidNoAppear.alpha,
            "to", _val,
            "time", _time,
            "delay", _delay,
            "onupdate", "OnUpdateAreaRaidNoAppear",
            "oncomplete", "OnCompleteAreaRaidNoAppear"));
    }
    void OnUpdateAreaRaidNoAppear(float _a) {
        Label_AreaRaidNoAppear.alpha = _a;
    }
    /// <summary>
    /// At full alpha the label fades out after 0.2 s, at zero it fades back in after 1.2 s, so the
    /// blink repeats until the tween is stopped; any other alpha ends the loop.
    /// </summary>
    void OnCompleteAreaRaidNoAppear() {
        if ( Label_AreaRaidNoAppear.alpha == 1.0f ) {
            AreaRaidNoAppear(0.0f, 0.7f, 0.2f);
        } else if ( Label_AreaRaidNoAppear.alpha == 0.0f ) {
            AreaRaidNoAppear(1.0f, 0.7f, 1.2f);
        }
    }

    void AreaRaidAppear(float _val, float _time = 0.75f, float _delay = 0f) {
        iTween.StopByName( this.gameObject, "ValueTo_AreaRaidAppear" );
        iTween.ValueTo (this.gameObject, iTween.Hash (
            "name", "ValueTo_AreaRaidAppear",
            "from", Label_AreaRaidAppear.alpha,
            "to", _val,
            "time", _time,
            "delay", _delay,
            "onupdate", "OnUpdateAreaRaidAppear",
            "oncomplete", "OnCompleteAreaRaidAppear"));
    }
    void OnUpdateAreaRaidAppear(float _a) {
        Label_AreaRaidAppear.alpha = _a;
    }
    /// <summary>
    /// Same alternation as the other blink handlers: fade out after 0.2 s, fade in after 1.2 s.
    /// </summary>
    void OnCompleteAreaRaidAppear() {
        if ( Label_AreaRaidAppear.alpha == 1.0f ) {
            AreaRaidAppear(0.0f, 0.7f, 0.2f);
        } else if ( Label_AreaRaidAppear.alpha == 0.0f ) {
            AreaRaidAppear(1.0f, 0.7f, 1.2f);
        }
    }

    void RareRaidNoAppear(float _val, float _time = 0.75f, float _delay = 0f) {
        iTween.StopByName( this.gameObject, "ValueTo_RareRaidNoAppear" );
        iTween.ValueTo (this.gameObject, iTween.Hash (
            "name", "ValueTo_RareRaidNoAppear",
            "from", Label_RareRaidNoAppear.alpha,
            "to", _val,
            "time", _time,
            "delay", _delay,
            "onupdate", "OnUpdateRareRaidNoAppear",
            "oncomplete", "OnCompleteRareRaidNoAppear"));
    }
    void OnUpdateRareRaidNoAppear(float _a) {
        Label_RareRaidNoAppear.alpha = _a;
    }
    /// <summary>
    /// Same alternation for the rare raid "NoAppear" label.
    /// </summary>
    void OnCompleteRareRaidNoAppear() {
        if ( Label_RareRaidNoAppear.alpha == 1.0f ) {
            RareRaidNoAppear(0.0f, 0.7f, 0.2f);
        } else if ( Label_RareRaidNoAppear.alpha == 0.0f ) {
            RareRaidNoAppear(1.0f, 0.7f, 1.2f);
        }
    }

    void RareRaidAppear(float _val, float _time = 0.75f, float _delay = 0f) {
        iTween.StopByName( this.gameObject, "ValueTo_RareRaidAppear" );
        iTween.ValueTo (this.gameObject, iTween.Hash (
            "name", "ValueTo_RareRaidAppear",
            "from", Label_RareRaidAppear.alpha,
            "to", _val,
            "time", _time,
            "delay", _delay,
            "onupdate", "OnUpdateRareRaidAppear",
            "oncomplete", "OnCompleteRareRaidAppear"));
    }
    void OnUpdateRareRaidAppear(float _a) {
        Label_RareRaidAppear.alpha = _a;
    }
    /// <summary>
    /// Same alternation for the rare raid "Appear" label.
    /// </summary>
    void OnCompleteRareRaidAppear() {
        if ( Label_RareRaidAppear.alpha == 1.0f ) {
            RareRaidAppear(0.0f, 0.7f, 0.2f);
        } else if ( Label_RareRaidAppear.alpha == 0.0f ) {
            RareRaidAppear(1.0f, 0.7f, 1.2f);
        }
    }

    // 「サブ討伐」と「エリア踏破」のUIに設定値を適用する
	void SetUISubdueMissionAndAreaClear()
	{
        // Fills the sub-subjugation and area-clear panel from the area raid boss progress and the
        // area clear reward. It is hidden when BattleManager.IsNewAPI is false or no boss progress
        // is known. Example: 3 of 5 kills shows the mission, "3/5" and the boss reward, with the
        // clear reward below at y -40; at 5 of 5 the mission line hides and the reward moves up to
        // y 40.
        if ( RsSingleton<BattleManager>.Instance.IsNewAPI() == true )
        {
            int raidbossId = 0;
            if( m_raidbossProgressData != null )
            {
                raidbossId = m_raidbossProgressData.raidbossId;
            }
            if( raidbossId == 0)
            {
                // サブ討伐がないエリア
                subdueMissionAndAreaClearParent.SetActive(false);
            }
            else
            {
                // エリア踏破報酬情報
                QuestAreaClearRewardData areaClearRewardData = masterDataManager.Instance.GetQuestAreaClearRewardData(masterDataManager.questWork.SelectAreaId);
                string clearRewardName = AssetSupport.GetRewardName(areaClearRewardData.AssetCategoryId, areaClearRewardData.AssetValue);

                // サブ討伐情報
                RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
                string raidbossName = raidbossData.RaidbossName;
				int winCount = m_raidbossProgressData.winCount;
                int maxWinCount = raidbossData.RaidbossMaxLevel;

                // A completed boss hides the mission line and moves the area reward up into its
                // place.
                if( winCount == maxWinCount )
                {
                    subdueMissionStatus.SetActive(false);
                    areaClearReward.transform.localPosition = new Vector3(0, 40);
                }
                else
                {
                    RaidbossRewardData raidbossReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossData.RaidbossId);
                    string raidRewardName = AssetSupport.GetRewardName(raidbossReward.AssetCategoryId, raidbossReward.AssetValue);

                    labelSubdueMission.text = raidbossName + "を" + maxWinCount.ToString() + "体討伐せよ";
                    labelSubdueReward.text = "討伐報酬：[ffd400]" + raidRewardName + "[-]";
                    labelSubdueNum.text = winCount.ToString() + "/" + maxWinCount.ToString();
                    areaClearReward.transform.localPosition = new Vector3(0, -40);
                }

                // エリア踏破状態はエリア踏破報酬の受け取り状態で判断する
                uAreaListData uALD = masterDataManager.questWork.SelectAreaData;
                // The area counts as cleared once its clear reward has been received; ability
                // rewards use the "獲得済" suffix and others "解放済".
                if ( uALD.achievementFlg == true )
                {
                    if (areaClearRewardData.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY)
                    {
                        labelClearReward.text = "[ffd400]" + clearRewardName + "獲得済[-]";
                    }
                    else
                    {
                        labelClearReward.text = "[ffd400]" + clearRewardName + "解放済[-]";
                    }
                }
                else
                {
                    // チュートリアルの場合はコンバート
                    if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.TUTORIAL)
                    {
                        // Tutorial and ability rewards are shown without the "解放" suffix that
                        // other reward categories get.
                        labelClearReward.text = "エリアクリア報酬：" + clearRewardName;
                    }
                    else if (areaClearRewardData.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY)
                    {
                        labelClearReward.text = "エリアクリア報酬：" + clearRewardName;
                    }
                    else
                    {
                        labelClearReward.text = "エリアクリア報酬：" + clearRewardName + "解放";
                    }                    
                }
            }
        }
        else
        {
            // サブ討伐・エリアクリアが発生しない状態の場合
            subdueMissionAndAreaClearParent.SetActive(false);
        }
	}


    /// <summary>
    /// Designed width of the mana background, captured in OnStart.
    /// </summary>
    float SPRITE_MANA_BG_WIDTH;
	#region Mana
    bool m_isActionTap = false;
    bool m_isAutoBtn = false;
    /// <summary>
    /// When false, the button setters still enable and disable input but leave tints and the raid
    /// toggle untouched.
    /// </summary>
    public bool isApplyButtonViewForStatus = false;
    bool m_isOtherBtn = false;

    /// <summary>
    /// Shows a floating "+N" next to the mana label and counts the label up to the new total over
    /// 0.3 s; with _isNoAnim the total is applied at once. Zero or negative amounts are ignored.
    /// </summary>
    public void AddMana( int _val ,bool _isNoAnim = false )
	{
		if (_val <= 0) {
			return;
		}
		if (!_isNoAnim) {
			// Takes the first free floating-label slot; when all five are busy, index stays 0 and
			// slot 0 is reused.
			int index = 0;
			for (int i = 0; i < isManaUseArray.Length; i++) {
				if (isManaUseArray[i] == false) {
					index = i;
					break;
				}
			}
			// The slot is freed by the matching OnFinishMana callback when its float animation
			// ends.
			isManaUseArray[index] = true;

			System.Action cb = null;
			switch (index) {
			case 0:
				cb = OnFinishMana1;
				break;
			case 1:
				cb = OnFinishMana2;
				break;
			case 2:
				cb = OnFinishMana3;
				break;
			case 3:
				cb = OnFinishMana4;
				break;
			case 4:
				cb = OnFinishMana5;
				break;
			default:
				break;
			}
            // "N0" adds group separators, so 1234 shows as "+1,234" in a culture that groups with
            // commas.
            floatManaList [index].StartFloat ( "+" + _val.ToString ( "N0" ), Color.white, false, cb );

			// Placed 18 units past the right end of the label text, measured with the currently
			// displayed Mana.
			float addX = labelMana.gameObject.transform.localPosition.x + UISupporter.GetFontManaWidth(labelMana, Mana) + 18.0f;

            floatManaList [index].gameObject.transform.parent.localPosition = new Vector3( addX,
                floatManaList [index].gameObject.transform.parent.localPosition.y,
                floatManaList [index].gameObject.transform.parent.localPosition.z );

            // Stopping the named tween first means a second gain starts counting from the value
            // shown mid-tween, and its target keeps the stopped tween's remaining amount.
            int manaTarget = (m_isManaTween ? m_manaTweenTarget : m_preMana) + _val;
            // Example: display at 120 mid-tween toward 150, gain 30 → target 180, and the new
            // tween runs 120 to 180.
            m_manaTweenTarget = manaTarget;
            m_isManaTween = true;
            iTween.StopByName ( this.gameObject, "ValuToMana" );
            // Counts from the shown value up to the target over 0.3 s; SetMana receives each
            // step, so m_preMana already holds the final total when the tween ends.
            iTween.ValueTo ( this.gameObject, iTween.Hash ( "name", "ValuToMana", "from", m_preMana, "to", manaTarget, "time", 0.3f, "onupdate", "SetMana", "oncomplete", "OnCompleteMana" ) );
		} else {
			// No floating label and no tween: the sum is written immediately.
			SetMana (_val + m_preMana);
		}
	}
	/// <summary>
	/// One flag per floating-label slot; floatManaList needs an entry for each of these five
	/// indexes.
	/// </summary>
	bool[] isManaUseArray = new bool[5];
	bool m_isManaTween = false;
	int m_manaTweenTarget = 0;
	/// <summary>
	/// Clearing the flag makes the next gain start from m_preMana instead of the last tween target.
	/// </summary>
	void OnCompleteMana() { m_isManaTween = false; }
	void OnFinishMana1() { isManaUseArray [0] = false; }
	void OnFinishMana2() { isManaUseArray [1] = false; }
	void OnFinishMana3() { isManaUseArray [2] = false; }
	void OnFinishMana4() { isManaUseArray [3] = false; }
	void OnFinishMana5() { isManaUseArray [4] = false; }

    /// <summary>
    /// Stores the shown value, formats it through NumberDisp and resizes the background to fit.
    /// </summary>
    public void SetMana( int mana )
	{
        m_preMana = mana;
		labelMana.text = NumberDisp.Instance.ConvNum ( mana );
		// Width = base width + text width - 18; example: base 200 and text width 60 give 242.
		spriteManaBase.width = (int)(SPRITE_MANA_BG_WIDTH + UISupporter.GetFontManaWidth(labelMana, mana) - 18.0f);
	}
	#endregion	// Mana

	// クエスト情報を設定
	void SetQuestInfo()
	{
		// Fills the stage label from the quest type: world-style labels use toggle index 0 and
		// story/tutorial labels index 1. Joker and MINE_BEFORE hide the stage toggle instead.
		// Event names are joined without a separator, plus a lap suffix on full-moon extra stages.
		int worldid = masterDataManager.questWork.SelectWorldId;
		int areaid = masterDataManager.questWork.SelectAreaId;
		int questid = masterDataManager.questWork.SelectQuestId;
		int stageToggleIndex = 0;
		switch( RsSingleton<BattleManager>.Instance.questType )
		{
		case BattleManager.QUEST_TYPE.WORLD:
			{
                string questNum = UISupporter.GetQuestData(questid).name;
                labelWorldStageName.text = "クエスト" + questNum;

			}
			break;
		case BattleManager.QUEST_TYPE.TUTORIAL:
			{
				stageToggleIndex = 1;
				string questNum = masterDataManager.Instance.GetQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
				string questTitle = masterDataManager.Instance.GetQuestStageData( masterDataManager.questWork.SelectStageId ).Name;
				string questName = masterDataManager.Instance.GetQuestMissionData( masterDataManager.questWork.SelectMissionId ).Name;

                labelStoryStageName.text = "クエスト";
				labelStoryMissionName.text = "チュートリアル";
			}
			break;
		case BattleManager.QUEST_TYPE.STORY:
			{
				stageToggleIndex = 1;
				string questNum = masterDataManager.Instance.GetStoryQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
				string questTitle = masterDataManager.Instance.GetStoryQuestStageData( masterDataManager.questWork.SelectStageId ).Name;
				string questName = masterDataManager.Instance.GetStoryQuestMissionData( masterDataManager.questWork.SelectMissionId ).Name;

				labelStoryStageName.text = questNum + " " + questTitle;
				labelStoryMissionName.text = questName;
			}
			break;
		case BattleManager.QUEST_TYPE.FULLMOON:
			{
				uFullMoonQuestList questList  = masterDataManager.Instance.FullMoonQuestList;
				uQuestListData     questData  = masterDataManager.Instance.GetQuestData<uFullMoonQuestList>( questList,  worldid, areaid, questid );
				uAreaListData      areaData   = masterDataManager.Instance.GetAreaData<uFullMoonQuestList>( questList,  worldid, areaid );
				string questName = (questData == null) ? string.Empty : questData.name;
				string areaName  = (areaData == null)  ? string.Empty : areaData.name;

				// Extra stages add the lap count, for example area name + " 3周目".
				if( UIFullMoon.IsExtraStage() ){
					areaName += " " + UIFullMoon.ExtraLoopCount() + "周目";
				}

				labelWorldStageName.text = questName + areaName;
			}
			break;
        case BattleManager.QUEST_TYPE.ERRAND:
            {
                uErrandRodoriQuest questList = masterDataManager.Instance.ErrandRodoriQuest;
                uQuestListData questData = masterDataManager.Instance.GetQuestData<uErrandRodoriQuest>(questList, worldid, areaid, questid);
                uAreaListData areaData = masterDataManager.Instance.GetAreaData<uErrandRodoriQuest>(questList, worldid, areaid);
                string questName = (questData == null) ? string.Empty : questData.name;
                string areaName = (areaData == null) ? string.Empty : areaData.name;

                if (RsSingleton<BattleManager>.Instance.errand_AtExtraStage && RsUtil.IsNullOrEmpty(areaName)) {
                    areaName += " " + masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum + "周目";
                }
            
                labelWorldStageName.text = questName + areaName;
            }
            break;
        case BattleManager.QUEST_TYPE.DOOR:
            {
                uDoorQuest questList = masterDataManager.Instance.DoorQuest;
                uQuestListData questData = masterDataManager.Instance.GetQuestData<uDoorQuest>(questList, worldid, areaid, questid);
                uAreaListData areaData = masterDataManager.Instance.GetAreaData<uDoorQuest>(questList, worldid, areaid);
                string questName = (questData == null) ? string.Empty : questData.name;
                string areaName = (areaData == null) ? string.Empty : areaData.name;

                labelWorldStageName.text = masterDataManager.questWork.SelectQuestName;
            }
            break;
        case BattleManager.QUEST_TYPE.JOKERHOUSE:
            {
				stageToggle.gameObject.SetActive ( false );
            }
            break;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
            {
                uMetalRushQuestList questList = masterDataManager.Instance.MetalRushQuestList;
                uQuestListData questData = masterDataManager.Instance.GetQuestData<uMetalRushQuestList>(questList, worldid, areaid, questid);
                uAreaListData areaData = masterDataManager.Instance.GetAreaData<uMetalRushQuestList>(questList, worldid, areaid);
                string questName = (questData == null) ? string.Empty : questData.name;
                string areaName = (areaData == null) ? string.Empty : areaData.name;
                labelWorldStageName.text = questName + areaName;
            }
            break;
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			{
				labelWorldStageName.text = masterDataManager.questWork.SelectQuestName;
			}
			break;

        case BattleManager.QUEST_TYPE.MINE:
            {
                uMineQuestList questList = masterDataManager.Instance.MineQuestList;
                uQuestListData questData = masterDataManager.Instance.GetQuestData<uMineQuestList>(questList, worldid, areaid, questid);
                uAreaListData areaData = masterDataManager.Instance.GetAreaData<uMineQuestList>(questList, worldid, areaid);
                string questName = (questData == null) ? string.Empty : questData.name;
                string areaName = (areaData == null) ? string.Empty : areaData.name;
                labelWorldStageName.text = questName + areaName;
            }
            break;
        case BattleManager.QUEST_TYPE.MINE_BEFORE:
            {
                stageToggle.gameObject.SetActive(false);
            }
			break;
        case BattleManager.QUEST_TYPE._DEBUG:
			{
				// デバック
				labelWorldStageName.text = "[ffff00]デバッグ[-] [ffffff]無限ループ[-]";
			}
			break;
		}
		// The index is applied after the switch even when the toggle was just hidden.
		stageToggle.indexValue = stageToggleIndex;
	}


	#region Comp
	/// <summary>
	/// Despite its name, _val is the new completion value, not an increment: the display tweens
	/// from m_preComp to _val over 0.3 s, e.g. 40 to 55. Values of 0 or below are ignored.
	/// </summary>
	public void AddComp( float _val ,bool _isNoAnim = false)
	{
		if( _val <= 0 ) {
			return;
		}
		if( !_isNoAnim ) {
			iTween.StopByName( this.gameObject, "ValueToComp" );
			iTween.ValueTo( this.gameObject, iTween.Hash( "name", "ValueToComp", "from", m_preComp,  "to", _val, "time", 0.3f, "onupdate", "SetComp" ) );
		}else{
			SetComp( _val );
		}
	}

	/// <summary>完了度テキスト更新.</summary>
	void SetComp( float _v )
	{
		// The label truncates (123.7 shows "123") and the bar is clamped at 1, so 123.7 fills it;
		// values above 100 remain in m_preComp.
		m_preComp = _v;
		labelComp.text = "" + (int)(_v);
		float _val = _v/100.0f;
		if( _val > 1 ){
			_val = 1.0f;
		}
		barComp.Value = _val;
	}

    /// <summary>
    /// Read from the bar, so it reflects the last SetComp; 100 or more counts as already cleared.
    /// </summary>
    public void UpdateIsAlreadyClear()
    {
        isAlreadyCleared = (barComp.Value >= 1.0f);
        Debug.LogWarning("@@@@ this.isAlreadyCleared = " + isAlreadyCleared );
    }
	#endregion // Comp

    /// <summary>
    /// Last rank shown; Init seeds it from the player level.
    /// </summary>
    int prevRank = 0;

    public void SetRank( int _val )
    {
		labelRnak.text = _val.ToString();

		// A changed rank pops the label from scale 3 back to 1 over 0.3 s; the same rank only
		// rewrites the text.
		if( prevRank != _val ) {
			labelRnak.transform.localScale = new Vector3( 3f, 3f, 1f );
			iTween.ScaleTo( labelRnak.gameObject, iTween.Hash( "scale", new Vector3( 1f, 1f, 1f ), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic ) );
		}
        prevRank = _val;
    }

	#region Exp
    /// <summary>Exp追加.</summary>
    public void AddExp(float _val, Vector3 _pos, bool _isNoAnim = false)
    {
        // _val is an increment: the exp bar tweens from its current value to value + _val over 0.3
        // s, and without _isNoAnim a floating "Exp+N" appears at the given world position. Amounts
        // of 0 or below are ignored.
        if(_val <= 0)
        {
            return;
        }

        if(!_isNoAnim)
        {
			floatExpObj.transform.position = _pos;
            string buf = "Exp" + "[ffff00]+" + _val.ToString("N0") + "[-]";
            floatExpObj.StartFloat(buf, Color.white);
        }

        iTween.ValueTo(this.gameObject, iTween.Hash("name", "UpdateExpBar", "from", barExp.Value,  "to", barExp.Value + _val, "time", 0.3f, "onupdate", "UpdateExpBar", "oncomplete", "completeExp"));
    }

    /// <summary>Expテキスト更新.</summary>
    public void SetExpBar( float x )
    {
		// The bar range runs from the experience threshold of the current level to that of the
		// next level, and x is an absolute experience value inside it.
		UserExperienceData expData = masterDataManager.Instance.GetUserExperienceData(masterDataManager.Instance.UserStatus.playerInfo.level);
		UserExperienceData expData2 = masterDataManager.Instance.GetUserExperienceData(masterDataManager.Instance.UserStatus.playerInfo.level + 1);
		barExp.ValueMin = expData.ExperienceNum;
		barExp.ValueMax = expData2.ExperienceNum;
		UpdateExpBar( x );
    }


	/// <summary>Expテキスト更新.</summary>
	void UpdateExpBar( float x )
	{
		barExp.Value = x;
	}
	#endregion // Exp


	#region 個人スペースPt
	/// <summary>個人スペースPt追加.</summary>
	public void AddSubSpacePt( float _val, Vector3 _pos, bool _isNoAnim = false )
	{
		// Door quests only, and only the floating "Pt+N" text is shown; nothing is stored or added
		// to a bar. It shares floatExpObj with AddExp.
		if( RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE.DOOR ) {
			return;
		}
		if( _val <= 0 ) {
			return;
		}
		if( !_isNoAnim ) {
			floatExpObj.transform.position = _pos;
			string _text = "Pt" + "[00fcff]+" + _val.ToString( "N0" ) + "[-]";
			floatExpObj.StartFloat( _text, Color.white );
		}
	}
	#endregion // 個人スペースPt


	#region AP
	/// <summary>
	/// AP currently displayed; PlayApRecoveryCore counts up from it.
	/// </summary>
	int m_preAP = 0;
	/// <summary>AP 設定.</summary>
	public void SetAP( int _val )
	{
		// Negative values are clamped to 0; there is no upper clamp. Example: 45 with a stamina
		// max of 120 gives bar 0.375 and label "45/120".
		if(_val < 0 ) {
			_val = 0;
		}

		m_preAP = _val;
		apBar.value = (float)m_preAP / (float)masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
		labelAP.text = m_preAP + "/" + masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
	}

	/// <summary>
	/// Brings in the recovery canvas and starts the counting coroutine without waiting for it;
	/// after 1 s it hides the recovery toggle whatever the count has reached.
	/// </summary>
	public IEnumerator PlayApRecovery( int afterAp, bool isNoSe = false )
	{
		canvasRecovery.CanvasIn ();
		RsUtil.StartCoroutineSafe ( this, PlayApRecoveryCore ( afterAp, isNoSe ) );
		yield return new WaitForSeconds ( 1f );
		toggleApRecovery.booleanValue = false;
	}
	IEnumerator PlayApRecoveryCore( int afterAp, bool isNoSe )
	{
		// ＡＰ最大を越えないように回復させる
		int beforeAp = m_preAP;
		// beforeAp is the displayed AP, so the "+N" label is afterAp minus what the bar showed.
		// Example: 40 to 70 with max 100 shows "+30", the over bar at 0.4, and steps 41 through
		// 70.
		int maxAp = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;

		// 回復ラベル
		labelRecovery.text = "+" + ( afterAp - beforeAp );
		labelRecovery2.text = labelRecovery.text;

		// 回復バー
		SetPositionApRecoveryBase( beforeAp, maxAp );
		// The recovery bar starts almost empty at 0.01 and the particle stays off until the 0.2 s
		// pause ends.
		toggleApRecovery.booleanValue = true;
		particleRecoveryApBar.gameObject.SetActive ( false );

		yield return new WaitForSeconds ( 0.2f );

		// Stopping first keeps a single bar loop playing; isNoSe counts silently.
		StopLoopSe ();
		if (!isNoSe) {
			uniqLoopSeId = SoundManager.SePlayCustomLoop (
				SoundManager.SE_ID._se_ap_bar,
				1f,
				0.08f,
				0.46f );
		}

		particleRecoveryApBar.gameObject.SetActive ( true );

		// 1ずつ表示
		int ap = beforeAp + 1;
		// One point per step with a 0.01 s wait, and WaitForSeconds lasts at least one frame, so
		// at 60 fps 30 points take about 0.5 s. No steps run when afterAp is not above beforeAp.
		while (ap <= afterAp) {
			SetAP ( ap );
			SetAPBarRecovery ( ap, maxAp );
			yield return new WaitForSeconds ( 0.01f );
			ap++;
		}

		StopLoopSe ();
	}
	/// <summary>
	/// Stops both the AP and BP bar sounds by path; recovery start and end and OnDestroy all go
	/// through it.
	/// </summary>
	public void StopLoopSe()
	{
		SoundManager.SeStop( "Sounds/se_ap_bar", 0 );
		SoundManager.SeStop( "Sounds/se_bp_bar", 0 );
	}
	void SetPositionApRecoveryBase( int beforeAp, int maxAp )
	{
		// ゲージバーの後ろのバーの終端位置を計算
		float per = (float)beforeAp / (float)maxAp;
		// The over bar keeps the pre-recovery level visible behind the growing recovery bar.
		apBarOver.value = per;
		apBarRecovery.value = 0.01f;
	}
	void SetAPBarRecovery( int nowAp, int maxAp )
	{
		apBarRecovery.value = (float)nowAp / (float)maxAp;
		// The particle follows the bar tip: foreground width × ratio + 5, e.g. width 300 at 70/100
		// puts it at x 215.
		particleRecoveryApBar.transform.localPosition = new Vector3( (apBar.foregroundWidget.width * ((float)nowAp / (float)maxAp)) + 5f, particleRecoveryApBar.transform.localPosition.y, particleRecoveryApBar.transform.localPosition.z );
	}
	#endregion // AP


	#region BP
	int m_preBp = 0;
	/// <summary>BP 設定.</summary>
	public void SetBP( int _val )
	{
		// Negative values are clamped to 0; the bar is m_preBp over bpMax with a "now/max" label.
		if(_val < 0)
		{
			_val = 0;
		}

		m_preBp = _val;
		bpBar.value = (float)m_preBp / (float)masterDataManager.Instance.UserStatus.playerInfo.bpMax;
		labelBP.text = m_preBp + "/" + masterDataManager.Instance.UserStatus.playerInfo.bpMax;
	}


	public IEnumerator PlayBpRecovery( int afterBp, bool isNoSe = false )
	{
		int beforeBp = m_preBp;
		// Unlike AP, counting and the canvas entrance only happen when BP actually rises; the
		// toggle is still turned off after 1 s.
		if( beforeBp < afterBp ) {
			RsUtil.StartCoroutineSafe ( this, PlayBpRecoveryCore ( afterBp, beforeBp, isNoSe ) );
		}
		yield return new WaitForSeconds ( 1f );
		toggleBpRecovery.booleanValue = false;
	}
	IEnumerator PlayBpRecoveryCore( int afterBp, int beforeBp, bool isNoSe )
	{
		// Same sequence as the AP recovery: "+N" label, frozen over bar, 0.2 s pause, loop sound,
		// one point per step.
		canvasRecoveryBp.CanvasIn ();

		// ＢＰ最大を越えないように回復させる
		int maxBp = masterDataManager.Instance.UserStatus.playerInfo.bpMax;

		// 回復ラベル
		labelRecoveryBp.text = "+" + ( afterBp - beforeBp );
		labelRecoveryBp2.text = labelRecoveryBp.text;

		// 回復バー
		SetPositionBpRecoveryBase( beforeBp, maxBp );
		toggleBpRecovery.booleanValue = true;
		particleRecoveryBpBar.gameObject.SetActive ( false );

		yield return new WaitForSeconds ( 0.2f );

		StopLoopSe ();
		if(!isNoSe){
			uniqLoopSeId = SoundManager.SePlayCustomLoop (
				SoundManager.SE_ID._se_bp_bar,
				1f,
				0.08f,
				0.46f );
		}

		particleRecoveryBpBar.gameObject.SetActive ( true );

		// 1ずつ表示
		int Bp = beforeBp + 1;
		while (Bp <= afterBp) {
			SetBP ( Bp );
			SetBpBarRecovery ( Bp, beforeBp, maxBp );
			yield return new WaitForSeconds ( 0.01f );
			Bp++;
		}

		StopLoopSe ();
	}

	void SetPositionBpRecoveryBase( int beforeBp, int maxBp )
	{
		// ゲージバーの後ろのバーの終端位置を計算
		float per = (float)beforeBp / (float)maxBp;
		bpBarOver.value = per;
		bpBarRecovery.value = 0.01f;
	}
	/// <summary>
	/// The particle follows the bar tip with the same width × ratio + 5 rule as AP.
	/// </summary>
	void SetBpBarRecovery( int nowBp, int beforeBp, int maxBp )
	{
		bpBarRecovery.value = (float)nowBp / (float)maxBp;
		particleRecoveryBpBar.transform.localPosition = new Vector3( (bpBar.foregroundWidget.width * ((float)nowBp / (float)maxBp)) + 5f, particleRecoveryBpBar.transform.localPosition.y, particleRecoveryBpBar.transform.localPosition.z );
	}
	#endregion // BP


	#region BossHP
	/// <summary>
	/// The gauge update is delegated to partsBossBattle when it exists.
	/// </summary>
	public void SetBossHp( int now, int max )
	{
		if (partsBossBattle != null) {
			partsBossBattle.SetBossHpGauge ();
		}
	}
	public IEnumerator SetBossBattleUI()
	{
		// Auto mode is switched off before the boss UI appears, through the same path as the auto
		// button.
		ForceAutoStop ();

		if (partsBossBattle != null) {
			partsBossBattle.gameObject.SetActive ( true );
			yield return RsUtil.StartCoroutineSafe ( this, partsBossBattle.InitUI () );
		}
	}
	public IEnumerator HideBossBattleUI()
	{
		if (partsBossBattle != null) {
			yield return RsUtil.StartCoroutineSafe ( this, partsBossBattle.HideUI () );
			// One frame passes after HideUI finishes before the boss part is deactivated.
			yield return null;
			partsBossBattle.gameObject.SetActive(false);
		}
	}
	#endregion // BossHP

	#region Raid
	// レイド出現持ち回りなので、出現状態をヘッダーに.
	public void SetRaidAppearInfo()
	{
		// Raid boss appearance rotates between quests, so the header shows the current state: the
		// raid button toggle follows isAnyRaidbossAppear, and the badge shows the free-BP count
		// while a boss is out. Without occurrence data neither the toggle nor the badge changes.
		if (masterDataManager.Instance.UserRaidbossOccurrence != null) {
			bool isAppear = false;
			if( masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != 0 ){
				isAppear = true;
			}else{
				isAppear = false;
			}
			raidButtonToggle.booleanValue = isAppear;

			if (masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != 0) {
				int freeCount = masterDataManager.Instance.RaidbossFreeCount.FreeBpCnt;
				if (freeCount > 0) {
                    // Example: 0 → 2 activates the badge, scales it from 0 to 1 over 0.5 s after
                    // 0.5 s; a later 2 → 1 only changes the number.
                    if ( prevFreeBpCount == 0 ) {
                        badgeFreeBpRaidbossCnt.gameObject.SetActive(true);
                        badgeFreeBpRaidbossCnt.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
                        iTween.ScaleTo( badgeFreeBpRaidbossCnt.gameObject, iTween.Hash(
                        	"x", 1f,
                        	"y", 1f,
                        	"islocal", true, 
                        	"time", 0.5f,
						    "delay", 0.5f ));
                    }
					badgeFreeBpRaidbossCnt.num = freeCount;
                    prevFreeBpCount = freeCount;
				} else {
					badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
                    prevFreeBpCount = 0;
				}
			} else {
				badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
			}
		}

		// Mine and door quests hide the raid button whatever the occurrence data says.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE || RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.DOOR) {
			raidButtonToggle.gameObject.SetActive(false);
		}
	}
	#endregion // Raid

	#region UI_Setting
	/// <summary>
	/// Returns the event part's auto-mode background path, or empty when no event part exists,
	/// which makes InitUI skip that load.
	/// </summary>
	private string GetBackTexturePath(BattleManager.QUEST_TYPE type)
	{
		return (EventUI == null) ? string.Empty : EventUI.EventAutoBGImagePath;
	}

	/// <summary>
	/// 集めし者詳細設定.
	/// </summary>
	public bool SetFullmoonReward()
	{
		// Applies the full-moon rewards only on a full-moon extra stage whose completion movie has
		// not been watched; otherwise it returns false without touching the list.
		if( RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE.FULLMOON ){
			return false;
		}
		if( !UIFullMoon.IsExtraStage() ){
			return false;
		}
		if( UIFullMoon.IsWatchedGetAllFullmoonMovie() ){
			return false;
		}

		return UIFullMoon.SetReward( m_EventFullmoon.rewardList );
	}

	/// <summary>
	/// ステータスUI設定.
	/// </summary>
	public void SetStatusUI()
	{
		// Refreshes every header value from the player info; the last step reads the completion
		// bar, so SetComp must have run first, as InitUI does.
		SetMana( masterDataManager.Instance.UserStatus.playerInfo.gamemoney );

		SetRank( masterDataManager.Instance.UserStatus.playerInfo.level );
		SetExpBar ( masterDataManager.Instance.UserStatus.playerInfo.exp );

		SetAP( masterDataManager.Instance.UserStatus.playerInfo.Ap );
		SetBP( masterDataManager.Instance.UserStatus.playerInfo.bp );

		UpdateIsAlreadyClear();
	}
	#endregion // UI_Setting

	/// <summary>
	/// Loads the field texture into both loop tiles and waits until the load callback has run. Most
	/// quest types take the area and stage type from questWork, STORY from its mission data
	/// (keeping 1 and 1 if that is missing), and _DEBUG from the debug selection.
	/// </summary>
	IEnumerator SetBackground()
	{
		int _fieldArea = 1;
		int _stageType = 1;
		switch( RsSingleton<BattleManager>.Instance.questType )
		{
		case BattleManager.QUEST_TYPE.WORLD:
		case BattleManager.QUEST_TYPE.TUTORIAL:
		case BattleManager.QUEST_TYPE.FULLMOON:
		case BattleManager.QUEST_TYPE.JOKERHOUSE:
		case BattleManager.QUEST_TYPE.METAL_RUSH:
		case BattleManager.QUEST_TYPE.ERRAND:
		case BattleManager.QUEST_TYPE.DOOR:
		case BattleManager.QUEST_TYPE.MINE:
		case BattleManager.QUEST_TYPE.MINE_BEFORE:
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
			_stageType = masterDataManager.questWork.SelectQuest2DBG;
			break;
		case BattleManager.QUEST_TYPE.STORY:
			{
				StoryQuestMissionData missionData = masterDataManager.Instance.GetStoryQuestMissionData( masterDataManager.questWork.SelectMissionId );
				if( missionData != null ){
					_fieldArea = missionData.FieldArea;
					_stageType = missionData.Background;
				}
			}
			break;
		case BattleManager.QUEST_TYPE._DEBUG:
			_fieldArea = masterDataManager.questWork._DebugSelectFieldArea;
			_stageType = masterDataManager.questWork._DebugSelectBackGround;
			break;
		}
		// Field area 0 is replaced with 1 before loading.
		if( _fieldArea == 0 ){
			_fieldArea = 1;
		}

		int loadCnt = 0;
		RsSingleton<RsAssetManager>.Instance.LoadQuestFieldBGAsync( _fieldArea, _stageType, ( Texture2D tex ) => {
			loopBackGround1.mainTexture = tex;
			loopBackGround2.mainTexture = tex;
			loadCnt++;
		});
		// Yields every frame until the callback has counted one load.
		while( loadCnt < 1 ){
			yield return null;
		}
	}


	// 背景更新用メソッド
	void updateBG( float _x )
	{
		if( m_bgPos1.x - _x <= X_MIN )
		{
			loopBackGround1.transform.localPosition = new Vector3( X_BASE - (X_MIN - (m_bgPos1.x - _x)), m_bgPos1.y, m_bgPos1.z );
		}
		else
		{
			loopBackGround1.transform.localPosition = new Vector3( m_bgPos1.x - _x, m_bgPos1.y, m_bgPos1.z );
		}
		
		if( m_bgPos2.x - _x <= X_MIN )
		{
			loopBackGround2.transform.localPosition = new Vector3( X_BASE - (X_MIN - (m_bgPos2.x - _x)), m_bgPos2.y, m_bgPos2.z );
		}
		else
		{
			loopBackGround2.transform.localPosition = new Vector3( m_bgPos2.x - _x, m_bgPos2.y, m_bgPos2.z );
		}
	}

	/// <summary> バトル画面の背景をトランス状態にする </summary>
	public void ChangeTranceBG( bool _isTrance )
	{
		// Tints both tiles black for the trance state and back to white otherwise.
		if( _isTrance )
		{
			loopBackGround1.color = new Color( 0f, 0f, 0f );
			loopBackGround2.color = new Color( 0f, 0f, 0f );
		}
		else
		{
			loopBackGround1.color = new Color( 1f, 1f, 1f );
			loopBackGround2.color = new Color( 1f, 1f, 1f );
		}
	}


	//////////////////////////////////////////////////
	// ■	バトル画面の背景を好きな色に変更するメソッド
	//
	//	_col			変化先の色.
	//	_time			変化までの時間.
	//	_delay			開始までのディレイ.
	//	_callback		変化後コールバック.
	//////////////////////////////////////////////////
	public void ChangeBackGroundColor( Color _col, float _time = 0.0f, float _delay = 0.0f, Action _callback = null )
	{
		// A time of 0 or less applies the color and calls the callback synchronously; the delay is
		// used only on the tweened path.
		if( _time <= 0.0f )
		{
			loopBackGround1.color = _col;
			loopBackGround2.color = _col;

			if( _callback != null )
			{
				_callback();
			}
		}
		else
		{
			// Only a non-null callback replaces the stored one.
			if( _callback != null )
			{
				m_cbChangeBackGroundColor = _callback;
			}

			// The tween starts from tile 1's current color and feeds both tiles through
			// updateBackGroundColor.
			iTween.ValueTo( this.gameObject, iTween.Hash( "name", "Update__BackGroundColor",
														  "from", loopBackGround1.color,
														  "to", _col,
														  "time", _time,
														  "delay", _delay,
														  "onupdate", "updateBackGroundColor",
														  "oncomplete", "completeBackGroundColor" ) );
		}
	}
	/// <summary> 色更新用メソッド </summary>
	private void updateBackGroundColor( Color _col )
	{
		loopBackGround1.color = _col;
		loopBackGround2.color = _col;
	}
	/// <summary> 完了用メソッド </summary>
	private void completeBackGroundColor()
	{
		// Clearing after the call ensures a stored callback runs at most once.
		if( m_cbChangeBackGroundColor != null )
		{
			m_cbChangeBackGroundColor();
			m_cbChangeBackGroundColor = null;
		}
	}


	/// <summary>クエストタイトル情報初期化.</summary>
	public void InitQuestTitleInfo()
	{
		// Builds the two title lines for the quest intro from the quest type and passes them to
		// questInfo, then starts its animation. For several event types the quest name goes to
		// QuestNum and the area name to QuestName. Example STORY: "STORY " + NPC name, and the
		// stage title + " 第3話" for mission priority 3.
		int questNum = 0;
		string q_num = string.Empty;
		string q_name = string.Empty;

		int worldid	 		= masterDataManager.questWork.SelectWorldId;
		int areaid	 		= masterDataManager.questWork.SelectAreaId;
		int storyareaid	 	= masterDataManager.questWork.SelectStageId;
		int questid	 		= masterDataManager.questWork.SelectQuestId;
		int missionid 		= masterDataManager.questWork.SelectMissionId;


		switch( RsSingleton<BattleManager>.Instance.questType )
		{
		case BattleManager.QUEST_TYPE.WORLD:
			{
				string _q_num = masterDataManager.questWork.SelectAreaName;
				string _q_name = masterDataManager.questWork.SelectQuestName;
				q_num = _q_num;
				q_name = _q_name;
			}
			break;
		case BattleManager.QUEST_TYPE.TUTORIAL:
			{
				q_num = "チュートリアル";
				q_name = "クエストチュートリアル";
			}
			break;
		case BattleManager.QUEST_TYPE.STORY:
			{
				string _q_num = String.Empty;
				StoryLocalNpcListData list = UIStory.GetLocalNpcData(areaid);
				_q_num = list.Name;
				string _q_title = masterDataManager.Instance.GetStoryQuestStageData( storyareaid ).Name;
				int talePriority = masterDataManager.Instance.GetStoryQuestMissionData( missionid ).Priority;
				q_num = "STORY " + _q_num;
				q_name = _q_title + " 第" + talePriority + "話";
			}
			break;
		case BattleManager.QUEST_TYPE.FULLMOON:
			{
				uFullMoonQuestList questList  = masterDataManager.Instance.FullMoonQuestList;
				string _q_num = masterDataManager.questWork.GetAreaName<uFullMoonQuestList>( questList );
				string _q_name = masterDataManager.questWork.GetQuestName<uFullMoonQuestList>( questList );
				if( UIFullMoon.IsExtraStage() ){
					_q_num += UIFullMoon.ExtraLoopCount() + "周目";
				}

				// Full-moon swaps the pair, so the lap-suffixed area name becomes the second line.
				q_num = _q_name;
				q_name = _q_num;
			}
			break;
        case BattleManager.QUEST_TYPE.ERRAND:
            {
                string _q_num = masterDataManager.questWork.SelectAreaName;
                if ( RsSingleton<BattleManager>.Instance.errand_AtExtraStage && RsUtil.IsNullOrEmpty(_q_num))
                {
                    _q_num += masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum + "周目";
                }
                string _q_name = masterDataManager.questWork.SelectQuestName;
                q_num = _q_name;
                q_name = _q_num;
            }
            break;
        case BattleManager.QUEST_TYPE.DOOR:
            {
                string _q_num = masterDataManager.questWork.SelectQuestName;
                string _q_name = masterDataManager.questWork.SelectAreaName;
                q_num = _q_num;
                q_name = _q_name;
				LogHelper.LogWarning( "@@@@@@@@@@@@ __q_num = " + q_num + "     __q_name = " + q_name );
            }
            break;
        case BattleManager.QUEST_TYPE.JOKERHOUSE:
            {
                uJokerQuestList questList = masterDataManager.Instance.JokerQuestList;
                string _q_num = masterDataManager.questWork.GetAreaName<uJokerQuestList>( questList );
                string _q_name = masterDataManager.questWork.GetQuestName<uJokerQuestList>( questList );
                q_num = _q_name;
                q_name = _q_num;
            }
            break;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
            {
                uMetalRushQuestList questList = masterDataManager.Instance.MetalRushQuestList;
                string _q_num = masterDataManager.questWork.GetAreaName<uMetalRushQuestList>(questList);
                string _q_name = masterDataManager.questWork.GetQuestName<uMetalRushQuestList>(questList);
                q_num = _q_name;
                q_name = _q_num;
            }
            break;
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			{
				string _q_num = masterDataManager.questWork.SelectAreaName;
				string _q_name = masterDataManager.questWork.SelectQuestName;
				q_num = _q_num;
				q_name = _q_name;
			}
			break;

        case BattleManager.QUEST_TYPE.MINE:
            {
                uMineQuestList questList = masterDataManager.Instance.MineQuestList;
                string _q_num = masterDataManager.questWork.GetAreaName<uMineQuestList>(questList);
                string _q_name = masterDataManager.questWork.GetQuestName<uMineQuestList>(questList);
                q_num = _q_name;
                q_name = _q_num;
            }
            break;
        case BattleManager.QUEST_TYPE.MINE_BEFORE:
            {
                uMineBeforeQuestList questList = masterDataManager.Instance.MineBeforeQuestList;
                string _q_num = masterDataManager.questWork.GetAreaName<uMineBeforeQuestList>(questList);
                string _q_name = masterDataManager.questWork.GetQuestName<uMineBeforeQuestList>(questList);
                q_num = _q_name;
                q_name = _q_num;
            }
            break;
        case BattleManager.QUEST_TYPE._DEBUG:
			// デバッグ.
			q_num = "無限ループ";
			q_name = "デバッグ";
			break;
		}
		if( questInfo != null ){
			questInfo.QuestNum = q_num;
			// An empty name is replaced with a single space before it is shown.
			questInfo.QuestName = string.IsNullOrEmpty( q_name ) ? " " : q_name;
			LogHelper.LogWarning( "1111111111111@@ __q_num = " + q_num + "     __q_name = " + q_name );

			rankLimitObject.SetActive( RsSingleton<UISupporter>.Instance.IsRankMax() );
			questInfo.InitAnimaiton();
		}
		LogHelper.LogWarning("@@@@@@@@@@@@ end");
	}

	/// <summary>
	/// Header and footer transitions are driven separately; the flags select which one moves and
	/// _anim selects animated or instant.
	/// </summary>
	public void ShowUI( bool _anim = true, bool isHeader = true, bool isFooter = true )
	{
		if( isHeader == true ){
        	transitionHeader.Show( _anim );
		}

		if( isFooter == true ){
        	transitionFooter.Show( _anim );
		}
    }

    public void HideUI(bool _anim = true, bool isHeader = true, bool isFooter = true)
	{
		if( isHeader == true ){
			transitionHeader.Hide( _anim );
		}

		if( isFooter == true ){
			transitionFooter.Hide( _anim );
		}
    }
    

    /// <summary>
    /// Uses overlayText when given, otherwise the mission's blink message, places the banner at x
    /// -640 and starts the slide coroutine.
    /// </summary>
    public void StartStoryGoalAnimation(string overlayText = null)
    {
        storyBlinkText.text = overlayText;
        if (string.IsNullOrEmpty(storyBlinkText.text))
        {
            StoryQuestMissionData storyData = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId);
            storyBlinkText.text = storyData.BlinkMessage;
        }
        storyMissionInfo.transform.localPosition = new Vector3(-X_BASE, -200, 0);
        storyMissionInfo.SetActive(true);

        RsUtil.StartCoroutineSafe(this, co_StartStoryGoalAnimation());
    }

    /// <summary>
    /// Timeline from one frame after start: slide in to x 0 during 0.5–1.0 s, stay until 3.5 s,
    /// slide out to x 640 during 3.5–4.0 s, deactivate at 5.0 s.
    /// </summary>
    IEnumerator co_StartStoryGoalAnimation()
    {
        yield return null;
        string id = "MoveTo__storyMissionInfo";
        iTween.StopByName(storyMissionInfo, id);
        iTween.MoveTo(storyMissionInfo, iTween.Hash(
            "name", id,
            "x", 0,
            "isLocal", true,
            "time", 0.5f,
            "delay", 0.5f,
            "easeType", iTween.EaseType.easeOutCubic
        ));

        yield return new WaitForSeconds(3.5f);

        id = "MoveTo__storyMissionInfo";
        iTween.StopByName(storyMissionInfo, id);
        iTween.MoveTo(storyMissionInfo, iTween.Hash(
            "name", id,
            "x", X_BASE,
            "isLocal", true,
            "time", 0.5f,
            "easeType", iTween.EaseType.easeInOutCubic
        ));

        yield return new WaitForSeconds(1.5f);

        storyMissionInfo.SetActive(false);
    }
    // =======================================================================================
	//                          クエストクリア関連
	// =======================================================================================

    bool m_isClearNext
    {
        // Plain wrapper over _m_isClearNext.
        get{
            return _m_isClearNext;
        }
        set{
            _m_isClearNext = value;
        }
    }
    /// <summary> エフェクト表示開始 </summary>
    /// 	<param name="_next_status"> 次回クエスト状態 </param>
    public void StartQuestClearEffect( uQuestMissionClearData.eNextStatus _next_status )
    {
        // Picks area and quest names for the quest type, chooses the clear title from the next
        // status, lets the full-moon and metal-reward flags force the AREA type, then starts the
        // story-style or normal clear coroutine. Without questWork nothing plays.
        string areaname = string.Empty;
        string stagename = string.Empty;
        string questname = string.Empty;
        m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.QUEST;
        m_questName = string.Empty;

		QuestWork work = masterDataManager.questWork;

		if( work == null ){
			return;
		}

        int worldid		= work.SelectWorldId;
        int areaid		= work.SelectAreaId;
        int questid		= work.SelectQuestId;
		switch( RsSingleton<BattleManager>.Instance.questType )
		{
		case BattleManager.QUEST_TYPE.WORLD:
		case BattleManager.QUEST_TYPE.TUTORIAL:
		{
			uWorldQuestList questList		= masterDataManager.Instance.UserWorldQuestList;
			uAreaListData areaListData		= masterDataManager.Instance.GetAreaData<uWorldQuestList>( questList, worldid, areaid );
			if( areaListData != null ){
				areaname = areaListData.name;
			}

			uQuestListData questListData	= masterDataManager.Instance.GetQuestData<uWorldQuestList>( questList, worldid, areaid, questid );
			if( questListData != null ){
				questname = questListData.name;
			}
		}
		break;
		case BattleManager.QUEST_TYPE.STORY:
			areaname = masterDataManager.Instance.GetStoryQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
			stagename = masterDataManager.Instance.GetStoryQuestStageData( masterDataManager.questWork.SelectStageId ).Name;
			questname = masterDataManager.Instance.GetStoryQuestMissionData( masterDataManager.questWork.SelectMissionId ).Name;
			break;
		case BattleManager.QUEST_TYPE.FULLMOON:
		{
			uFullMoonQuestList questList		= masterDataManager.Instance.FullMoonQuestList;
			areaname = masterDataManager.Instance.GetAreaData<uFullMoonQuestList>( questList, worldid, areaid ).name;
			questname = masterDataManager.Instance.GetQuestData<uFullMoonQuestList>( questList, worldid, areaid, questid ).name;

			QuestEnemy enemyData = RsSingleton<BattleManager>.Instance.GetEnemyCurrent();
			if( enemyData != null && enemyData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP ){
		        m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.AREA;
			}
		}
		break;
        case BattleManager.QUEST_TYPE.ERRAND:
            uErrandRodoriQuest erranList = masterDataManager.Instance.ErrandRodoriQuest;
            areaname = masterDataManager.Instance.GetAreaData<uErrandRodoriQuest>(erranList, worldid, areaid).name;
            string _questname = masterDataManager.Instance.GetQuestData<uErrandRodoriQuest>(erranList, worldid, areaid, questid).name;
            if (RsSingleton<BattleManager>.Instance.errand_AtExtraStage)
            {
                _questname += " " + masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum + "周目";
            }
            questname = _questname;
            break;
        case BattleManager.QUEST_TYPE.DOOR:
            uDoorQuest doorList = masterDataManager.Instance.DoorQuest;
            areaname = masterDataManager.Instance.GetAreaData<uDoorQuest>(doorList, worldid, areaid).name;
            questname = masterDataManager.Instance.GetQuestData<uDoorQuest>(doorList, worldid, areaid, questid).name;
            break;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
            uMetalRushQuestList metalRushList = masterDataManager.Instance.MetalRushQuestList;
            areaname = masterDataManager.Instance.GetAreaData<uMetalRushQuestList>(metalRushList, worldid, areaid).name;
            questname = masterDataManager.Instance.GetQuestData<uMetalRushQuestList>(metalRushList, worldid, areaid, questid).name;
            break;
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			areaname = masterDataManager.questWork.SelectAreaName;
			questname = masterDataManager.questWork.SelectQuestName;
			break;
		}

        // AREA_BOSSBATTLE shows GET_BOSS with the area name, STAGE_BOSSBATTLE shows BOSS with the
        // quest name, and anything else shows QUEST with the quest name.
        if( _next_status == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE ){ // エリアボス戦付きのクエストは同じ場所へのクリアを表示.
            m_clearType       = (int)UIAnimationQuestClear.CLEAR_TYPE.GET_BOSS; 
            m_questName = areaname;
        } else if( _next_status == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE ){ // 指揮官付きのクエストはクエストクリアのタイトル.
            m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.BOSS;   
            m_questName = questname;
        } else {                                                                          // 他はマップクリアのタイトル.
            m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.QUEST;   
            m_questName = questname;
        }

        // These flags override the type only; the title chosen above stays.
        if( RsSingleton<BattleManager>.Instance.IsFullMoonSelect == true ){   // 後半戦へ強制遷移の場合は更にエリアクリアのタイトル.
            m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.AREA;
        }

		if( RsSingleton<BattleManager>.Instance.IsMetalReward == true ){
			m_clearType = (int)UIAnimationQuestClear.CLEAR_TYPE.AREA;
		}

		// ストーリーは別表示
		if( RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.STORY ) {
            // Story quests, and Avalon War when IsAppearBossIdo is true, use the particle clear
            // instead of the animation panel.
            RsUtil.StartCoroutineSafe( this, co_DispStoryEffectQuestClear() );
		} else if( RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.AVALON_WAR 
			&& RsSingleton<BattleManager>.Instance.IsAppearBossIdo ) { // 遠征中のボスクリアは特殊なので、ストーリー用の処理に乗せてしまいます
			RsUtil.StartCoroutineSafe( this, co_DispStoryEffectQuestClear( UIStory.QUEST_CLEAR_TYPE.QUEST_CLEAR ) );
		} else {
            RsUtil.StartCoroutineSafe( this, co_DispQuestClear() );
        }


    }

    /// <summary>
    /// Passed to the clear animation so it can release the wait in co_DispQuestClear.
    /// </summary>
    void ClearCallback()
    {
        m_isClearNext = true;
    }

    /// <summary>
    /// Shows the clear panel with deck cost before and after, plays the clear sound, waits for
    /// BattleManager's clear animation and then for the player. Example: weapon cost 50 with
    /// AddCostAttackNum 5 shows 50 → 55.
    /// </summary>
    IEnumerator co_DispQuestClear()
    {
        var _anim = animationQuestClear;
        if (_anim == null)
            _anim = RsGUIManager.CreateUI("Animation/UIAnimationQuestClear", frontAnimParent).GetComponent< UIAnimationQuestClear >();
        _anim.gameObject.SetActive(true);
        int addCostNum = RsSingleton<BattleManager>.Instance.AddCostNum;
        _anim.WeaponBeforeCost = RsSingleton<BattleManager>.Instance._attackDeckMaxCost;
        _anim.ArmorBeforeCost = RsSingleton<BattleManager>.Instance._defenseDeckMaxCost;
        _anim.WeaponAfterCost = _anim.WeaponBeforeCost + RsSingleton<BattleManager>.Instance.AddCostAttackNum;
        _anim.ArmorAfterCost = _anim.ArmorBeforeCost + RsSingleton<BattleManager>.Instance.AddCostDefenseNum;

        Debug.LogWarning("@@@@@ addCostNum = " + addCostNum + ", "
                        + "WeaponBeforeCost = " + _anim.WeaponBeforeCost +", "
                        + "ArmorBeforeCost = " + _anim.ArmorBeforeCost +", "
                        + "WeaponAfterCost = " + _anim.WeaponAfterCost +", "
                        + "ArmorAfterCost = " + _anim.ArmorAfterCost );


		// Reset just before the panel starts, so taps from earlier cannot skip the wait.
		m_isClearNext = false;
        _anim.InitializedAnimation( m_clearType, m_questName, ClearCallback, addCostNum );
        _anim.StartAnimation();
        yield return null;

        // One frame plus 1.0 s before the sound, then 0.75 s before handing over to BattleManager.
        yield return new WaitForSeconds( 1.0f ); // wait

        SoundManager.SeStagingPlay("quest_clear", 1f, false );
        yield return new WaitForSeconds( 0.75f ); // wait
        yield return RsUtil.StartCoroutineSafe( this, RsSingleton<BattleManager>.Instance.EndNormalQuestClearAnim() );

        // クリック待ち
        while (!m_isClearNext)
            yield return null;

        // Reached after ClearCallback or On_SimpleTapClear sets the flag.
        _anim.EndAnimation();
        _anim.gameObject.SetActive(false);

        // When post-processing returns false the quest is exited here.
        bool isRet = RsSingleton<BattleManager>.Instance.EndNormalQuestClearPostProc();
        if( !isRet )
        {
            RsSingleton<BattleManager>.Instance.ExitQuest();
        }
    }

    // =======================================================================================
	//                          クエストクリア ストーリー
	// =======================================================================================

    IEnumerator co_DispStoryEffectQuestClear(UIStory.QUEST_CLEAR_TYPE overrideType = UIStory.QUEST_CLEAR_TYPE.NONE )
    {
        // NONE means the type comes from the mission's ClearTextType; Avalon War passes
        // QUEST_CLEAR explicitly.
        UIStory.QUEST_CLEAR_TYPE type = overrideType;
        if (type == UIStory.QUEST_CLEAR_TYPE.NONE) {
            StoryQuestMissionData data = masterDataManager.Instance.GetStoryQuestMissionData( masterDataManager.questWork.SelectMissionId );
            type = (UIStory.QUEST_CLEAR_TYPE)data.ClearTextType;
        }

        m_isClearNext = false;

        ParticleActivation effect = null;
        // The effect is loaded or taken from the cache, then activated; an unknown type gives null
        // and only the sound plays.
        yield return RsUtil.StartCoroutineSafe( this, EffectStoryQuestClear( type, ( ParticleActivation p ) => 
        {
            effect = p;
        } ) );
        if( effect != null ){
            effect.SetActivate(true);
        }

        SoundManager.SePlay( SoundManager.SE_ID._quest_clear );

        // Listed types last 2 s and others 0 s; no tap is needed because the timer sets the flag.
        float time = GetTimeEffectStoryQuestClear( type );
        yield return new WaitForSeconds( time );

        m_isClearNext = true;

        // Deactivate emission, then the object a frame later, then destroy it another frame later.
        if (effect != null) {
            effect.SetActivate(false);
        }
        yield return null;
        if (effect != null) {
            effect.gameObject.SetActive(false);
        }
        yield return null;
        if (effect != null) {
            GameObject.Destroy(effect.gameObject);
        }
        // After BattleManager's clear animation the quest always exits.
        yield return RsUtil.StartCoroutineSafe( this, RsSingleton<BattleManager>.Instance.EndNormalQuestClearAnim() );
        RsSingleton<BattleManager>.Instance.ExitQuest();
    }


    /// <summary>
    /// Loads the effect prefab for the type on first use, instantiates it under frontAnimParent
    /// with emission and renderer on at start, caches it, and hands the particle (null for unlisted
    /// types) to callback.
    /// </summary>
    IEnumerator EffectStoryQuestClear( UIStory.QUEST_CLEAR_TYPE type, Action<ParticleActivation> callback )
    {
        ParticleActivation particle = null;
        string fileName = string.Empty;

        switch( type )
        {
        case UIStory.QUEST_CLEAR_TYPE.SUBJUGATION:
            if( m_ptclStoryQuestClearSubjugation == null ){
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<UnityEngine.Object>("Effect_QuestCompletion_Subjugation",( o ) => 
                {   
                    GameObject work = GameObject.Instantiate( o ) as GameObject;
                    RsUtil.Attach( work, frontAnimParent );
                    m_ptclStoryQuestClearSubjugation = work.GetComponent< ParticleActivation >();
                    m_ptclStoryQuestClearSubjugation.enableEmissionOnStart = true;
                    m_ptclStoryQuestClearSubjugation.enableRendererOnStart = true;
                    m_ptclStoryQuestClearSubjugation.gameObject.name = "ptcl_SubjugationClear";
                });
            }
            particle = m_ptclStoryQuestClearSubjugation;
            break;
        case UIStory.QUEST_CLEAR_TYPE.SWEEP:
            if( m_ptclStoryQuestClearSweep == null ){
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<UnityEngine.Object>("Effect_QuestCompletion_Sweep",( o ) => 
                {
                    GameObject work = GameObject.Instantiate( o ) as GameObject;
                    RsUtil.Attach( work, frontAnimParent );
                    m_ptclStoryQuestClearSweep = work.GetComponent< ParticleActivation >();
                    m_ptclStoryQuestClearSweep.enableEmissionOnStart = true;
                    m_ptclStoryQuestClearSweep.enableRendererOnStart = true;
                    m_ptclStoryQuestClearSweep.gameObject.name = "ptcl_SweepClear";
                });
            }
            particle = m_ptclStoryQuestClearSweep;
            break;
        case UIStory.QUEST_CLEAR_TYPE.WITHDRAWAL:
            if( m_ptclStoryQuestClearWithdrawal == null ){
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<UnityEngine.Object>("Effect_QuestCompletion_Withdrawal",( o ) => 
                {    
                    GameObject work = GameObject.Instantiate( o ) as GameObject;
                    RsUtil.Attach( work, frontAnimParent );
                    m_ptclStoryQuestClearWithdrawal = work.GetComponent< ParticleActivation >();
                    m_ptclStoryQuestClearWithdrawal.enableEmissionOnStart = true;
                    m_ptclStoryQuestClearWithdrawal.enableRendererOnStart = true;
                    m_ptclStoryQuestClearWithdrawal.gameObject.name = "ptcl_WithdrawalClear";
                });
            }
            particle = m_ptclStoryQuestClearWithdrawal;
            break;
        case UIStory.QUEST_CLEAR_TYPE.QUEST_CLEAR:
            if( m_ptclStoryQuestClearQuestClear == null ){
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<UnityEngine.Object>("Effect_QuestClear_01",( o ) => 
                {    
                    GameObject work = GameObject.Instantiate( o ) as GameObject;
                    RsUtil.Attach( work, frontAnimParent );
                    m_ptclStoryQuestClearQuestClear = work.GetComponent< ParticleActivation >();
                    m_ptclStoryQuestClearQuestClear.enableEmissionOnStart = true;
                    m_ptclStoryQuestClearQuestClear.enableRendererOnStart = true;
                    m_ptclStoryQuestClearQuestClear.gameObject.name = "ptcl_QuestClear";
                });
            }
            particle = m_ptclStoryQuestClearQuestClear;
            break;
        }

        if( callback != null ){
            callback( particle );
        }
    }

    /// <summary>
    /// Display time for the story clear effect: 2 s for each known type, 0 otherwise.
    /// </summary>
    float GetTimeEffectStoryQuestClear( UIStory.QUEST_CLEAR_TYPE type )
    {
        switch( type )
        {
        case UIStory.QUEST_CLEAR_TYPE.WITHDRAWAL:
        case UIStory.QUEST_CLEAR_TYPE.SWEEP:
        case UIStory.QUEST_CLEAR_TYPE.SUBJUGATION:
        case UIStory.QUEST_CLEAR_TYPE.QUEST_CLEAR:
            return 2.0f;
        }
        return 0;
    }

	/// <summary>
	/// The first tap plays the accept sound; later taps only keep the flag set.
	/// </summary>
	void On_SimpleTapClear( Gesture g )
	{
		if( !m_isClearNext )
		{
			SoundManager.SePlay( SoundManager.SE_ID._ACCEPT );
		}
		m_isClearNext = true;
	}
	// =======================================================================================
	//                          クエストクリア関連
	// =======================================================================================

	// =======================================================================================
	//                          BG ズーム
	// =======================================================================================
	public void BgZoomIn( float _time, iTween.EaseType _easeType )
	{
		// Zooming in tweens the tile height from tile 1's height to 700; zoom in and zoom out
		// share the tween name, so each cancels the other. A time of 0 or less sets the size at
		// once.
		if( _time > 0.0f ){
			iTween.StopByName( this.gameObject, "ValuToBg" );
			iTween.ValueTo( this.gameObject, iTween.Hash( "name", "ValuToBg", "from", loopBackGround1.height, "to", 700, "time", _time, "onupdate", "SetBgSize", "easeType", _easeType ) );
		}else{
			SetBgSize( 700 );
		}
	}
	/// <summary>
	/// Zooming out targets height 400, otherwise the same as BgZoomIn.
	/// </summary>
	public void BgZoomOut( float _time, iTween.EaseType _easeType )
	{
		if( _time > 0.0f ){
			iTween.StopByName( this.gameObject, "ValuToBg" );
			iTween.ValueTo( this.gameObject, iTween.Hash( "name", "ValuToBg", "from", loopBackGround1.height, "to", 400, "time", _time, "onupdate", "SetBgSize", "easeType", _easeType ) );
		}else{
			SetBgSize( 400 );
		}
	}
	/// <summary>
	/// Both tiles always share one height.
	/// </summary>
	void SetBgSize( int val )
	{
		loopBackGround1.height = val;
		loopBackGround2.height = val;
	}
	// =======================================================================================
	//                          BG ズーム
	// =======================================================================================
	public enum TOGGLE_MIDDLE_RESULT
	{
		/// <summary>
		/// The numeric values are the indexes applied to toggleMiddleResult.
		/// </summary>
		CARD_SILVER = 0,
		CARD_GOLD,
		AP_NEAR,
		AP_FAR,
		BP_NEAR,
		BP_FAR,
	}
	/// <summary>
	/// Shows the middle-result variant, prepares the far AP/BP objects for the FAR cases, and
	/// slides the card from x 480 to x 200 over 1 s with easeInQuart, calling _callback when it
	/// arrives.
	/// </summary>
	public void MoveCardPop( TOGGLE_MIDDLE_RESULT middleResult, Action _callback = null)
	{
		toggleMiddleResult.indexValue = (int)middleResult;
		switch( middleResult )
		{
		case TOGGLE_MIDDLE_RESULT.AP_FAR:
			{
				goApFarShow.gameObject.SetActive ( true );
				goAPFarHide.gameObject.SetActive ( false );
			}
			break;
		case TOGGLE_MIDDLE_RESULT.BP_FAR:
			{
				goBpFarShow.gameObject.SetActive ( true );
				goBPFarHide.gameObject.SetActive ( false );
			}
			break;
		}

		m_cbCardPop = _callback;


		// Start position is X_BASE - 160 = 480, at y 188.
		cardPop.transform.localPosition = new Vector3(X_BASE - 160, 188, 0);
		string id = "MoveTo__cardPop";
		iTween.StopByName( cardPop, id );
		// oncompletetarget points back to this object, because the tween runs on cardPop but
		// completeCardPop lives here.
		iTween.MoveTo(cardPop, iTween.Hash(
			"name", id,
			"x", 200,
			"isLocal", true,
			"time", 1f,
			"delay", 0f,
			"easeType", iTween.EaseType.easeInQuart,
			"oncomplete", "completeCardPop",
			"oncompletetarget", this.gameObject ));
	}
	/// <summary>
	/// The callback runs at most once per pop.
	/// </summary>
	void completeCardPop()
	{
		if( m_cbCardPop != null )
		{
			m_cbCardPop();
			m_cbCardPop = null;
		}
	}

	/// <summary>
	/// Waits oreCountWaitTime, then plays the ore effect at the enemy position through the mine
	/// event part.
	/// </summary>
	public IEnumerator PlayMineEffect( Vector3 enemyPos, int rewardId )
	{
		yield return new WaitForSeconds( oreCountWaitTime );
			
        m_EventMine.ItemGetEffect.PlayEffect( enemyPos, rewardId );

        yield break;

	}
		
    //================================================================================
    // UI input callback
    //================================================================================
	/// <summary>デバッグボタン.</summary>
	public void OnClick_DebugLog()
	{
	}

	/// <summary>
	/// Ignored unless tapping is enabled; it locks tap and other buttons, leaves auto usable and
	/// reports the tap to BattleManager, which must re-enable input later.
	/// </summary>
	public void OnClick_TouchObject()
	{
        if (IsActionTap == false)
        {
            return;
        }
        SetButtonActive( false, true, false );

		RsSingleton<BattleManager>.Instance.OnTapAction();
	}
	public void OnClick_ButtonAuto()
    {
        if (IsAutoBtn == false)
        {
            return;
        }
        // The toggle is flipped first and its new value is reported, so the screen and
        // BattleManager agree.
        autoToggle.booleanValue = !autoToggle.booleanValue;

		RsSingleton<BattleManager>.Instance.OnClickButtonAuto(autoToggle.booleanValue);
	}
	/// <summary>
	/// Turns auto off on both the toggle and BattleManager, as when the boss UI opens.
	/// </summary>
	public void ForceAutoStop()
	{
		autoToggle.booleanValue = false;
		RsSingleton<BattleManager>.Instance.OnClickButtonAuto(false);
	}

    /// <summary>
    /// Locks all input before the confirmation flow so the button cannot be pressed twice.
    /// </summary>
    public void OnClick_BackQuest()
    {
        if (IsOtherBtn == false)
        {
            return;
        }
        SetButtonActive( false, false, false );
        RsUtil.StartCoroutineSafe( this, co_BackQuest() );
    }

    /// <summary>
    /// Mine and door quests confirm first: result 0 means waiting, 1 proceed, 2 cancel, and cancel
    /// re-enables all buttons. With auto mode on it stops without leaving and without re-enabling
    /// buttons.
    /// </summary>
    IEnumerator co_BackQuest()
    {
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE) {
			int result = 0;
			ShowMineExitDialog ( UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			} );
			while (result == 0) {
				yield return null;
			}
			if (result == 2) {
				SetButtonActive( true,true,true );
				yield break;
			}
		} else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.DOOR) {
            int result = 0;
            ShowDoorQuestExitDialog((int x) => {
                result = x;
            });
            while (result == 0) {
                yield return null;
            }
            if (result == 2) {
                SetButtonActive(true, true, true);
                yield break;
            }
        }

		if (autoToggle.booleanValue) {
			yield break;
		}
        RsSingleton<BattleManager>.Instance.OnClick_BackQuestList();
    }

    /// <summary>
    /// Membership is checked before any input is locked; without team data a dialog is shown and
    /// nothing else happens.
    /// </summary>
    public void OnClick_GoGuildBattle()
    {
		if(IsOtherBtn == false){
			return;
		}

		if(masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
			// ギルドに所属していないのでギルドバトルをしてはいけない
			RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData", true);
			return;
		}
		RsUtil.StartCoroutineSafe( this, co_GoGuildBattle());
    }

    IEnumerator co_GoGuildBattle()
    {
        SetButtonActive(false, false, false);

		// Only mine quests ask for confirmation here; door quests go straight on.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE) {
			int result = 0;
			ShowMineExitDialog ( UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			} );
			while (result == 0) {
				yield return null;
			}
			if (result == 2) {
				SetButtonActive( true,true,true );
				yield break;
			}
		}
		if (autoToggle.booleanValue){
			yield break;
		}
		RsSingleton<BattleManager>.Instance.OnClick_GoGuildBattle ();
    }


	public void OnClick_RaidInfo()
	{
        if (IsOtherBtn == false)
        {
            return;
        }
		RsUtil.StartCoroutineSafe( this, co_RaidInfo());
	}

    /// <summary>
    /// Locks input, confirms in mine quests, marks door quests for the short animation, then
    /// requests the raid boss list. On success the list dialog opens: closing it re-enables input,
    /// and its action closes the quest screen. On an API error input is re-enabled.
    /// </summary>
    IEnumerator co_RaidInfo()
    {
        SetButtonActive(false, false, false);
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE) {
			int result = 0;
			ShowMineExitDialog ( UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			} );
			while (result == 0) {
				yield return null;
			}
			if (result == 2) {
				SetButtonActive( true,true,true );
				yield break;
			}
        } else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.DOOR) {
            RsSingleton<BattleManager>.Instance.doorInShortAnimation = true;
        }
        if (autoToggle.booleanValue == true){
			yield break;
		}
		LogHelper.Log ("======onclick raid");
		var request = new APIRequestRaidbossList();
		APIAgent.Instance.Access<uUserRaidbossList>( request,
			(uUserRaidbossList res) =>
			{
				var dialog = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", false, (x) =>
				{
                    SetButtonActive(true, true, true);
                });
				dialog.QuestFlg = true;
				dialog.mCallBack = () => {
			        RsSingleton<BattleManager>.Instance.CloseQuestScreen();
				};
			},
			(APIError e) =>
			{
                SetButtonActive(true, true, true);
			}
		);
	}
	public void OnClick_Hi()
	{
	}
	public void OnClick_Low()
	{
	}

	/// <summary>
	/// Maps the dialog result to the codes the coroutines wait for: Cancel → 2, OK → 1. Any other
	/// result never calls _act, so the waiting coroutine keeps waiting.
	/// </summary>
	public void ShowMineExitDialog( UIDialogMineExit.ExitType exitType, Action<int> _act )
	{
        UIDialogMineExit dialog = UIDialogMineExit.ShowDialog( exitType, (int x) => {
			if (x == RsCommandValue.Cancel) {
				// 戻らない
				_act(2);
			} else if (x == RsCommandValue.OK) {
				// 戻る
				_act(1);
			}
		} );
	}

    /// <summary>
    /// Confirm calls _act(1) and cancel calls _act(2), the same codes as the mine dialog.
    /// </summary>
    public void ShowDoorQuestExitDialog(Action<int> _act)
    {
        UIDialogDoorChallengeConfirm dialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeConfirm>("Door/UIDialogDoorChallengeConfirm", true, null);
        dialog.SetPointLabel();
        dialog.callback = () => {
            _act(1);
        };
        dialog.callback_cancel = () => {
            _act(2);
        };
    }

	/// <summary>
	/// Waits orpsCountWaitTime before adding temporary door points through the door event part.
	/// </summary>
	public IEnumerator AddDoorPointTmp( int point )
	{
		yield return new WaitForSeconds( orpsCountWaitTime );

		m_EventDoorQuest.AddPointTmp ( point );
	}



    public UIPartsEventMetalRush GetEventMetalRushUI()
    {
        return m_EventMetalRush;
	}
    public UIPartsEventAvalonWar GetEventAvalonWarUI()
    {
        return m_EventAvalonWar;
    }


    /// <summary>
    /// SetBlack makes the barrier fully opaque; SetBlackOut fades it from 1 to 0 over blackOutTime
    /// with spring easing after delay, leaving it active at alpha 0.
    /// </summary>
    public void SetBlack() {
        effectBarrier.gameObject.SetActive(true);
        effectBarrier.alpha = 1.0f;
    }
    public void SetBlackOut(float delay) {
        RsiTween.ValueTo( this.gameObject, OnUpdateAlpha, 1.0f, 0.0f, blackOutTime, iTween.EaseType.spring, delay );
    }
    void OnUpdateAlpha(float alpha) {
        effectBarrier.alpha = alpha;
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();
        if (panelBg) {
            // Moves the background panel to the "Back" layer each time the screen regains focus.
            int layerBack = LayerMask.NameToLayer("Back");
            panelBg.gameObject.layer = layerBack;
        }

        // Only Avalon War refreshes anything on focus: its card selection.
        switch ( RsSingleton<BattleManager>.Instance.questType )
        {
            case BattleManager.QUEST_TYPE.AVALON_WAR: {
                RsSingleton<BattleManager>.Instance.RefreshAvalonWarCardSelect();
                break;
            }
            default: {
                break;
            }
        }
    }
	public bool IsAlreadyCleared
	{
        get { return isAlreadyCleared; }
	}
    #region SetupUI
    /// <summary>
    /// Applies the parts that need server data: raid notices (story hides the raid button), the
    /// raid header frames, the marquee and the guild button, then calls callback. _DEBUG skips the
    /// raid parts.
    /// </summary>
    public void InitUI_APIAfter(Action callback = null)
    {
        if (RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE._DEBUG)
        {
            // レイドお知らせ
			if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.STORY) {
				raidButtonToggle.gameObject.SetActive(false);
			} else {
				SetRaidAppearInfo();
			}
			SetUIRaidInfo();
        }
        SetMarquee();
		guildButton.SetValue ();

        RsUtil.Call(callback);
    }
    
    /// <summary>
    /// Sets up the screen in order: clear-animation cache, event part and subdue panel, event
    /// auto-mode background, quest labels, progress and status, background tiles, back button and
    /// input, field texture, then the three auto-mode materials, and finally callback. Each
    /// asynchronous load is awaited before moving on.
    /// </summary>
    public IEnumerator InitUI(Action callback = null)
    {
        CacheClear();
        if (RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE._DEBUG)
        {
            InitEventUI();
            SetUISubdueMissionAndAreaClear();
        }
        string path = GetBackTexturePath(RsSingleton<BattleManager>.Instance.questType);
        if (!RsUtil.IsNullOrEmpty(path)) {
            bool isLoaded = false;
            RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync( path, (Material x) => {
                isLoaded = true;
                texAutoBG.material = x;
            });
            // The size is set at once while the material is still loading.
            if (EventUI) {
                texAutoBG.width = (int)EventUI.EventAutoBGImageSize.x;
                texAutoBG.height = (int)EventUI.EventAutoBGImageSize.y;
            }
            // Yields each frame until the material callback has run.
            while (!isLoaded) {
                yield return null;
            }
        }
        // EventUIによって、背景が半透明になるのでそれう軽減
        autoToggle.gameObject.SetActive(true);

        AddSeCache();

        // クエスト情報
        SetQuestInfo();

        // 進捗度
        int progress = 0;
		// Story quests take progress from the story mission and others from the regular mission.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.STORY)
		{
			progress = masterDataManager.questWork.SelectStoryMissionProgress;
		} else {
			progress = masterDataManager.questWork.SelectMissionProgress;
		}
        SetComp( progress );

        SetStatusUI();

        // 背景の初期化
        if( loopBackGround1 != null ) {
            // Tile 1 starts at 640 - 960 = -320 and tile 2 at 640, 960 apart; with the 1920 wrap
            // they stay 960 apart while scrolling.
            loopBackGround1.transform.localPosition = new Vector3(X_BASE - (X_BASE*1.5f), 568, 0);
        }
        if( loopBackGround2 != null ) {
            loopBackGround2.transform.localPosition = new Vector3(X_BASE, 568, 0);
        }
        m_bgPos1 = loopBackGround1.transform.localPosition;
        m_bgPos2 = loopBackGround2.transform.localPosition;

        // At -20 units per second a tile needs 48 s to cover the 960-unit spacing.
        m_vMov = new Vector3(-20, 0, 0);

        IsScroll = false;

        // コモンバック
        commonBack = UIPartsCommonBack.Create( footer );

		// Every variant calls OnClick_BackQuest; only the category differs: QUEST_BACK for
		// MINE_BEFORE, MINE and JOKERHOUSE, QUEST_TOP for other non-story quests,
		// STORY_STAGE_SELECT for story.
		if (RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE.STORY) {
			// メニューを表示状態で固定し、メニューをクエスト終了にする
			if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE_BEFORE ||
				RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE||
				RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.JOKERHOUSE)
			{
				commonBack.ForceSetButtonFunc( OnClick_BackQuest, (int)UIPartsCommonBack.category.QUEST_BACK );
			}
			else
			{
				commonBack.ForceSetButtonFunc( OnClick_BackQuest, (int)UIPartsCommonBack.category.QUEST_TOP );                
			}
		} else {
			commonBack.ForceSetButtonFunc( OnClick_BackQuest, (int)UIPartsCommonBack.category.STORY_STAGE_SELECT );
		}

        //戻るボタンから無理矢理
        foreach (Transform elm in commonBack.RootButton)
        {
			// The first active child wins; if none is active, buttonBack keeps its previous value.
			if (elm.gameObject.activeInHierarchy) {
				buttonBack = elm.GetComponent<UIButtonTween>();
				break;
			}
        }

        // Input is enabled before the field texture and auto-mode materials finish loading.
        SetButtonActive(true, true, true);

        yield return RsUtil.StartCoroutineSafe( this, SetBackground() );


        // Each of the three loads increments the counter in its callback, and the loop below waits
        // until all three have arrived.
        int finishLoadedNum = 0;

        string path1 = "UIParts/Quest/Quest_BG_Battle_AutoMode";
        string path2 = "UIParts/Quest/QuestUI01_Obi_Auto_Inactive";
        string path3 = "UIParts/Quest/QuestUI01_ObiInner_Auto_Inactive";

        // load 01
        RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync( path1, (Material x) => {
            foreach (var _tex in textureListAutoMode) {
                _tex.material = x;
            }
            finishLoadedNum++;
        });

        // load 02
        RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync( path2, (Material x) => {
            foreach (var _tex in textureListObiAutoMode) {
                _tex.material = x;
            }
            finishLoadedNum++;
        });

        // load 03
        RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync( path3, (Material x) => {
            foreach (var _tex in textureListObiInnerAutoMode) {
                _tex.material = x;
            }
            finishLoadedNum++;
        });

        while (finishLoadedNum < 3) {
            yield return null;
        }
        RsUtil.Call(callback);

    }

    /// <summary>
    /// Preloads the clear and accept sounds used by the clear flows.
    /// </summary>
    void AddSeCache()
    {
        SoundManager.SeAddAudioClipCache( SoundManager.SE_ID._quest_clear );
        SoundManager.SeAddAudioClipCache( SoundManager.SE_ID._ACCEPT );
    }
    /// <summary>
    /// Creates a fresh, inactive clear animation under frontAnimParent and keeps it for
    /// co_DispQuestClear; each call creates another instance.
    /// </summary>
    void CacheClear()
    {
        var _anim = RsGUIManager.CreateUI("Animation/UIAnimationQuestClear", frontAnimParent).GetComponent<UIAnimationQuestClear>();
        _anim.gameObject.SetActive( false );
        animationQuestClear = _anim;
    }

	public void SaveForRaid()
	{
		var instance = RsSingleton<BattleManager>.Instance;
        // Skipped when there is no BattleManager and for mine and door quests.
        if (instance == null || instance.questType == BattleManager.QUEST_TYPE.MINE || instance.questType == BattleManager.QUEST_TYPE.DOOR)
        {
			// ミネバトルは保存しない
			return;
		}

        // Stores the displayed completion truncated to int, e.g. 87.9 is saved as 87.
        masterDataManager.questWork.SelectMissionProgress = (int)m_preComp;
	}

    #endregion


}
