/*
 * A Unity screen that shows the battle HUD for the tutorial quest. TutorialBattleManager drives it
 * by calling InitUI and then InitUI_APIAfter, and afterwards calls the public setters and
 * coroutines for mana, rank, experience, AP, BP, completion rate, background color and the clear
 * effect. The last shown value of each gauge lives in the m_pre* fields. The setters and the
 * recovery coroutines read these as their starting point, so every update must go through them.
 * Many iTween tweens name their "onupdate" and "oncomplete" callbacks as method-name strings, so
 * renaming those private methods silently stops the callbacks. Button input flows through
 * SetButtonActive and the IsActionTap, IsAutoBtn and IsOtherBtn setters, which enable or disable
 * colliders and tweens together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenTutorialQuestBattle : UIScreen
{
	#region メンバ変数

	/// <summary>
	/// IsOtherBtn enables and disables this button together with buttonRaidList, so it follows the
	/// same rules as the other non-tap buttons.
	/// </summary>
	[SerializeField]
	UIButtonTween footerButton = null;
	[SerializeField] GameObject contDownObj = null;
	/// <summary>
	/// OnAwake hides this full-screen texture. SetBlack shows it at alpha 1, and SetBlackOut tweens
	/// its alpha back to 0.
	/// </summary>
	[SerializeField] UITexture effectBarrier = null;

	[SerializeField] public UIPanel panelBg;
	[SerializeField] UITexture baseBackGround;
	/// <summary>
	/// When a background tile's local x reaches X_MIN or less, OnUpdate and updateBG move it to
	/// X_BASE minus the overshoot. That is a jump of X_BASE - X_MIN = 1920 units, so two tiles keep
	/// their spacing. X_BASE is also the starting x of the second tile and the exit x of the story
	/// mission banner.
	/// </summary>
	const float X_BASE = 640;
	const float X_MIN = -1280;
	/// <summary>
	/// Both loop textures always receive the same texture, color and height, and they scroll at the
	/// same speed. Code that changes one of them should change the other too.
	/// </summary>
	[SerializeField] UITexture loopBackGround1;
	[SerializeField] UITexture loopBackGround2;
	/// <summary>
	/// エフェクト置き場
	/// </summary>
	[SerializeField] public GameObject frontAnimParent;
	/// <summary>
	/// クエスト情報（他クエストと共通）
	/// </summary>
	[SerializeField] public EffectQuestInformation questInfo;

	// ストーリー
	[SerializeField] GameObject storyMissionInfo;
	/// <summary>
	/// StartStoryGoalAnimation fills this label from the current story mission's BlinkMessage
	/// before the banner slides in.
	/// </summary>
	[SerializeField] UILabel storyBlinkText;

	[Header("ヘッダー")]
	/// <summary>
	/// ヘッダートランジション
	/// </summary>
	[SerializeField] UITransition transitionHeader = null;
	[SerializeField]
	Transform objHeader;
	/// <summary>
	/// レイド・冒険の書親
	/// </summary>
	public	GameObject					raidAdventParent;
	/// <summary>
	/// レイド・冒険の書親の開閉コンポジット
	/// </summary>
	public	UICompositeToggle			toggleRaidInfo;
	/// <summary>
	/// SetUIRaidInfo sets the frame width to 196 for the small layout (rare raid only, or area raid
	/// only) and to 310 when both the area raid and the rare raid are shown.
	/// </summary>
	[SerializeField] UISprite Sprite_RaidFrame;
	[SerializeField] GameObject Go_AreaRaid;
	[SerializeField] GameObject Go_RareRaid;
	[SerializeField] GameObject Go_RaidCompIcon;
	/// <summary>
	/// The four raid labels start at alpha 0 when their banner is active. The NoAppear/Appear tween
	/// pairs then fade them in and out in a loop that alternates between the two labels.
	/// </summary>
	[SerializeField] UILabel Label_AreaRaidAppear;
	[SerializeField] UILabel Label_AreaRaidNoAppear;
	[SerializeField] UILabel Label_RareRaidAppear;
	[SerializeField] UILabel Label_RareRaidNoAppear;
	/// <summary>
	/// 討伐任務とエリア報酬親オブジェクト
	/// </summary>
	public	GameObject					subdueMissionAndAreaClearParent;
	/// <summary>
	/// エリア報酬オブジェクト
	/// </summary>
	public	GameObject					areaClearReward;
	/// <summary>
	/// エリア報酬の文字
	/// </summary>
	public	UILabel						labelClearReward;
	/// <summary>
	/// 討伐ミッションステータスオブジェクト
	/// </summary>
	public	GameObject					subdueMissionStatus;
	/// <summary>
	/// 討伐数の文字
	/// </summary>
	public	UILabel						labelSubdueNum;
	/// <summary>
	/// 討伐任務の文字
	/// </summary>
	public	UILabel						labelSubdueMission;
	/// <summary>
	/// 討伐報酬の文字
	/// </summary>
	public	UILabel						labelSubdueReward;
	/// <summary>
	///所持Mana文字列
	/// </summary>
	public	UILabel						labelMana;
	/// <summary>
	/// 加算Mana表示用
	/// </summary>
	public	List<UIFloatedWidget>		floatManaList;
	/// <summary>
	/// 内部保持用Mana
	/// </summary>
	int m_preMana;	
	
	/// <summary>
	/// ボスHP
	/// </summary>
	public UILabel labelBossHp;

	/// <summary>
	/// イベント別のUI
	/// </summary>
	UIPartsEventQuestBase EventUI = null;
			// Fullmoon
			UIPartsEventFullMoonQuest m_EventFullmoon = null;

			// Joker
			UIPartsEventJokerQuest m_EventJoker = null;
			
			// Mine
			UIPartsEventMineQuest m_EventMine = null;
			
			// Errand
			UIPartsEventErrandRodoriQuest m_EventErrandRodori = null;
	
			// Door
			UIPartsEventDoorQuest m_EventDoorQuest = null;
			// MtalRash
			UIPartsEventMetalRash m_EventMetalRash = null;
		
	/// <summary>
	/// ランク制限情報オブジェクト
	/// </summary>
	[SerializeField] GameObject rankLimitObject = null;

	/// <summary>
	/// Mana背景ゲージ
	/// </summary>
	[SerializeField] UISprite spriteManaBase = null;

	/// <summary>
	/// The footer transition and its root transform. ShowUI and HideUI drive the transition, and
	/// InitEventUI passes the transform to the event parts for placement.
	/// </summary>
	[Header("フッター")]
	[SerializeField] UITransition transitionFooter = null;
	[SerializeField] Transform objFooter = null;

	/// <summary>
	/// マーキー
	/// </summary>
	[SerializeField] GameObject marqueeObj = null;
	/// <summary>
	/// SetMarquee fills the text list, and StartMarqee restarts the scroll only while marqueeObj is
	/// active in the hierarchy.
	/// </summary>
	[SerializeField] UIScrollStringFont marquee = null;

	/// <summary>
	/// クエストクリア演出：限定レイドクリア用
	/// </summary>
	UIAnimationQuestClear animationQuestClear;

	/// <summary>
	/// ステージトグル
	/// </summary>
	public UICompositeToggle stageToggle;
	/// <summary>
	/// クエストステージ名
	/// </summary>
	public UILabel					labelWorldStageName;
	public UILabel					labelStoryStageName;
	public UILabel					labelStoryMissionName;

	UIPartsCommonBack commonBack;
	/// <summary>
	/// クエストフッター
	/// </summary>
	[SerializeField] UIPanel footer;

	/// <summary>
	/// 討伐率バー
	/// </summary>
	public UIBar barComp;
	/// <summary>
	/// 討伐率文字
	/// </summary>
	public UILabel labelComp;
	/// <summary>
	/// 内部保持用討伐率
	/// </summary>
	float m_preComp;

	/// <summary>
	/// プレイヤーランク文字
	/// </summary>
	public UILabel labelRnak;

	/// <summary>
	/// プレイヤーの経験値バー
	/// </summary>
	public UIBar barExp;

	/// <summary>
	/// 加算経験値数
	/// </summary>
	public UIFloatedWidget floatExpObj;

	/// <summary>
	/// AP ゲージ
	/// </summary>
	public	UIProgressBar	apBar;
	/// <summary>
	/// AP回復時のゲージバー
	/// </summary>
	[SerializeField]
	UIProgressBar apBarRecovery;
	/// <summary>
	/// During AP recovery this particle is kept off for the first 0.2 seconds. It is then moved
	/// along the bar to the tip of the current AP value by SetAPBarRecovery.
	/// </summary>
	[SerializeField]
	ParticleSystem particleRecoveryApBar;
	[SerializeField]
	UICompositeToggle toggleApRecovery;
	[SerializeField]
	UICanvasWidgetBase canvasRecovery;
	/// <summary>
	/// 回復量の表示ラベル
	/// </summary>
	[SerializeField]
	TMPro.TextMeshPro labelRecovery;
	/// <summary>
	/// 回復量の表示ラベル（背面）
	/// </summary>
	[SerializeField]
	UILabel labelRecovery2;
	/// <summary>
	/// BP ゲージ
	/// </summary>
	public	UIProgressBar	bpBar;
	/// <summary>
	/// BP回復時のゲージバー
	/// </summary>
	[SerializeField]
	UIProgressBar bpBarRecovery;
	[SerializeField]
	ParticleSystem particleRecoveryBpBar;
	[SerializeField]
	UICompositeToggle toggleBpRecovery;
	[SerializeField]
	UICanvasWidgetBase canvasRecoveryBp;
	/// <summary>
	/// 回復量の表示ラベル
	/// </summary>
	[SerializeField]
	TMPro.TextMeshPro labelRecoveryBp;
	/// <summary>
	/// 回復量の表示ラベル（背面）
	/// </summary>
	[SerializeField]
	UILabel labelRecoveryBp2;
	
	/// <summary>
	/// APラベル
	/// </summary>
	public	UILabel	labelAP;

	/// <summary>
	/// BPラベル
	/// </summary>
	public	UILabel	labelBP;

	//auto
	public	UITexture	texAutoBG;
	public	UISprite	spriteAuto;

	//raid
	public	UICompositeToggle	raidButtonToggle;
	/// <summary>
	/// フリーBPでレイドボス出現残数
	/// </summary>
	public UILabel labelFreeBpRaidbossCnt;

	//ギルドボタン
	public UIPartsQuestGuildButton guildButton;

	/// <summary>
	///カード出現演出親
	/// </summary>
	public GameObject cardPop;

	/// <summary>
	/// カード出現演出用の遠近状態表示用状態
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleMiddleResult = null;

	/// <summary>
	/// 遠近演出用のアニメーター
	/// </summary>
	[SerializeField]
	private AnimationTransformController controllerApBp = null;

	/// <summary>
	/// 演出が遠方から来る場合のApアイコンのゲームオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject goApFarShow = null;
	
	/// <summary>
	/// 演出が近い場合の置いておくための遠方に表示するゲームオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject goAPFarHide = null;
	
	/// <summary>
	/// 演出が遠方から来る場合のApアイコンのゲームオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject goBpFarShow = null;
	
	/// <summary>
	/// 演出が近い場合の置いておくための遠方に表示するゲームオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject goBPFarHide = null;

	/// <summary>
	/// AutoModeに切り替えて置くテクスチャのリスト
	/// </summary>
	[SerializeField]
	private List<UITexture> textureListAutoMode = null;

	/// <summary>
	/// AutoModeに合わせて設定する帯テクスチャのリスト
	/// </summary>
	[SerializeField]
	private List<UITexture> textureListObiAutoMode = null;

	/// <summary>
	/// AutoModeに合わせて設定する帯テクスチャのリスト
	/// </summary>
	[SerializeField]
	private List<UITexture> textureListObiInnerAutoMode = null;

	/// <summary>
	/// Every use of partsBossBattle is null-checked, so a screen without the boss battle part
	/// simply skips the boss HP and boss UI calls.
	/// </summary>
	[SerializeField]
	[Header("ボスバトル")]
	public UIPartsQuestBossBattle partsBossBattle = null;

	#endregion

	#region 変数

	/// <summary>
	/// ステータスゲージ・ラベル遅延表記用ディレイ時間
	/// </summary>
	static readonly float DELAY_AP_BP_CHR = 1f;

	//AP
	int m_preAP;

	//BP
	int m_preBp;

	//背景
	Vector3 m_bgPos1;
	/// <summary>
	/// m_bgPos1 and m_bgPos2 hold the scroll positions of the two loop tiles. OnUpdate advances
	/// them, while updateBG offsets from them without storing the result.
	/// </summary>
	Vector3 m_bgPos2;
	/// <summary>
	/// Scroll velocity in local units per second. InitUI sets it to -20 on x, so the tiles drift
	/// left by 20 units each second while scrolling is on.
	/// </summary>
	Vector3 m_vMov;
	/// <summary>
	/// OnUpdate moves the background only while this flag is true. InitUI clears it, and outside
	/// code turns it on through IsScroll.
	/// </summary>
	bool m_isScroll;

	/// <summary>
	/// 選択中エリアのレイド進捗
	/// </summary>
	uRaidbossProgressData m_raidbossProgressData;

	/// <summary>
	/// Mana背景ゲージの初期幅
	/// </summary>
	float SPRITE_MANA_BG_WIDTH;

	//ランク
	int nowRank;
	/// <summary>
	/// Init seeds prevRank from the player's level, so the first SetRank with the same level shows
	/// no scale pop. Only a real change triggers the pop.
	/// </summary>
	int prevRank;

	//ループSE
	uint uniqLoopSeId;

	bool orgAutoMode;
	bool orgRaidMode;

	int prevFreeBpCount;

	/// <summary>
	/// Holds the callback of a timed ChangeBackGroundColor until completeBackGroundColor runs it
	/// once and clears it.
	/// </summary>
	Action m_cbChangeBackGroundColor;

	//クエストクリア演出
	int m_clearType;
	/// <summary>
	/// StartQuestClearEffect sets m_clearType and m_questName together. co_DispQuestClear then
	/// passes both to the clear animation.
	/// </summary>
	string m_questName;

	/// <summary>
	/// Set in InitUI when the mission progress is at least 100, and read through IsAlreadyCleared.
	/// </summary>
	bool isAlreadyCleared;

	#endregion


	#region プロパティ
	public	int		Mana
	{
		get { return m_preMana; }
		// Assigning Mana goes through SetMana, so the label and the background gauge width update
		// as well as the stored value.
		set { SetMana( value ); }
	}

	public	float	PreComp
	{
		get { return m_preComp; }
		// Unlike Mana, this setter only stores the rate. The label and bar keep their old values
		// until SetComp or AddComp runs.
		set { m_preComp = value; }
	}

	public	bool	IsScroll
	{
		get { return m_isScroll; }
		set { m_isScroll = value; }
	}

	public	bool	IsAlreadyCleared
	{
		get { return isAlreadyCleared; }
	}

	#endregion

	#region 初期化
	protected override void OnAwake()
	{
		base.OnAwake ();

		// The black barrier starts hidden, and only SetBlack turns it back on.
		effectBarrier.gameObject.SetActive (false);
	}

	protected override void OnStart() {
		base.OnStart();


		// The mana background's width from the scene is captured once here. SetMana adds the text
		// width to this base, so SetMana calls made before OnStart compute from 0.
		SPRITE_MANA_BG_WIDTH = spriteManaBase.width;

		// Lets the touch object receive clicks even while the UI click block is active, so the tap
		// area stays usable during blocking transitions.
		touchObject.IsIgnoreClickBlock = true;
	}
	#endregion

	#region プレイヤー入力可能状態	

	/// <summary>
	/// 画面タッチによるアクションボタン。押しっぱなしで連打回数増大
	/// </summary>
	public bool IsActionTap {
		get { return m_isActionTap; }
		set { 
			// The collider of the tap area is switched only while the tap area is active in the
			// hierarchy. objTouch is switched every time, so it follows the flag even when the tap
			// area is hidden.
			m_isActionTap = value;
			if(buttonTapArea.gameObject.activeInHierarchy) {
				buttonTapArea.GetComponent<Collider>().enabled = value;
			}
			this.objTouch.SetActive(value);
		}
	}

	/// <summary>
	/// 自動プレイ状態ボタン
	/// </summary>
	public bool IsAutoBtn {
		get { return m_isAutoBtn; }
		set { 
			m_isAutoBtn = value;
			// The auto button's state and tint change only when the battle manager reports auto
			// attack as available. Otherwise only the flag is stored.
			if(TutorialBattleManager.Instance.IsAutoAttack) {
				UISupporter.SetEnableButtonTween(buttonAutoActive, m_isAutoBtn);
				if(isApplyButtonViewForStatus) {
					this.buttonAutoActive.GetComponent<UISprite>().color = value ? Color.white : Color.gray;
				}
			}
		}
	}

	/// <summary>
	/// その他ボタン
	/// </summary>
	public bool IsOtherBtn {
		get { return m_isOtherBtn; }
		set { 
			m_isOtherBtn = value; 
			// The visual toggle and the tinting run only when isApplyButtonViewForStatus is true.
			// The button tweens are enabled or disabled in every case.
			if(isApplyButtonViewForStatus) {
				this.raidButtonToggle.booleanValue = value;
			}
			UISupporter.SetEnableButtonTween(this.buttonRaidList, value);
			UISupporter.SetEnableButtonTween(this.footerButton, value);
			if(buttonBack != null) {
				if(isApplyButtonViewForStatus) {
					this.buttonBack.GetComponent<UISprite>().color = value ? Color.white : Color.gray;
				}
				UISupporter.SetEnableButtonTween(this.buttonBack, value);
			} 
		}
	}

	/// <summary>
	/// Backing flags for the three input properties. The OnClick_* handlers read these flags, not
	/// the colliders, to decide whether a press counts.
	/// </summary>
	private bool m_isActionTap = false,
				 m_isAutoBtn   = false,
				 m_isOtherBtn  = false;

	/// <summary>
	/// When false, the input setters change only whether buttons respond, not their tint or the
	/// raid toggle. The field defaults to false.
	/// </summary>
	public bool isApplyButtonViewForStatus = false;


	/// <summary>
	/// ボタン管理
	/// </summary>
	/// <param name="_isTap">Is tap.</param>
	/// <param name="_isAuto">Is auto.</param>
	/// <param name="_isOther">Is other.</param>
	public void SetButtonActive( bool _isTap, bool _isAuto = false, bool _isOther = false ) {
		LogHelper.Log(">@>@>@>@> >@>@>@>@> SetButtonActive - questState : " + TutorialBattleManager.Instance.questState);

		// Calls made before the battle manager finishes initializing are dropped completely. This
		// is why InitUI also assigns the three properties directly before calling this method.
		if(!TutorialBattleManager.Instance.IsEndInitialize) {
			return;
		}
		
		LogHelper.Log(">@>@>@>@> >@>@>@>@> SetButtonActive : " + _isTap + " : " + _isAuto + " : " + _isOther);
		
		IsActionTap = _isTap;
		IsAutoBtn = _isAuto;
		IsOtherBtn = _isOther;
	}


	/// <summary>
	/// button制御（ボタンの入力可/不可の状態を引数で設定できる）
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	private void SetEnableButtonTween(UIButtonTween button, bool isEnable) {
		// This is null-safe: a null button is skipped. Both the tween component and its
		// BoxCollider are switched, so a disabled button neither animates nor receives hits.
		if(button != null) {
			button.enabled = isEnable;
		}
		var collider = button != null ? button.GetComponent<BoxCollider>() : null;
		if(collider != null) {
			collider.enabled = isEnable;
		}
	}

	/// <summary>
	/// タップエリア以外のボタンを押せなくする
	/// </summary>
	public void DisableAllButton() {
		// Only the buttons listed in buttonList are affected. The tap area, which is not in that
		// list, keeps its state.
		foreach(UIButtonTween button in this.buttonList) {
			this.SetEnableButtonTween(button, false);
		}
	}

	/// <summary>
	/// タップエリア以外のボタンを押せるようにする
	/// </summary>
	public void EnableAllButton() {
		foreach(UIButtonTween button in this.buttonList) {
			this.SetEnableButtonTween(button, true);
		}
	}
	#endregion

	#region UI設定
	protected override IEnumerator Init() {
		//ランク取得
		if (masterDataManager.Instance.UserStatus != null &&
		    masterDataManager.Instance.UserStatus.playerInfo != null) {
			// The previous rank comes from the player's level only when both the user status and
			// the player info exist. Otherwise it stays 0, so the first SetRank will pop.
			this.prevRank = masterDataManager.Instance.UserStatus.playerInfo.level;
		}

		var type = UISupporter.GetCampaignType();
		// A quest-experience campaign shows the campaign group with the toggle false, and a
		// quest-money campaign shows it with the toggle true. Any other campaign type hides the
		// group.
		switch (type) {
		case uCampaignData.eType.QuestExp:
			this.toggleCampaginParent.gameObject.SetActive(true);
			this.toggleCampagin.booleanValue = false;
			break;
		case uCampaignData.eType.QuestMoney:
			this.toggleCampaginParent.gameObject.SetActive(true);
			this.toggleCampagin.booleanValue = true;
			break;
		default:
			this.toggleCampaginParent.gameObject.SetActive(false);
			break;
		}

		yield break;
	}

	public IEnumerator PlayApToPlayer() {
		//ゲージ遅延アニメーションを実行する
		this.controllerApBp.AnimationSequence();
		// The caller waits DELAY_AP_BP_CHR (one second) after starting the animation sequence
		// before it updates the gauges. PlayBpToPlayer does exactly the same.
		yield return new WaitForSeconds(DELAY_AP_BP_CHR);
		yield break;
	}

	public IEnumerator PlayBpToPlayer() {
		//ゲージ遅延アニメーションを実行する
		this.controllerApBp.AnimationSequence();
		yield return new WaitForSeconds(DELAY_AP_BP_CHR);
		yield break;
	}

	public void PostProcApPlayer() {
		// Hides the far-side AP placeholder once the AP effect has reached the player. MoveCardPop
		// hides the same object when it starts an AP_FAR effect.
		this.goAPFarHide.SetActive(false);
	}

	public void PostProcBpPlayer() {
		this.goBPFarHide.SetActive(false);
	}

	//イベントUIを初期化
	void InitEventUI(){

		// The AP recovery toggle is reset before the event parts are created, so no recovery
		// overlay is left over from an earlier state.
		this.toggleApRecovery.booleanValue = false;

		// Each event quest type creates its own parts prefab under this screen and stores it both
		// in its typed field and in EventUI. GetBackTexturePath and the event-specific helpers
		// rely on these fields. MINE_BEFORE and any unlisted type create nothing, so EventUI stays
		// null for them.
		switch (TutorialBattleManager.Instance.questType) {
				case TutorialBattleManager.QUEST_TYPE.FULLMOON:

						m_EventFullmoon = RsGUIManager.CreateUI<UIPartsEventFullMoonQuest>(@"FullMoon/UIPartsEventFullMoonQuest", base.gameObject);

						m_EventFullmoon.SetHeader(objHeader);
						m_EventFullmoon.SetFooter(objFooter);

						//クエスト報酬UI
						UIFullMoon.SetReward(m_EventFullmoon.rewardList);

						this.EventUI = m_EventFullmoon;
						break;

				case TutorialBattleManager.QUEST_TYPE.MINE:

						m_EventMine = RsGUIManager.CreateUI<UIPartsEventMineQuest>("Mine/UIPartsEventMineQuest", base.gameObject);

						m_EventMine.SetHeader(objHeader);
						m_EventMine.SetFooter(objFooter);

						m_EventMine.HeaderUI.Initialize ();
						this.EventUI = m_EventMine;
						break;
				
				case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:
				
						break;

				case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:
				
						m_EventJoker = RsGUIManager.CreateUI<UIPartsEventJokerQuest>(@"Jokerhouse/UIPartsEventJokerQuest", base.gameObject);

						// For the Joker house, the area clear reward of the selected area is
						// loaded as an icon into the event part's reward texture.
						ExtendRewardData extendJoker = UISupporter.GetWorldAreaClearReward(masterDataManager.questWork.SelectAreaId);
						AssetSupport.LoadIconAsync(
							m_EventJoker.texJokerReward,
							extendJoker.AssetCategoryId,
							extendJoker.AssetValue, 0, true);

						this.EventUI = m_EventJoker;
						break;
				case TutorialBattleManager.QUEST_TYPE.ERRAND:
						m_EventErrandRodori = RsGUIManager.CreateUI<UIPartsEventErrandRodoriQuest>("UIPartsErrandRodoriQuest", base.gameObject);

						m_EventErrandRodori.SetHeader(objHeader);
						m_EventErrandRodori.SetFooter(objFooter);

						this.EventUI = m_EventErrandRodori;
						break;
				
				case TutorialBattleManager.QUEST_TYPE.DOOR:

						m_EventDoorQuest = RsGUIManager.CreateUI<UIPartsEventDoorQuest>("UIPartsDoorQuest", base.gameObject);

						m_EventDoorQuest.SetHeader(objHeader);
						m_EventDoorQuest.SetFooter(objFooter);
						m_EventDoorQuest.SetPoint(masterDataManager.Instance.DoorQuest.worldStatus.point);
						m_EventDoorQuest.SetPointTmp(masterDataManager.questWork.DoorPointTmpUIPoint);

						this.EventUI = m_EventDoorQuest;
						break;
		}
	}
	/// <summary>
	/// 破棄時
	/// </summary>
	protected override void OnDestroy() {
		// The looping AP/BP bar sounds are stopped before the screen goes away, so a recovery cut
		// short does not leave them playing.
		this.StopLoopSe();

		base.OnDestroy();
	}

	/// <summary>
	/// ユーアップデート
	/// </summary>
	protected override void OnUpdate() {
		// Both positions advance by m_vMov times the frame time. At -20 units per second and 0.05
		// seconds per frame, each x drops by 1 unit per frame.
		if( m_isScroll ) {
			m_bgPos1 += m_vMov * Time.deltaTime;
			m_bgPos2 += m_vMov * Time.deltaTime;
			// Example: x = -1281 wraps to 640 - (-1280 + 1281) = 639. The y is reset to 568, the
			// same height InitUI uses.
			if( m_bgPos1.x <= X_MIN ) {
				m_bgPos1 = new Vector3( X_BASE - (X_MIN - m_bgPos1.x), 568, 0 );
			}
			if( m_bgPos2.x <= X_MIN ) {
				m_bgPos2 = new Vector3( X_BASE - (X_MIN - m_bgPos2.x), 568, 0 );
			}
			loopBackGround1.transform.localPosition = m_bgPos1;
			loopBackGround2.transform.localPosition = m_bgPos2;
		}
	}


	/// <summary>
	///　マーキー文設定
	/// </summary>
	void SetMarquee() {
		List<string> textList = new List<string>();
		// Only FULLMOON and METAL_RUSH read the marquee texts. Every other type keeps an empty
		// list and ends up with the marquee hidden.
		switch (TutorialBattleManager.Instance.questType) {
			case TutorialBattleManager.QUEST_TYPE.FULLMOON:
			case TutorialBattleManager.QUEST_TYPE.METAL_RUSH:
				APIResponseUserMarquee marqueeData = masterDataManager.Instance.UserMarquee;
				if(marqueeData != null) {
					textList = marqueeData.MarqueeTextList;
				}
				break;
			default : 
				break;
		}
		
		// An empty list, or no marquee data at all, hides the marquee object. StartMarqee then
		// does nothing, because it checks activeInHierarchy.
		if(textList.Count <= 0) {
			marqueeObj.SetActive( false );
		}
		else {
			marqueeObj.SetActive( true );

			marquee.SetTextList(textList);
		}
	}


	void StartMarqee() {
		// Restarting is skipped while the marquee is hidden, so it is safe to call after
		// SetMarquee has turned it off.
		if( !marqueeObj.activeInHierarchy ) {
			return;
		}
		
		marquee.ReStart();
	}

	/// <summary>
	/// バナーを表示させる
	/// </summary>
	void SetUIRaidInfo() {
		bool isEventRaidDual = false;
		int uDTableRaidCount = 0;
		int uDTableRaidRareCount = 0;
		uRaidbossListData raidbossListData = null;
		// The owned raid counts default to 0 when the raid list is missing or a list is null. A
		// count of 0 later shows the "no appear" label in place of the blinking pair.
		if (masterDataManager.Instance.UserRaidbossList != null) {
			raidbossListData = masterDataManager.Instance.UserRaidbossList.raidbossList;
			uDTableRaidCount = (raidbossListData.areaRaidList.ownerRaidboss == null) ? 0 : raidbossListData.areaRaidList.ownerRaidboss.Count;
			uDTableRaidRareCount = (raidbossListData.rareRaidList.ownerRaidboss == null) ? 0 : raidbossListData.rareRaidList.ownerRaidboss.Count;
		}

		//ワールドクエスト
		if (TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.WORLD)
		{
			// World quests open the raid and adventure panel by default. The steps below may close
			// it again when there is neither an area raid nor an open rare raid.
			this.raidAdventParent.SetActive(true);
			this.toggleRaidInfo.booleanValue = true;

			//レイド処理
			{
				// A missing SelectAreaData is treated like a displayData2 of 0, which means the
				// area has no raid.
				int paramRaidID = (masterDataManager.questWork.SelectAreaData != null) ? masterDataManager.questWork.SelectAreaData.displayData2 : 0;
				// Raid data is looked up only when area data exists. paramRaidID comes from
				// displayData2, so an ID without matching raid data leaves raidbossData null while
				// the area raid banner is still shown.
				RaidbossData raidbossData = null;
				if (masterDataManager.questWork.SelectAreaData != null)
				{
					raidbossData = masterDataManager.Instance.GetRaidbossData(paramRaidID);
				}

				//パラメーターが0のときは、出現エリアレイドなし
				if (paramRaidID == 0)
				{
					// An ID of 0 hides the area raid banner. Because the later blink block checks
					// activeInHierarchy, it then skips the area labels.
					Go_AreaRaid.SetActive(false);
				}
				else
				{
					// When paramRaidID is not zero but no raid data is found, raidbossData is null
					// and the log shows "null".
					LogHelper.Log("dev_log @@@@@ RaidbossId : " + ((raidbossData != null) ? (object)raidbossData.RaidbossId : "null"));
					
					Go_AreaRaid.SetActive(true);
				}

				//レイドの進捗
				//各レイドの進捗データの取得
				List<uRaidbossProgressData> uraidbossProgressDataList = null;
				if (masterDataManager.Instance.UserRaidbossProgress != null)
				{
					uraidbossProgressDataList = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
				}

				// The progress is cleared before each search, so an area without a raid, or
				// without matching progress, leaves it null. SetUISubdueMissionAndAreaClear then
				// hides its panel.
				m_raidbossProgressData = null;

				// This is a linear search for the first progress entry whose raidbossId equals the
				// raid's ID. Later duplicates are ignored.
				if (paramRaidID != 0 && raidbossData != null && uraidbossProgressDataList != null)
				{
					foreach (uRaidbossProgressData p in uraidbossProgressDataList)
					{
						if (p.raidbossId == raidbossData.RaidbossId)
						{
							m_raidbossProgressData = p;
							break;
						}
					}
				}

				//レア依頼
				bool isRareRaidClose = this.IsRareRaidClose();

				// While this sub-tutorial is booting, the rare raid is treated as closed whatever
				// the event times say.
				if(TutorialManager.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT)) {
					isRareRaidClose = true;
				}

				// With the rare raid open: if there is no area raid, the frame shrinks to 196 and
				// the rare banner moves to x -17. If there is an area raid, the frame widens to
				// 310 to fit both banners.
				if (!isRareRaidClose)
				{
					this.Go_RareRaid.SetActive(true);

					//レイド挑戦ボタンが無ければ
					if(paramRaidID == 0)
					{
						//レア依頼（小）
						Sprite_RaidFrame.width = 196;
						RsUtil.SetLocalPosX(Go_RareRaid.transform, -17f);
					}
					else
					{
						//レア依頼（大）
						Sprite_RaidFrame.width = 310;
					}
				}
				else
				{
					//レア依頼終了
					this.Go_RareRaid.SetActive(false);

					//表示できるレイドが無い
					if (paramRaidID == 0)
					{
						//レイド・冒険の書閉じておく
						raidAdventParent.SetActive(true);
						// With neither raid to show, the panel stays active but its toggle is
						// closed.
						toggleRaidInfo.booleanValue = false;
					}
					else
					{
						//レア依頼（小）
						Sprite_RaidFrame.width = 196;
						RsUtil.SetLocalPosX(Go_RareRaid.transform, -17f);
					}
				}
			}
		}
		//フルムーンなど
		else if (TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.FULLMOON ||
				TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.ERRAND ||
				TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.MINE_BEFORE )
		{
			// Full moon, errand and before-mine quests never show an area raid. The panel opens
			// only if the rare raid is open.
			this.raidAdventParent.SetActive(true);

			//エリアレイドは無し
			this.Go_AreaRaid.SetActive(false);
			//レア依頼（小）
			Sprite_RaidFrame.width = 196;

			//レア依頼
			bool isRareRaidClose = this.IsRareRaidClose();
			
			if (!isRareRaidClose)
			{
				//レア依頼開いておく
				this.toggleRaidInfo.booleanValue = true;

				this.Go_RareRaid.SetActive(true);

				RsUtil.SetLocalPosX(Go_RareRaid.transform, -17f);
			}
			else
			{
				//レイド・冒険の書閉じておく
				this.toggleRaidInfo.booleanValue = false;
			}
		}
		//マイン以外
		else if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.MINE ||
				TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.DOOR ||
				TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.JOKERHOUSE)
		{
			// Mine, door and Joker house quests keep the panel active but closed. Any type not
			// handled above hides it completely.
			this.raidAdventParent.SetActive(true);
			//レイド・冒険の書閉じておく
			this.toggleRaidInfo.booleanValue = false;
		}
		else
		{
			//レイド非表示
			this.raidAdventParent.SetActive(false);
		}

		// The blink pair starts only when there is at least one owned raid. The NoAppear label
		// fades in after 0.2 seconds and the Appear label after 1.7 seconds. Each cycle is 0.7 +
		// 0.2 + 0.7 + 1.2 = 2.8 seconds, so NoAppear is visible from about 0.2 to 1.6 seconds and
		// Appear from about 1.7 to 3.1 seconds, repeating.
		if(Go_AreaRaid.activeInHierarchy)
		{
			Label_AreaRaidAppear.alpha = 0;
			Label_AreaRaidNoAppear.alpha = 0;
			if(uDTableRaidCount > 0)
			{
				AreaRaidNoAppear(1f, 0.7f, 0.2f);
				AreaRaidAppear(1, 0.7f, 1.7f);
			}
			else
			{
				Label_AreaRaidNoAppear.alpha = 1;
			}
		}
		
		if(Go_RareRaid.activeInHierarchy)
		{
			Label_RareRaidAppear.alpha = 0;
			Label_RareRaidNoAppear.alpha = 0;
			if(uDTableRaidRareCount > 0)
			{
				RareRaidNoAppear(1f, 0.7f, 0.2f);
				RareRaidAppear(1, 0.7f, 1.7f);
			}
			else
			{
				Label_RareRaidNoAppear.alpha = 1;
			}
		}

	}


	private bool IsRareRaidClose()
	{
		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : A");
		// Any missing piece of rare raid data, or a league ID of 0, counts as closed. The log
		// letters mark how far the checks got.
		if (masterDataManager.Instance.RareRaidbossLeagueAssign == null)
		{
			return true;
		}

		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : B");

		if (masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData == null)
		{
			return true;
		}

		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : C");

		if (masterDataManager.Instance.RareRaidbossEventInfo == null)
		{
			return true;
		}
		
		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : D");

		if (masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossLeagueId == 0)
		{
			return true;
		}

		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : E");
		
		if (masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent == null)
		{
			return true;
		}

		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : F");

		// DateTime.Parse reads the event times as local times, and they are compared with
		// DateTime.Now, so the server strings must parse in the device's culture and time zone.
		System.DateTime startTime = System.DateTime.Parse(masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.startTime);
		System.DateTime endTime = System.DateTime.Parse(masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.endTime);
		System.DateTime closeTime = System.DateTime.Parse(masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossEvent.closeTime);

		// The raid is open once the start time has passed and the current time is neither after
		// the close time nor between the end time and the close time. With start 10:00, end 12:00
		// and close 13:00, it is open from 10:00 to 12:00 and closed at 12:30 and at 14:00.
		if (!(endTime < System.DateTime.Now && System.DateTime.Now < closeTime) &&
			!(closeTime < System.DateTime.Now) &&
			startTime <= System.DateTime.Now)
		{
			return false;
		}

		LogHelper.Log("dev_log @@@@@ IsRareRaidClose : G");
		
		return true;
	}

	private void AreaRaidNoAppear(float _val, float _time = 0.75f, float _delay = 0)
	{
		// The tween with the same name is stopped first, so each label has at most one fade
		// running. The fade starts from the label's current alpha, not from 0 or 1.
		iTween.StopByName(this.gameObject, "ValueTo_AreaRaidNoAppear");
		iTween.ValueTo(this.gameObject,
						iTween.Hash(
						"name", "ValueTo_AreaRaidNoAppear",
						"from", Label_AreaRaidNoAppear.alpha, 
						 "to", _val,
						 "time", _time, 
						 "delay", _delay, 
						 "onupdate", "OnUpdateAreaRaidNoAppear", 
						 "oncomplete", "OnCompleteAreaRaidNoAppear"
						 )
		);	
	}

	/// <summary>
	/// iTween calls this by name every frame with the interpolated alpha.
	/// </summary>
	void OnUpdateAreaRaidNoAppear(float _a)
	{
		Label_AreaRaidNoAppear.alpha = _a;
	}

	void OnCompleteAreaRaidNoAppear()
	{
		// The loop continues only while the finished alpha lands exactly on 1 or 0. It fades out
		// after 0.2 seconds and back in after 1.2 seconds. An alpha left anywhere else ends the
		// cycle. The other three label pairs follow the same pattern.
		if(Label_AreaRaidNoAppear.alpha == 1f)
		{
			AreaRaidNoAppear(0f, 0.7f, 0.2f);
		}
		else if(Label_AreaRaidNoAppear.alpha == 0f)
		{
			AreaRaidNoAppear(1f, 0.7f, 1.2f);
		}
	}
	
	private void AreaRaidAppear(float _val, float _time = 0.75f, float _delay = 0)
	{
		iTween.StopByName(this.gameObject, "ValueTo_AreaRaidAppear");
		iTween.ValueTo(this.gameObject,
						iTween.Hash(
						"name", "ValueTo_AreaRaidAppear",
						"from", Label_AreaRaidAppear.alpha, 
						 "to", _val,
						 "time", _time, 
						 "delay", _delay, 
						 "onupdate", "OnUpdateAreaRaidAppear", 
						 "oncomplete", "OnCompleteAreaRaidAppear"
						 )
		);	
	}
	
	void OnUpdateAreaRaidAppear(float _a)
	{
		Label_AreaRaidAppear.alpha = _a;
	}

	void OnCompleteAreaRaidAppear()
	{
		if(Label_AreaRaidAppear.alpha == 1f)
		{
			AreaRaidAppear(0f, 0.7f, 0.2f);
		}
		else if(Label_AreaRaidAppear.alpha == 0f)
		{
			AreaRaidAppear(1, 0.7f, 1.2f);
		}
	}

	private void RareRaidNoAppear(float _val, float _time = 0.75f, float _delay = 0)
	{
		iTween.StopByName(this.gameObject, "ValueTo_RareRaidNoAppear");
		iTween.ValueTo(this.gameObject,
						iTween.Hash(
						"name", "ValueTo_RareRaidNoAppear",
						"from", Label_RareRaidNoAppear.alpha, 
						 "to", _val,
						 "time", _time, 
						 "delay", _delay, 
						 "onupdate", "OnUpdateRareRaidNoAppear", 
						 "oncomplete", "OnCompleteRareRaidNoAppear"
						 )
		);	
	}
	
	void OnUpdateRareRaidNoAppear(float _a)
	{
		Label_RareRaidNoAppear.alpha = _a;
	}
	
	void OnCompleteRareRaidNoAppear()
	{
		if(Label_RareRaidNoAppear.alpha == 1f)
		{
			RareRaidNoAppear(0f, 0.7f, 0.2f);
		}
		else if(Label_RareRaidNoAppear.alpha == 0f)
		{
			RareRaidNoAppear(1f, 0.7f, 1.2f);
		}
	}
	
	private void RareRaidAppear(float _val, float _time = 0.75f, float _delay = 0)
	{
		iTween.StopByName(this.gameObject, "ValueTo_RareRaidAppear");
		iTween.ValueTo(this.gameObject,
						iTween.Hash(
						"name", "ValueTo_RareRaidAppear",
						"from", Label_RareRaidAppear.alpha, 
						 "to", _val,
						 "time", _time, 
						 "delay", _delay, 
						 "onupdate", "OnUpdateRareRaidAppear", 
						 "oncomplete", "OnCompleteRareRaidAppear"
						 )
		);	
	}
	
	void OnUpdateRareRaidAppear(float _a)
	{
		Label_RareRaidAppear.alpha = _a;
	}
	
	void OnCompleteRareRaidAppear()
	{
		if(Label_RareRaidAppear.alpha == 1f)
		{
			RareRaidAppear(0f, 0.7f, 0.2f);
		}
		else if(Label_RareRaidAppear.alpha == 0f)
		{
			RareRaidAppear(1, 0.7f, 1.2f);
		}
	}

	/// <summary>
	/// 討伐任務とエリア報酬を表示する
	/// </summary>
	void SetUISubdueMissionAndAreaClear() {

		// This reads m_raidbossProgressData, which only SetUIRaidInfo fills. When it runs before
		// SetUIRaidInfo, the field is still null and the panel is hidden.
		if(TutorialBattleManager.Instance.IsNewAPI()) {
			int raidBossId = 0;
			if(m_raidbossProgressData != null) {
				raidBossId = m_raidbossProgressData.raidbossId;
			}

			if(raidBossId == 0) {
				//討伐任務とエリア報酬を非表示に
				this.subdueMissionAndAreaClearParent.SetActive(false);
			}
			else {
				//選択クエストエリア情報取得
				var userClearReward  = masterDataManager.Instance.GetQuestAreaClearRewardData(masterDataManager.questWork.SelectAreaId);
				//エリア報酬文字列取得する
				var clearRewardText = AssetSupport.GetRewardName(userClearReward.AssetCategoryId, userClearReward.AssetValue);
				
				//レイドとレイドの報酬データを取得
				var raidbossData = masterDataManager.Instance.GetRaidbossData(raidBossId);
				var raidbossName = raidbossData.RaidbossName;
				
				//討伐レイド進捗数
				var winCount = m_raidbossProgressData.winCount;
				//討伐レイドMAX数
				var maxLevel = raidbossData.RaidbossMaxLevel;

				// A finished raid (win count equal to max level) hides the mission status and
				// raises the area reward to y 40. An unfinished one fills in the mission, the
				// reward and a "wins/max" count such as "3/5", and lowers the reward to y -40.
				if(winCount == maxLevel) {
					//完了した場合
					this.subdueMissionStatus.SetActive(false);
					this.areaClearReward.transform.localPosition = new Vector3(0, 40);
				}
				else {
					//未完の場合
					//最終討伐報酬
					var raidbossReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossData.RaidbossId);
					//最終討伐報酬の文字列取得
					var bossRewardText = AssetSupport.GetRewardName(raidbossReward.AssetCategoryId, raidbossReward.AssetValue);

					this.labelSubdueMission.text = raidbossName + "を" + maxLevel.ToString() + "体討伐せよ";
					this.labelSubdueReward.text = "討伐報酬：[ffd400]" + bossRewardText + "[-]";
					this.labelSubdueNum.text = winCount.ToString() + "/" + maxLevel.ToString();
					this.areaClearReward.transform.localPosition = new Vector3(0, -40);
				}

				uAreaListData area = masterDataManager.questWork.SelectAreaData;
				// An achieved area shows the reward name in highlight color with one of two
				// suffixes, chosen by whether the reward category is ABILITY. An unachieved area
				// shows the plain reward line. The suffix is added only outside the tutorial and
				// only for rewards other than abilities.
				if(area.achievementFlg) {
					if(userClearReward.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY) {
						this.labelClearReward.text = "[ffd400]" + clearRewardText + "獲得済[-]";
					} else {
						this.labelClearReward.text = "[ffd400]" + clearRewardText + "解放済[-]";
					}
				} else {

					if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.TUTORIAL) {
						this.labelClearReward.text = "エリアクリア報酬：" + clearRewardText;
					}  
					else {
						if(userClearReward.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY) {
							this.labelClearReward.text = "エリアクリア報酬：" + clearRewardText;
						}
						else {
							this.labelClearReward.text = "エリアクリア報酬：" + clearRewardText + "解放";
						}
					}
				}
			}
		} else {
			//討伐隊任務とエリア報酬を非表示に
			this.subdueMissionAndAreaClearParent.SetActive(false);
		}
	}



	/// <summary>
	/// マナを加算する
	/// </summary>
	/// <param name="_val">_val.</param>
	/// <param name="_isNoAnim">_isNoAnim.</param>
	public void AddMana(int _val, bool _isNoAnim = false ) {
		// Zero or negative amounts are ignored entirely, so the stored mana never decreases
		// through this path.
		if( _val <= 0 ) {
			return;
		}

		if( !_isNoAnim ) {
			//マナテキストの加算エフェクトをフローティングウィジェット使って表示
			int useidx = 0;
			// Picks the first free slot among the five floating labels. If all five are busy,
			// useidx stays 0 and slot 0 is reused while its float is still running. floatManaList
			// must hold at least five entries.
			for (int idx=0; idx<isManaUseArray.Length; ++idx)
			{
				if (isManaUseArray[idx] == false)
				{
					useidx = idx;
					break;
				}
			}
			// The slot is marked busy until its OnFinishMana callback, chosen below from the same
			// index, frees it again.
			isManaUseArray[useidx] = true;

			Action action = null;
			switch (useidx)
			{
			case 0: action = OnFinishMana1; break;
			case 1: action = OnFinishMana2; break;
			case 2: action = OnFinishMana3; break;
			case 3: action = OnFinishMana4; break;
			case 4: action = OnFinishMana5; break;
			}
			this.floatManaList[useidx].StartFloat("+" + _val.ToString("N0"), Color.white, false, action);
			// The "+amount" float sits 18 units to the right of the end of the current mana text,
			// measured with the value before this addition.
			float posX = this.labelMana.gameObject.transform.localPosition.x + UISupporter.GetFontManaWidth (labelMana, Mana) + 18;
			this.floatManaList[useidx].gameObject.transform.parent.localPosition = new Vector3(posX, this.floatManaList[useidx].gameObject.transform.parent.localPosition.y, this.floatManaList[useidx].gameObject.transform.parent.localPosition.z);

			// Any running tween is stopped first, so the count starts from m_preMana, which the
			// stopped tween already moved part way. Example: 1,000 with +500 mid-tween at 1,200
			// tweens from 1,200 to 2,000, keeping the stopped tween's remaining amount.
			int manaTarget = (m_isManaTween ? m_manaTweenTarget : m_preMana) + _val;
			m_manaTweenTarget = manaTarget;
			m_isManaTween = true;
			iTween.StopByName(gameObject, "ValuToMana");
			//Manaゲージの加算
			iTween.ValueTo(gameObject,iTween.Hash(
				"name", "ValuToMana",
				"from", m_preMana,
				"to", manaTarget,
				"time", 0.3f,
				"onupdate", "SetMana",
				"oncomplete", "OnCompleteMana"
				));
		} else {
			// Without animation the total is set directly. A tween still running will keep calling
			// SetMana and may overwrite this value.
			SetMana(_val + m_preMana);
		}
	}

	/// <summary>
	/// Busy flags for the five floating mana labels, indexed like floatManaList.
	/// </summary>
	bool[] isManaUseArray = new bool[5];

	/// <summary>
	/// m_isManaTween and m_manaTweenTarget let AddMana continue from the pending target of a
	/// running tween rather than from the partly counted value.
	/// </summary>
	bool m_isManaTween = false;
	int m_manaTweenTarget = 0;
	/// <summary>
	/// Called by the mana tween when it finishes, so later additions start again from m_preMana.
	/// </summary>
	private void OnCompleteMana()
	{
		m_isManaTween = false;
	}

	/// <summary>
	/// OnFinishMana1 to OnFinishMana5 each free one slot. AddMana maps slot indices 0 to 4 to these
	/// methods in order.
	/// </summary>
	void OnFinishMana1()
	{
		isManaUseArray[0] = false;
	}
	void OnFinishMana2()
	{
		isManaUseArray[1] = false;
	}
	void OnFinishMana3()
	{
		isManaUseArray[2] = false;
	}
	void OnFinishMana4()
	{
		isManaUseArray[3] = false;
	}
	void OnFinishMana5()
	{
		isManaUseArray[4] = false;
	}

	public void SetMana( int mana ) {

		// The label is formatted by NumberDisp with a limit of 7.
		m_preMana = mana;
		this.labelMana.text = NumberDisp.Instance.ConvNum(mana, 7);
		// The background width is the width captured in OnStart plus the text width for this
		// value, minus 18. AddMana places the float using the same 18-unit offset.
		spriteManaBase.width = 
			(int)(SPRITE_MANA_BG_WIDTH + UISupporter.GetFontManaWidth(labelMana, mana) - 18);	// 以前のフォント文字数を取り除く
	}

	/// <summary>
	///　クエスト情報設定
	/// </summary>
	void SetQuestInfo()
	{		
		int currentWorldId = masterDataManager.questWork.SelectWorldId;
		int currentAreaId = masterDataManager.questWork.SelectAreaId;
		int currentQuestSId = masterDataManager.questWork.SelectQuestId;
		// Index 1 selects the story layout of stageToggle, used only by TUTORIAL and STORY. All
		// other types keep index 0, which is applied at the end.
		int curStageIndexValue = 0;

		switch (TutorialBattleManager.Instance.questType) {
		case TutorialBattleManager.QUEST_TYPE.WORLD:
			string pageTitle = UISupporter.GetQuestData(currentQuestSId).name;			
			this.labelWorldStageName.text = "クエスト" + pageTitle;
			
			break;
				case TutorialBattleManager.QUEST_TYPE.TUTORIAL:
			curStageIndexValue = 1;
						string areaName = masterDataManager.Instance.GetQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
						string stageName = masterDataManager.Instance.GetQuestStageData( masterDataManager.questWork.SelectStageId).Name;
						string sm = masterDataManager.Instance.GetQuestMissionData(masterDataManager.questWork.SelectMissionId).Name;

			// In the tutorial, the area, stage and mission names are looked up but not shown. The
			// labels get fixed texts.
			this.labelStoryStageName.text = "クエスト";
			this.labelStoryMissionName.text = "チュートリアル";
			break;
		case TutorialBattleManager.QUEST_TYPE.STORY:
			curStageIndexValue = 1;
			string areaNameStory = masterDataManager.Instance.GetStoryQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
			string stageNameStory = masterDataManager.Instance.GetStoryQuestStageData( masterDataManager.questWork.SelectStageId).Name;
			string smStory = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).Name;
			this.labelStoryStageName.text = areaNameStory+" "+stageNameStory;
			this.labelStoryMissionName.text = smStory;
			break;

				case TutorialBattleManager.QUEST_TYPE.FULLMOON:

						uFullMoonQuestList fullmoonQuest = masterDataManager.Instance.FullMoonQuestList;
				
						//対象のクエストデータを取得
						uQuestListData fullmoonQuestData = masterDataManager.Instance.GetQuestData<uFullMoonQuestList>(fullmoonQuest, currentWorldId, currentAreaId, currentQuestSId);
				
						uAreaListData fullmoonAreaData = masterDataManager.Instance.GetAreaData<uFullMoonQuestList>(fullmoonQuest, currentWorldId, currentAreaId);
				
						string fullmoonQuestName = (fullmoonQuestData == null) ? string.Empty : fullmoonQuestData.name;
						string fullmoonAreaName = (fullmoonAreaData == null) ? string.Empty : fullmoonAreaData.name;
				
						this.labelWorldStageName.text = "[ffff00]" + fullmoonQuestName + "[-] [ffffff]" + fullmoonAreaName + "[-]";

						break;
				
				case TutorialBattleManager.QUEST_TYPE.ERRAND:
				
						uErrandRodoriQuest errand = masterDataManager.Instance.ErrandRodoriQuest;
				
						//対象のクエストデータを取得
						uQuestListData errandQuestData = masterDataManager.Instance.GetQuestData<uErrandRodoriQuest>(errand, currentWorldId, currentAreaId, currentQuestSId);
				
						uAreaListData errandAreaData = masterDataManager.Instance.GetAreaData<uErrandRodoriQuest>(errand, currentWorldId, currentAreaId);
				
						string errandQuestName = (errandQuestData == null) ? string.Empty : errandQuestData.name;
						string errandAreaName = (errandAreaData == null) ? string.Empty : errandAreaData.name;

						this.labelWorldStageName.text = "[ffff00]" + errandQuestName + "[-] [ffffff]" + errandAreaName + "[-]";

						break;
				
				case TutorialBattleManager.QUEST_TYPE.DOOR:
				
						uDoorQuest door = masterDataManager.Instance.DoorQuest;
				
						//対象のクエストデータを取得
						uQuestListData doorQuestData = masterDataManager.Instance.GetQuestData<uDoorQuest>(door, currentWorldId, currentAreaId, currentQuestSId);
				
						uAreaListData doorAreaData = masterDataManager.Instance.GetAreaData<uDoorQuest>(door, currentWorldId, currentAreaId);
				
						string doorQuestName = (doorQuestData == null) ? string.Empty : doorQuestData.name;
						string doorAreaName = (doorAreaData == null) ? string.Empty : doorAreaData.name;

						// Door quests take the title from questWork's selected quest name. The
						// quest and area data looked up just above are not used for the label.
						this.labelWorldStageName.text = masterDataManager.questWork.SelectQuestName;
						
						break;
				
				case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:
				
						stageToggle.gameObject.SetActive(false);

						break;

				case TutorialBattleManager.QUEST_TYPE.MINE:
				
						stageToggle.gameObject.SetActive(false);

						break;
				
				case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:
				
						stageToggle.gameObject.SetActive(false);

						break;

				case TutorialBattleManager.QUEST_TYPE._DEBUG:
			this.labelWorldStageName.text = "[ffff00]デバッグ[-] [ffffff]無限ループ[-]";

						break;

				default:break;
		}

		// Applied after the switch, even for types that hid stageToggle, so the toggle keeps a
		// consistent index.
		this.stageToggle.indexValue = curStageIndexValue;

	}

	/// <summary>
	/// 討伐率を加算する
	/// </summary>
	/// <param name="_val">_val.</param>
	/// <param name="_isNoAnim">_isNoAnim.</param>
	public void AddComp(float _val, bool _isNoAnim = false) 
	{

		// _val is the new total rate, not an amount to add. The tween runs from m_preComp to _val,
		// so AddComp(60) at 40 moves the display 40 to 60. Zero or negative targets are ignored.
		if (_val <= 0f) {
			return;
		}

		// Restarting under the same name replaces a running tween. The new one starts from the
		// partly updated m_preComp.
		if( !_isNoAnim ) {
			iTween.StopByName(gameObject, "ValueToComp");
			iTween.ValueTo(gameObject, iTween.Hash(
				"name", "ValueToComp",
				"from", m_preComp,
				"to",_val,
				"time", 0.3f,
				"onupdate", "SetComp"
				));
		} else {
			SetComp(_val);
		}
	}

	/// <summary>
	/// Called every frame by the "ValueToComp" tween. It stores the value first, so a following
	/// AddComp or SaveForRaid sees the in-between rate.
	/// </summary>
	private void SetComp(float _v) {
		m_preComp = _v;

		// The label truncates toward zero: 37.8 shows "37".
		this.labelComp.text = "" + (int)_v;

		// The bar is the rate divided by 100 and capped at 1, so 37.8 gives 0.378 and 125 fills
		// the bar.
		float v = (_v / 100f);
		if (v > 1f) {
			v = 1f;
		}
		this.barComp.Value = v;
	}

	/// <summary>
	/// ランクを設定する
	/// </summary>
	/// <param name="_val">_val.</param>
	public void SetRank( int _val ) {

		labelRnak.text = _val.ToString();
		this.nowRank = _val;

		// Only a changed rank pops the label: it is scaled to 3x at once, then eased back to 1x
		// over 0.3 seconds.
		if (prevRank != _val) {

			labelRnak.transform.localScale = new Vector3 (3f,3f,1f);

			iTween.ScaleTo(labelRnak.gameObject, iTween.Hash (
				"scale", new Vector3(1f,1f,1f),
				"time", 0.3f,
				"islocal", true,
				"easetype",iTween.EaseType.easeInOutCubic
			));
		}
		// prevRank follows every call, so setting the same rank twice pops only once.
		prevRank = _val;
	}

	/// <summary>
	/// 経験値を加算する
	/// </summary>
	/// <param name="_val">_val.</param>
	public void AddExp( float _val, Vector3 _pos, bool _isNoAnim = false ) {

		if (_val <= 0f) {
			return;
		}

		// The floating "Exp +value" text appears only with animation. The bar tween below runs in
		// both cases.
		if (!_isNoAnim) {
			
			this.floatExpObj.transform.position = _pos;
			//プレイヤー経験値に加算する分の表示を作成
			string w = "Exp[ffff00]+" + _val.ToString("N0") + "[-]";
			this.floatExpObj.StartFloat (w, Color.white);
		}
		// The bar is tweened from its current value to value + _val over 0.3 seconds, with
		// UpdateExpBar as the per-frame setter. The bar's range comes from the last SetExpBar.
		iTween.ValueTo(gameObject,iTween.Hash(
				"name", "UpdateExpBar",
				"from",barExp.Value,
				"to",barExp.Value+_val,
				"time",0.3f,
				"onupdate","UpdateExpBar",
				"oncomplete","completeExp"
		));
	}

	public void SetExpBar(float x)
	{
		// nowRank must already be set, which is why SetStatusUI calls SetRank before this. At rank
		// 1 the range is 0 to 150, and at rank 2 it is 150 to 450.
		barExp.ValueMin = GetExpNum (nowRank);
		barExp.ValueMax= GetExpNum (nowRank+1);
		UpdateExpBar (x);
	}

	public int GetExpNum(int rank)
	{
		// Ranks 3 and above, and unknown ranks, all return 450. From rank 3 on, the bar's minimum
		// and maximum are both 450.
		switch (rank) {

		case 1:
			return 0;
		case 2:
			return 150;
		case 3:
			return 450;
		default:
			return 450;
		}

	}

	private void UpdateExpBar(float x)
	{
		barExp.Value = x;
	}

	/// <summary>
	/// APを設定する
	/// </summary>
	/// <param name="_val">_val.</param>
	public void SetAP( int _val ) {
		// Negative AP is clamped to 0 before it is stored, so the bar never goes below empty.
		if( _val < 0 ) {
			_val = 0;
		}
		this.m_preAP = _val;

		// The bar fill is AP divided by staminaMax and the label reads "AP/max". With 30 of 120
		// this gives 0.25 and "30/120".
		this.apBar.value = (float)this.m_preAP / (float)masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
		this.labelAP.text = this.m_preAP + "/" + masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
	}

	/// <summary>
	/// AP回復演出
	/// </summary>
	public IEnumerator PlayApRecovery(int afterAp, bool isNoSe = false) {
		// The counting runs in a separate coroutine that this method does not wait for. After one
		// second the overlay toggle goes off, whether or not the count has finished.
		canvasRecovery.CanvasIn();

		RsUtil.StartCoroutineSafe(this, this.PlayApRecoveryCore(afterAp, isNoSe));

		yield return new WaitForSeconds(1f);
		
		toggleApRecovery.booleanValue = false;
	}

	private IEnumerator PlayApRecoveryCore(int afterAp, bool isNoSe) {
			// The starting AP is the value last shown, so SetAP must reflect the real AP before
			// this runs. The "+N" label is afterAp minus that value.
			int beforeAp = m_preAP;
			int maxAp = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
		labelRecovery.text = "+" + (afterAp - beforeAp);
		labelRecovery2.text = labelRecovery.text;
		SetPositionApRecoveryBase(beforeAp, maxAp);

		toggleApRecovery.booleanValue = true;

		// The particle stays hidden during the 0.2-second lead-in and appears when the counting
		// starts.
		particleRecoveryApBar.gameObject.SetActive (false);

		yield return new WaitForSeconds(0.2f);

		// Any AP or BP loop sound still playing is stopped before the new loop starts, so two bar
		// sounds never overlap. isNoSe skips only the new loop.
		StopLoopSe ();
		if (!isNoSe)
		{
			uniqLoopSeId = SoundManager.SePlayCustomLoop ( SoundManager.SE_ID._se_ap_bar, 1f, 0.08f, 0.46f );
		}

		particleRecoveryApBar.gameObject.SetActive (true);

		// AP rises by 1 per step, with at least 0.01 seconds between steps. If afterAp is not
		// above the starting value, the loop body does not run.
		for(int ap=beforeAp+1; ap<=afterAp; ap++) {
			SetAP(ap);
			SetAPBarRecovery(ap, beforeAp, maxAp);
			yield return new WaitForSeconds(0.01f);
		}

		StopLoopSe ();
	}

	public void StopLoopSe()
	{
		// Stops both bar sounds by asset path, which covers the AP and BP loops started above.
		SoundManager.SeStop("Sounds/se_ap_bar", 0);
		SoundManager.SeStop("Sounds/se_bp_bar", 0);
	}

	private void SetPositionApRecoveryBase(int beforeAp, int maxAp) {
		// The recovery bar starts empty at the end of the current fill, plus a 21-unit offset.
		// With a width of 200, 30 of 120 AP places it at x = 200 × 0.25 + 21 = 71.
		float per = (float)beforeAp / (float)maxAp;
		apBarRecovery.value = 0f;
		apBarRecovery.gameObject.transform.localPosition = 
			new Vector3(apBar.foregroundWidget.width * per + 21f, 
		              	apBarRecovery.gameObject.transform.localPosition.y,
		            	apBarRecovery.gameObject.transform.localPosition.z);
	}

	private void SetAPBarRecovery(int nowAp, int beforeAp, int maxAp) {
		// The recovery bar grows by the AP gained divided by max, while the particle tracks the
		// total fill. With before 30, now 60 and max 120, the bar is at 0.25 and the particle at
		// 200 × 0.5 = 100.
		apBarRecovery.value = ((float)nowAp - (float)beforeAp) / (float)maxAp;
		particleRecoveryApBar.transform.localPosition = 
			new Vector3(apBar.foregroundWidget.width * ((float)nowAp / (float)maxAp), 
		               particleRecoveryApBar.transform.localPosition.y, 
		               particleRecoveryApBar.transform.localPosition.z);
	}

	/// <summary>
	/// BPを設定する
	/// </summary>
	/// <param name="_val">_val.</param>
	public void SetBP( int _val ) {
		if( _val < 0 ) {
			_val = 0;
		}
		this.m_preBp = _val;

		this.bpBar.value = (float)this.m_preBp / (float)masterDataManager.Instance.UserStatus.playerInfo.bpMax;
		this.labelBP.text = this.m_preBp + "/" + masterDataManager.Instance.UserStatus.playerInfo.bpMax;


	}

	/// <summary>
	/// BP回復演出
	/// </summary>
	public IEnumerator PlayBpRecovery(int afterBp, bool isNoSe = false) {

		int beforeBp = m_preBp;
		// Unlike AP, the BP count starts only when BP actually rises. The toggle is still cleared
		// after one second in either case.
		if (beforeBp < afterBp) {
			RsUtil.StartCoroutineSafe (this, this.PlayBpRecoveryCore (afterBp, beforeBp, isNoSe));
		}

		yield return new WaitForSeconds(1f);
		
		toggleBpRecovery.booleanValue = false;
	}

	private IEnumerator PlayBpRecoveryCore(int afterBp, int beforeBp, bool isNoSe) {
		
		// The BP canvas is brought in inside the core coroutine, so nothing shows when BP does not
		// rise.
		canvasRecoveryBp.CanvasIn();
		
		int maxBp = masterDataManager.Instance.UserStatus.playerInfo.bpMax;
		labelRecoveryBp.text = "+" + (afterBp-beforeBp);
		labelRecoveryBp2.text = labelRecoveryBp.text;
		SetPositionBpRecoveryBase(beforeBp, maxBp);
		
		toggleBpRecovery.booleanValue = true;
		
		this.particleRecoveryBpBar.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.2f);
		
		StopLoopSe ();
		if (!isNoSe)
		{
			uniqLoopSeId = SoundManager.SePlayCustomLoop ( SoundManager.SE_ID._se_bp_bar, 1f, 0.08f, 0.46f );
		}
		
		this.particleRecoveryBpBar.gameObject.SetActive(true);
		for(int Bp=beforeBp+1; Bp<=afterBp; Bp++) {
			SetBP(Bp);
			SetBpBarRecovery(Bp, beforeBp, maxBp);
			yield return new WaitForSeconds(0.01f);
		}

		StopLoopSe ();
	}

	private void SetPositionBpRecoveryBase(int beforeBp, int maxBp) {
		float per = (float)beforeBp / (float)maxBp;
		bpBarRecovery.value = 0f;
		bpBarRecovery.gameObject.transform.localPosition = 
			new Vector3(bpBar.foregroundWidget.width * per + 21f, 
		            bpBarRecovery.gameObject.transform.localPosition.y,
		            bpBarRecovery.gameObject.transform.localPosition.z);
	}

	private void SetBpBarRecovery(int nowBp, int beforeBp, int maxBp) {
		bpBarRecovery.value = ((float)nowBp - (float)beforeBp) / (float)maxBp;
		particleRecoveryBpBar.transform.localPosition = 
			new Vector3(bpBar.foregroundWidget.width * ((float)nowBp / (float)maxBp), 
		            particleRecoveryBpBar.transform.localPosition.y, 
		            particleRecoveryBpBar.transform.localPosition.z);
	}

	/// <summary>
	/// ボス戦時のHP状態バー
	/// </summary>
	/// <param name="now">Now.</param>
	/// <param name="max">Max.</param>
	public void SetBossHp( int now, int max ) {
	
		// The now and max arguments are not passed on. The boss part refreshes its gauge by
		// itself.
		if(this.partsBossBattle != null) {
			this.partsBossBattle.SetBossHpGauge();
		}
	}

	/// <summary>
	/// ボス戦UIを出す
	/// </summary>
	/// <returns>The boss battle UI.</returns>
	public IEnumerator SetBossBattleUI() {

		// ボス戦UIではオートを解除する
		ForceAutoStop();

		// Auto play is stopped before the boss part is shown. The caller waits for the boss part's
		// InitUI coroutine to finish.
		if(this.partsBossBattle != null) {
			partsBossBattle.gameObject.SetActive(true);
			yield return RsUtil.StartCoroutineSafe(this, partsBossBattle.InitUI());
		}
	}

	/// <summary>
	/// ボス戦UIを戻す
	/// </summary>
	/// <returns>The normal battle UI.</returns>
	public IEnumerator HideBossBattleUI() {

		if(this.partsBossBattle != null) {
			// The caller waits for HideUI and one more frame before the boss part is deactivated,
			// so its hide animation can finish.
			yield return RsUtil.StartCoroutineSafe(this, partsBossBattle.HideUI());
			yield return null;
			partsBossBattle.gameObject.SetActive(false);
		}
	}

	#endregion

	#region レイド演出

	/// <summary>
	/// レイド参加希望レイドがあれば表示する
	/// </summary>
	public	void	SetRaidAppearInfo() {
		if (masterDataManager.Instance.UserRaidbossOccurrence != null) {

			bool isAppear = false;

			// Any occurrence state other than "already" counts as a raid on offer. It turns the
			// raid button toggle on and resets the free-BP counter.
			if (masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != (int)uUserRaidInfo.eAnyRaidbossAppear.Already) {
				
				isAppear = true;
			} else {
				isAppear = false;
			}

			// With the "already" state, the free-BP raid count label is hidden instead.
			this.raidButtonToggle.booleanValue = isAppear;

			// フリーBPでレイド出現処理
			if (masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != (int)uUserRaidInfo.eAnyRaidbossAppear.Already) {
				
				// 一度消しておく.
				this.prevFreeBpCount = 0;
				
			} else {
				// エリアにある最終レイドをクリアしていればFreeBPレイド出現C用を非表示
				this.labelFreeBpRaidbossCnt.gameObject.SetActive(false);
			}
		}
	}

	#endregion

	#region ステータス・背景

	/// <summary>
	/// イベント別のオート背景画像パスを取得する
	/// </summary>
	private string GetBackTexturePath(TutorialBattleManager.QUEST_TYPE type) {
		// The type argument is not used. The path comes from whichever event part InitEventUI
		// created, and it is empty when there is none.
		return (EventUI == null) ? string.Empty : EventUI.EventAutoBGImagePath;
	}

	public void SetStatusUI() {

		// The order matters: SetRank stores nowRank, which SetExpBar needs for the bar's range.
		SetMana(masterDataManager.Instance.UserStatus.playerInfo.gamemoney);
		SetRank(masterDataManager.Instance.UserStatus.playerInfo.level);
		SetExpBar(masterDataManager.Instance.UserStatus.playerInfo.exp);
		SetAP(masterDataManager.Instance.UserStatus.playerInfo.Ap);
		SetBP(masterDataManager.Instance.UserStatus.playerInfo.bp);
	}

	private IEnumerator SetBackground() {

			
			// Both background IDs default to 1. A story quest with no mission data, or any
			// unlisted quest type, loads field area 1 with stage type 1.
			int _fieldArea = 1;
			int _stageType = 1;
				switch (TutorialBattleManager.Instance.questType) {
				case TutorialBattleManager.QUEST_TYPE.WORLD:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;
						break;
						
				case TutorialBattleManager.QUEST_TYPE.TUTORIAL:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;
						break;

				case TutorialBattleManager.QUEST_TYPE.STORY:
					if(masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId)!= null)
					{
					_fieldArea = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).FieldArea;
					_stageType = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).Background;
					}
					break;
				
				case TutorialBattleManager.QUEST_TYPE.FULLMOON:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;
						break;
				
				case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;
						break;

				case TutorialBattleManager.QUEST_TYPE.MINE:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;

						break;
				
				case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;

						break;
				
				case TutorialBattleManager.QUEST_TYPE.ERRAND:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;
						break;
				
				case TutorialBattleManager.QUEST_TYPE.DOOR:
						_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
						_stageType = masterDataManager.questWork.SelectQuest2DBG;

						break;
				
				case TutorialBattleManager.QUEST_TYPE._DEBUG:
						_fieldArea = masterDataManager.questWork._DebugSelectFieldArea;
						_stageType = masterDataManager.questWork._DebugSelectBackGround;
						break;
				}

		// A field area of 0 is replaced by 1 before loading.
		if(_fieldArea == 0){
			_fieldArea = 1;
		}
		
		// The coroutine ends only after the loader's callback has assigned the texture to both
		// tiles. A load that never calls back keeps InitUI waiting.
		int loadCnt = 0;
		RsSingleton<RsAssetManager>.Instance.LoadQuestFieldBGAsync(_fieldArea, _stageType, (Texture2D tex) => {

			loopBackGround1.mainTexture = tex;
			loopBackGround2.mainTexture = tex;

			loadCnt++;
		});

				while (loadCnt < 1) {
						yield return null;
				}
	}

	/// <summary>
	/// 背景を更新させる
	/// </summary>
	void updateBG( float _x ) {
		//背景をスクロールさせる
		if( m_bgPos1.x - _x <= X_MIN ) {
			// The offset is applied to copies of the stored positions with the same wrap rule as
			// OnUpdate. Example: x -1000 with _x 400 gives -1400, which wraps to 640 - 120 = 520.
			// m_bgPos1 and m_bgPos2 stay unchanged.
			loopBackGround1.transform.localPosition = new Vector3(X_BASE-(X_MIN-(m_bgPos1.x-_x)),m_bgPos1.y, m_bgPos1.z );
		} else {
			loopBackGround1.transform.localPosition = new Vector3(m_bgPos1.x-_x, m_bgPos1.y, m_bgPos1.z );
		}
		
		if( m_bgPos2.x - _x <= X_MIN ) {
			loopBackGround2.transform.localPosition = new Vector3(X_BASE-(X_MIN-(m_bgPos2.x-_x)),m_bgPos2.y, m_bgPos2.z );
		} else {
			loopBackGround2.transform.localPosition = new Vector3(m_bgPos2.x-_x,m_bgPos2.y, m_bgPos2.z );
		}
	}

	#endregion

	#region 背景色

	/// <summary>
	/// トランス時の背景色変更
	/// </summary>
	/// <param name="_isTrance"></param>
	public void ChangeTranceBG( bool _isTrance ) {
		// The trance state tints both tiles black, and leaving it restores white. No tween is
		// used, and any pending color tween is not stopped.
		if( _isTrance ) {
			loopBackGround1.color = new Color(0,0,0);
			loopBackGround2.color = new Color(0,0,0);
		} else {
			loopBackGround1.color = new Color(1,1,1);
			loopBackGround2.color = new Color(1,1,1);
		}
	}

	/// <summary>
	/// 背景色変更示す
	/// </summary>
	/// <param name="_col"></param>
	/// <param name="_time"></param>
	/// <param name="_delay"></param>
	/// <param name="_callback"></param>
	public void ChangeBackGroundColor( Color _col, float _time=0, float _delay=0, Action _callback = null ) {

		// A time of zero or less applies the color at once and runs the callback at once.
		// Otherwise the color is tweened from tile 1's color.
		if( _time <= 0f ) {
			loopBackGround1.color	= _col;
			loopBackGround2.color	= _col;
			if( _callback != null ) _callback();
		} else {
			// A null callback leaves any earlier stored callback in place, so it will still run
			// when this tween completes.
			if( _callback != null ) m_cbChangeBackGroundColor = _callback;
			
			iTween.ValueTo(gameObject, iTween.Hash(
				"name", "Update__BackGroundColor",
				"from", loopBackGround1.color,
				"to", _col,
				"time", _time,
				"delay", _delay,
				"onupdate", "updateBackGroundColor",
				"oncomplete","completeBackGroundColor"
					));
		}
	}

	void updateBackGroundColor( Color _col ) {
		loopBackGround1.color	= _col;
		loopBackGround2.color	= _col;
	}

	/// <summary>
	/// Runs the stored callback once and clears it, so a later tween started without a callback
	/// does not repeat it.
	/// </summary>
	void completeBackGroundColor() {
		if( m_cbChangeBackGroundColor != null ) {
			m_cbChangeBackGroundColor();
			m_cbChangeBackGroundColor = null;
		}
	}

	#endregion

	#region クエスト情報設定
	
	/// <summary>
	/// クエストヘッダー情報初期化
	/// </summary>
	public void InitQuestTitleInfo() {

		int num = 0;
		string _num = string.Empty;
		string _name = string.Empty;

		int currentWorldId = masterDataManager.questWork.SelectWorldId;
		int currentAreaId = masterDataManager.questWork.SelectAreaId;
		int currentStageId = masterDataManager.questWork.SelectStageId;
		int currentQuestSId = masterDataManager.questWork.SelectQuestId;
		int currentMissionSId = masterDataManager.questWork.SelectMissionId;


		// Each quest type supplies the header number text and name text. Unlisted types leave both
		// empty.
		switch (TutorialBattleManager.Instance.questType) {
		case TutorialBattleManager.QUEST_TYPE.WORLD:


			string wa = masterDataManager.questWork.SelectAreaName;
			string wq = masterDataManager.questWork.SelectQuestName;

			_num = wa;
			_name = wq;
			
			break;
						
		case TutorialBattleManager.QUEST_TYPE.TUTORIAL:

			_num = "チュートリアル";
			_name = "クエストチュートリアル";
			break;
					
		case TutorialBattleManager.QUEST_TYPE.STORY:

			StoryLocalNpcListData npcData = UIStory.GetLocalNpcData(currentAreaId);
			string npcName = npcData.Name;


			string _h = masterDataManager.Instance.GetStoryQuestStageData( currentStageId).Name;
			int _n = masterDataManager.Instance.GetStoryQuestMissionData(currentMissionSId).Priority;
			
			_num = "STORY " + npcName;
			_name = _h+"-"+_n;
			break;

		case TutorialBattleManager.QUEST_TYPE.FULLMOON:

			uFullMoonQuestList fullmoon = masterDataManager.Instance.FullMoonQuestList;

			string fma = masterDataManager.questWork.GetAreaName<uFullMoonQuestList>(fullmoon);
			string fmq = masterDataManager.questWork.GetQuestName<uFullMoonQuestList>(fullmoon);

			_num = "QUEST " + fmq;
			_name = string.Empty;
			
			break;
		
		case TutorialBattleManager.QUEST_TYPE.ERRAND:
			
			_num = "QUEST " + masterDataManager.questWork.SelectQuestName;
			_name = masterDataManager.questWork.SelectAreaName;
			
			break;
		
		case TutorialBattleManager.QUEST_TYPE.DOOR:
			
			_num = "QUEST " + masterDataManager.questWork.SelectQuestName;
			_name = masterDataManager.questWork.SelectAreaName;
			LogHelper.LogWarning("@@@@@@@@@@@@ __q_num = " + _num + "     __q_name = " + _name);
			
			break;

		case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:

			uJokerQuestList jokerHouse = masterDataManager.Instance.JokerQuestList;
			
			string jokerAreaName = masterDataManager.questWork.GetAreaName<uJokerQuestList>(jokerHouse);
			string jokerQuestName = masterDataManager.questWork.GetQuestName<uJokerQuestList>(jokerHouse);
				
			_num = jokerQuestName;
			_name = jokerAreaName;
				
			break;

		case TutorialBattleManager.QUEST_TYPE.MINE:

			uMineQuestList mine = masterDataManager.Instance.MineQuestList;
			
			string mineAreaName = masterDataManager.questWork.GetAreaName<uMineQuestList>(mine);
			string mineQuestName = masterDataManager.questWork.GetQuestName<uMineQuestList>(mine);
			
			_num = mineQuestName;
			_name = mineAreaName;
				
			break;
			
		case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:

			uMineBeforeQuestList mineBefore = masterDataManager.Instance.MineBeforeQuestList;
			
			string mineBeforeAreaName = masterDataManager.questWork.GetAreaName<uMineBeforeQuestList>(mineBefore);
			string mineBeforeQuestName = masterDataManager.questWork.GetQuestName<uMineBeforeQuestList>(mineBefore);
			
			_num = mineBeforeQuestName;
			_name = mineBeforeAreaName;
				
			break;

		case TutorialBattleManager.QUEST_TYPE._DEBUG:
			
			_num = "無限ループ";
			_name = "デバッグ";
			break;
							
		default:break;
		}

		if (questInfo != null) {
			
			questInfo.QuestNum = _num;
			// An empty name becomes a single space, so the name label is never blank.
			questInfo.QuestName = string.IsNullOrEmpty(_name)?" ":_name;
			LogHelper.LogWarning("1111111111111@@ __q_num = " + _num + "     __q_name = " + _name);
			
			// The rank-limit marker is shown only while the player's rank is at its maximum.
			rankLimitObject.SetActive(UISupporter.Instance.IsRankMax());
			
			questInfo.InitAnimaiton();
		}
		LogHelper.LogWarning("@@@@@@@@@@@@ end");
	}
	#endregion

	#region 演出

	public void ShowUI(bool _anim = true, bool isHeader = true, bool isFooter = true)
	{		
		// Header and footer are shown or hidden independently. _anim chooses between an animated
		// transition and an instant one.
		if(isHeader)
						transitionHeader.Show (_anim);
		if(isFooter)
						transitionFooter.Show (_anim);
	}

	public void HideUI(bool _anim = true, bool isHeader = true, bool isFooter = true)
	{
		if(isHeader)
						transitionHeader.Hide (_anim);
		if(isFooter)
						transitionFooter.Hide (_anim);
	}

	public void StartStoryGoalAnimation() {
		// This reads the current story mission's blink message, so it needs valid story mission
		// data. It places the banner off screen at x -640, y -200.
		var missionData = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId);
		this.storyBlinkText.text = missionData.BlinkMessage;
		this.storyMissionInfo.transform.localPosition = new Vector3(-640f, -200f, 0f);
		this.storyMissionInfo.SetActive(true);
		RsUtil.StartCoroutineSafe(this, co_StartStoryGoalAnimation());
	}
	
	private IEnumerator co_StartStoryGoalAnimation() {
		// Waiting one frame lets the activated banner settle before the tween starts. The banner
		// slides to x 0 over 0.5 seconds after a 0.5-second delay.
		yield return null;
		var sName = "MoveTo__storyMissionInfo";
		iTween.StopByName(storyMissionInfo, sName);
		iTween.MoveTo(storyMissionInfo, iTween.Hash(
			"name", sName, "x", 0f, "isLocal", true,
			"time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
		// The 3.5 seconds are counted from the start of the slide-in, so the banner rests about
		// 2.5 seconds before it leaves toward X_BASE.
		yield return new WaitForSeconds(3.5f);
		sName = "MoveTo__storyMissionInfo";
		iTween.StopByName(storyMissionInfo, sName);
		iTween.MoveTo(storyMissionInfo, iTween.Hash(
			"name", sName, "x", X_BASE, "isLocal", true,
			"time", 0.5f, "easeType", iTween.EaseType.easeInOutCubic));
		// The 1.5 seconds cover the 0.5-second exit slide. The banner is then turned off, about
		// five seconds after the call in all.
		yield return new WaitForSeconds(1.5f);
		this.storyMissionInfo.SetActive(false);
	}

	/// <summary>
	/// This flag is the gate for the clear sequences. ClearCallback and On_SimpleTapClear set it,
	/// and the coroutines clear it before they wait.
	/// </summary>
	bool	m_isClearNext		{ get{ return _m_isClearNext; } set{ _m_isClearNext = value; } }
	bool	_m_isClearNext		= false;

	/// <summary>
	/// クエストクリア演出開始
	/// </summary>
	public void StartQuestClearEffect(uQuestMissionClearData.eNextStatus _next_status)
	{
		string _area		= string.Empty;
		string _stage	= string.Empty;
		string _mission = string.Empty;
		m_clearType = 0;
		m_questName	= string.Empty;
		
		int currentWorldId = masterDataManager.questWork.SelectWorldId;
		int currentAreaId = masterDataManager.questWork.SelectAreaId;
		int currentQuestSId = masterDataManager.questWork.SelectQuestId;
		
		// WORLD and TUTORIAL both read names from the world quest list. The FULLMOON case also
		// checks the current enemy's action type.
		switch (TutorialBattleManager.Instance.questType) {
		case TutorialBattleManager.QUEST_TYPE.WORLD:
		case TutorialBattleManager.QUEST_TYPE.TUTORIAL:
			
			uWorldQuestList world = masterDataManager.Instance.UserWorldQuestList;
			_area = masterDataManager.Instance.GetAreaData<uWorldQuestList>(world, currentWorldId, currentAreaId).name;
			_mission = masterDataManager.Instance.GetQuestData<uWorldQuestList>(world, currentWorldId, currentAreaId, currentQuestSId).name;
			break;
				case TutorialBattleManager.QUEST_TYPE.STORY:
					_area = masterDataManager.Instance.GetStoryQuestAreaData( masterDataManager.questWork.SelectAreaId ).Name;
					_stage = masterDataManager.Instance.GetStoryQuestStageData( masterDataManager.questWork.SelectStageId).Name;
					_mission = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).Name;
						break;
						
				case TutorialBattleManager.QUEST_TYPE.FULLMOON:
						uFullMoonQuestList fullmoon = masterDataManager.Instance.FullMoonQuestList;
						_area = masterDataManager.Instance.GetAreaData<uFullMoonQuestList>(fullmoon, currentWorldId, currentAreaId).name;
						_mission = masterDataManager.Instance.GetQuestData<uFullMoonQuestList>(fullmoon, currentWorldId, currentAreaId, currentQuestSId).name;

						QuestEnemy questEnemy = TutorialBattleManager.Instance.GetEnemyCurrent();
						if(questEnemy != null && questEnemy.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP)
						{
							m_clearType = 3;
						}
						break;
				case TutorialBattleManager.QUEST_TYPE.ERRAND:
						uErrandRodoriQuest errand = masterDataManager.Instance.ErrandRodoriQuest;
						_area = masterDataManager.Instance.GetAreaData<uErrandRodoriQuest>(errand, currentWorldId, currentAreaId).name;
						_mission = masterDataManager.Instance.GetQuestData<uErrandRodoriQuest>(errand, currentWorldId, currentAreaId, currentQuestSId).name;
						break;
				
				case TutorialBattleManager.QUEST_TYPE.DOOR:
				
						uDoorQuest door = masterDataManager.Instance.DoorQuest;
						_area = masterDataManager.Instance.GetAreaData<uDoorQuest>(door, currentWorldId, currentAreaId).name;
						_mission = masterDataManager.Instance.GetQuestData<uDoorQuest>(door, currentWorldId, currentAreaId, currentQuestSId).name;
						
						break;
		}
						
		// ボス戦クリア
		if (_next_status==uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE) {
			// Clear type 2 (area boss) shows the area name, type 1 (stage boss) shows the mission
			// name, and type 0 (a normal clear) also shows the mission name.
			m_clearType = 2;
			m_questName = _area;

		} else if (_next_status==uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE) {
			m_clearType = 1;
			m_questName = _mission;
		} else {
			m_clearType = 0;
			m_questName = _mission;
		}

		// Full moon selection forces clear type 3 after the status mapping, so it overrides 0, 1
		// and 2.
		if(TutorialBattleManager.Instance.IsFullMoonSelect)
		{
			m_clearType = 3;
		}

		// Story quests use the particle-based clear sequence. Every other type uses the clear
		// animation prefab.
		if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.STORY)
		{
			RsUtil.StartCoroutineSafe(this, co_DispStoryEffectQuestClear());
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, co_DispQuestClear());
		}
	}


	private void ClearCallback()
	{
		// Passed to the clear animation, which calls it to let co_DispQuestClear continue past its
		// wait.
		m_isClearNext = true;
	}

	/// <summary>
	/// クエストクリア演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_DispQuestClear() {

		var _anim = this.animationQuestClear;
		// The copy that CacheClear created ahead of time is reused. A new one is created only when
		// none exists.
		if(_anim == null) {
			_anim = RsGUIManager.CreateUI("Animation/UIAnimationQuestClear", frontAnimParent).GetComponent<UIAnimationQuestClear>();
		}
		_anim.gameObject.SetActive(true);

		int addCostNum = TutorialBattleManager.Instance.AddCostNum;
		
		_anim.WeaponBeforeCost = TutorialBattleManager.Instance._attackDeckMaxCost;
		_anim.ArmorBeforeCost = TutorialBattleManager.Instance._defenseDeckMaxCost;
		
		// The after costs are the before costs plus the added attack and defense amounts. With 20
		// and a gain of 3, this gives 20 and 23.
		_anim.WeaponAfterCost = _anim.WeaponBeforeCost + TutorialBattleManager.Instance.AddCostAttackNum;
		_anim.ArmorAfterCost = _anim.ArmorBeforeCost + TutorialBattleManager.Instance.AddCostDefenseNum;

Debug.LogWarning("@@@@@ addCostNum = " + addCostNum + 
                     ", WeaponBeforeCost = " + _anim.WeaponBeforeCost + 
                     ", ArmorBeforeCost = " + _anim.ArmorBeforeCost + 
                     ", WeaponAfterCost = " + _anim.WeaponAfterCost + 
                     ", ArmorAfterCost = " + _anim.ArmorAfterCost);

		// The flag is cleared before the animation starts, so only ClearCallback or a tap from now
		// on can end the wait below.
		m_isClearNext = false;
		_anim.InitializedAnimation(m_clearType, m_questName, this.ClearCallback, addCostNum);
		_anim.StartAnimation();

		yield return null;
		// The clear sound plays about one second after the start, and the burn effect end waits
		// another 0.75 seconds.
		yield return new WaitForSeconds(1f);
		SoundManager.SeStagingPlay ("quest_clear");
		yield return new WaitForSeconds(0.75f);

		//燃焼演出終了
		yield return RsUtil.StartCoroutineSafe( this, TutorialBattleManager.Instance.EndNormalQuestClearAnim() );

		// The coroutine waits frame by frame until the animation or a tap sets the flag.
		while (!m_isClearNext) {
			yield return null;
		}
		
		// プレハブ破棄
		_anim.EndAnimation();
		_anim.gameObject.SetActive(false);

		// ポストレンダリング.
		bool isRet = TutorialBattleManager.Instance.EndNormalQuestClearPostProc();

		// 次へ
		if(isRet == false) {
			// The quest is exited only when post-processing returns false. A true result leaves
			// the next step to the battle manager.
			TutorialBattleManager.Instance.ExitQuest();
		}
	}

	/// <summary>
	/// ストーリークエスト専用のクリア演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_DispStoryEffectQuestClear() {

		StoryQuestMissionData data = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId);

		// The mission's ClearTextType is cast to the clear type enum, which picks both the effect
		// and its duration.
		UIStory.QUEST_CLEAR_TYPE _type = (UIStory.QUEST_CLEAR_TYPE)data.ClearTextType;

		m_isClearNext = false;

		GetEffectStoryQuestClear(_type).PlayOneShot(true);
		SoundManager.SePlay(SoundManager.SE_ID._quest_clear);

		// The three known types last 2 seconds, and other values 0. The flag is then set, so taps
		// during the effect only play the accept sound.
		float time = GetTimeEffectStoryQuestClear(_type);
		yield return new WaitForSeconds(time);
		m_isClearNext = true;

		// The effect is switched off, hidden and destroyed over successive frames. Each call
		// returns the same cached instance until it is destroyed.
		GetEffectStoryQuestClear(_type).SetActivate(false);
		yield return null;
		GetEffectStoryQuestClear(_type).gameObject.SetActive(false);
		yield return null;
		// After Destroy, the cached field compares equal to null under Unity's rules, so a later
		// clear creates a new effect.
		Destroy(GetEffectStoryQuestClear(_type).gameObject);

		//燃焼演出終了
		yield return RsUtil.StartCoroutineSafe( this, TutorialBattleManager.Instance.EndNormalQuestClearAnim() );

		TutorialBattleManager.Instance.ExitQuest();
	}

	ParticleActivation m_ptclStoryQuestClearSubjugation;
	ParticleActivation m_ptclStoryQuestClearSweep;
	ParticleActivation m_ptclStoryQuestClearWithdrawal;
	/// <summary>
	/// The effect for each clear type is created once under frontAnimParent, with emission and
	/// renderer turned on at start, and then cached in its field.
	/// </summary>
	ParticleActivation GetEffectStoryQuestClear(UIStory.QUEST_CLEAR_TYPE type) {
		switch (type) {
			case UIStory.QUEST_CLEAR_TYPE.SUBJUGATION:
				if(m_ptclStoryQuestClearSubjugation == null)
				{
					m_ptclStoryQuestClearSubjugation = ObjectManager.CreateEffect("Effect_QuestCompletion_Subjugation", frontAnimParent).GetComponent<ParticleActivation>();
					m_ptclStoryQuestClearSubjugation.enableEmissionOnStart = true;
					m_ptclStoryQuestClearSubjugation.enableRendererOnStart = true;
					m_ptclStoryQuestClearSubjugation.gameObject.name = "ptcl_SubjugationClear";
				}
				return m_ptclStoryQuestClearSubjugation;
			case UIStory.QUEST_CLEAR_TYPE.SWEEP:
				if(m_ptclStoryQuestClearSweep == null)
				{
					m_ptclStoryQuestClearSweep = ObjectManager.CreateEffect("Effect_QuestCompletion_Sweep", frontAnimParent).GetComponent<ParticleActivation>();
					m_ptclStoryQuestClearSweep.enableEmissionOnStart = true;
					m_ptclStoryQuestClearSweep.enableRendererOnStart = true;
					m_ptclStoryQuestClearSweep.gameObject.name = "ptcl_SweepClear";
				}
				return m_ptclStoryQuestClearSweep;
			case UIStory.QUEST_CLEAR_TYPE.WITHDRAWAL:
				if(m_ptclStoryQuestClearWithdrawal == null)
				{
					m_ptclStoryQuestClearWithdrawal = ObjectManager.CreateEffect("Effect_QuestCompletion_Withdrawal", frontAnimParent).GetComponent<ParticleActivation>();
					m_ptclStoryQuestClearWithdrawal.enableEmissionOnStart = true;
					m_ptclStoryQuestClearWithdrawal.enableRendererOnStart = true;
					m_ptclStoryQuestClearWithdrawal.gameObject.name = "ptcl_WithdrawalClear";
				}
				return m_ptclStoryQuestClearWithdrawal;
				// Any other clear type returns null, so callers need one of the three known types.
				default : return null;
		}
	}

	/// <summary>
	/// エフェクト持続時間を取得する
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	float GetTimeEffectStoryQuestClear(UIStory.QUEST_CLEAR_TYPE type) {
		// Gives how long co_DispStoryEffectQuestClear waits before tearing down the effect.
		switch (type) {
			case UIStory.QUEST_CLEAR_TYPE.WITHDRAWAL:
			case UIStory.QUEST_CLEAR_TYPE.SWEEP:
			case UIStory.QUEST_CLEAR_TYPE.SUBJUGATION:
				return 2f;
				default : return 0f;
		}
	}

	/// <summary>
	/// ストーリークエスト用クリア演出のスキップ
	/// </summary>
	/// <param name="g"></param>
	void On_SimpleTapClear( Gesture g ) {
		// The accept sound plays only on the first tap that releases the wait. Later taps just set
		// the flag again.
		if( !m_isClearNext ) SoundManager.SePlay( SoundManager.SE_ID._ACCEPT );

		m_isClearNext = true;
	}

	#endregion

	#region MENU

	public void BgZoomIn(float _time, iTween.EaseType _easeType) {
		if( _time > 0f ) {
			// Zooming in tweens both tiles' height from tile 1's current height to 700. Zooming
			// out uses 400 with the same tween name, so each call cancels the other's running
			// tween.
			iTween.StopByName( this.gameObject, "ValuToBg" );
			iTween.ValueTo(gameObject,iTween.Hash(
				"name", "ValuToBg",
				"from",loopBackGround1.height,
				"to",700,
				"time",_time,
				"onupdate","SetBgSize",
				"easeType",_easeType
				));
		} else {
			SetBgSize( 700 );
		}
	}

	public void BgZoomOut(float _time, iTween.EaseType _easeType) {
		if( _time > 0f ) {
			iTween.StopByName( this.gameObject, "ValuToBg" );
			iTween.ValueTo(gameObject,iTween.Hash(
				"name", "ValuToBg",
				"from",loopBackGround1.height,
				"to",400,
				"time",_time,
				"onupdate","SetBgSize",
				"easeType",_easeType
				));
		} else {
			SetBgSize( 400 );
		}
	}

	/// <summary>
	/// Called each frame by the "ValuToBg" tween, and directly for an instant zoom. Both tiles
	/// always get the same height.
	/// </summary>
	private void SetBgSize(int val) {
		loopBackGround1.height = val;
		loopBackGround2.height = val;
	}

	#endregion

	#region 中間報酬後選択演出

	/// <summary>
	/// 演出で使用する入力オブジェクト
	/// </summary>
	public enum TOGGLE_MIDDLE_RESULT
	{
		/// <summary>
		/// 通常
		/// </summary>
		CARD_SILVER = 0,

		/// <summary>
		/// 黄金演出が出来た場合の黄金
		/// </summary>
		CARD_GOLD = 1,

		/// <summary>
		/// 近い側のAPの演出が出来た場合
		/// </summary>
		AP_NEAR = 2,

		/// <summary>
		/// 遠い側のAPの演出が出来た場合
		/// </summary>
		AP_FAR = 3,

		/// <summary>
		/// 近い側のBPの演出が出来た場合
		/// </summary>
		BP_NEAR = 4,

		/// <summary>
		/// 遠い側のBPの演出が出来た場合
		/// </summary>
		BP_FAR = 5,
	};
	
	/// <summary>
	/// Holds the callback of the most recent MoveCardPop. A new call replaces it, even with null.
	/// </summary>
	private Action m_cbCardPop = null;
	
	public void MoveCardPop( TOGGLE_MIDDLE_RESULT middleResult, Action _callback=null ) {
		//遷移元のステートを予め設定
		this.toggleMiddleResult.indexValue = (int)middleResult;
		// Only the far AP and BP effects swap their far-side objects. The near and card effects
		// use just the toggle index.
		switch( middleResult )
		{
			case TOGGLE_MIDDLE_RESULT.AP_FAR:
				this.goApFarShow.gameObject.SetActive( true );
				this.goAPFarHide.gameObject.SetActive( false );
			break;
			case TOGGLE_MIDDLE_RESULT.BP_FAR:
				this.goBpFarShow.gameObject.SetActive( true );
				this.goBPFarHide.gameObject.SetActive( false );
			break;
		}

		m_cbCardPop = _callback;
		
		// The card starts at (480, 188) and eases in to x 200 over one second.
		cardPop.transform.localPosition = new Vector3( 480, 188, 0 );
		string sName = "MoveTo__cardPop";
		iTween.StopByName( cardPop, sName );
		// oncompletetarget points iTween at this screen, so completeCardPop runs here rather than
		// on cardPop.
		iTween.MoveTo( cardPop, iTween.Hash(
			"name", sName, "x", 200f,
			"isLocal", true, "time", 1f, "delay", 0f,
			"easeType", iTween.EaseType.easeInQuart,
			"oncomplete", "completeCardPop", "oncompletetarget", gameObject )
		);
	}
	
	/// <summary>
	/// The callback runs once and is cleared, so a repeated completion does nothing.
	/// </summary>
	void completeCardPop() {
		if( m_cbCardPop != null ) {
			m_cbCardPop();
			m_cbCardPop = null;
		}
	}

	#endregion

	#region イベント

	/// <summary>
	/// マイン獲得エフェクト再生.
	/// </summary>
	public void PlayMineEffect(Vector3 enemyPos, int rewardId) {
		// Needs m_EventMine, which InitEventUI creates only for MINE quests.
		m_EventMine.ItemGetEffect.PlayEffect(enemyPos, rewardId);
	}

	#endregion

	#region ボタンコール

	/// <summary>
	/// IsActionTap turns this touch object on and off together with the tap area's collider.
	/// </summary>
	public GameObject objTouch;

	/// <summary>
	/// ボタン有効組
	/// </summary>
	[SerializeField] List<UIButtonTween> buttonList;
	/// <summary>
	/// タッチオブジェクト
	/// </summary>
	[SerializeField] UIButtonTween touchObject;
	/// <summary>
	/// タップエリアのボタン
	/// </summary>
	[SerializeField] UIButtonTween buttonTapArea;
	/// <summary>
	/// レイド一覧へ遷移
	/// </summary>
	[SerializeField] UIButtonTween buttonRaidList;
	/// <summary>
	/// ギルドバトルへ遷移
	/// </summary>
	[SerializeField] UIButtonTween buttonGuildBattle;
	/// <summary>
	/// オートボタン
	/// </summary>
	[SerializeField] UIButtonTween buttonAutoActive;
	[SerializeField] UIButtonTween buttonAutoInActive;
	/// <summary>
	/// 戻るボタン
	/// </summary>
	UIButtonTween buttonBack;

	/// <summary>
	/// キャンペーン系ボタン
	/// </summary>
	[SerializeField] GameObject toggleCampaginParent = null;
	[SerializeField] UICompositeToggle toggleCampagin = null;

	/// <summary>
	/// ボタンが押されたとき
	/// </summary>
	public void OnClick_DebugLog()
	{
	}

	public void OnClick_TouchObject() {
		// Ignored unless tapping is enabled. It switches to the auto-only state before notifying
		// the manager, so a second tap in the same frame is dropped.
		if(!IsActionTap)	return;
		SetButtonActive(false, true, false);
		TutorialBattleManager.Instance.OnTapAction();
	}

	public void OnClick_ButtonAuto() {
		if(!IsAutoBtn)	return;

	}

	public void ForceAutoStop() {
		// Turns auto attack off through the manager. SetBossBattleUI calls it before showing the
		// boss part.
		TutorialBattleManager.Instance.OnClickButtonAuto( false );
	}
	public void OnClick_BackQuest() {

		if(!IsOtherBtn)	return;

		RsUtil.StartCoroutineSafe( this, co_BackQuest() );
	}

	private IEnumerator co_BackQuest() {

		// All input is disabled first, so nothing else can be pressed while the exit runs.
		SetButtonActive(false, false, false);

		// Mine quests ask for confirmation first. The callback sets result to 1 to continue or 2
		// to cancel, and 0 means the dialog is still open.
		if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.MINE) {

			int result = 0;

			ShowMineExitDialog(UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			});

			while(result == 0) {
				yield return null;
			}

			// On cancel, all three input groups are enabled again and the coroutine ends without
			// leaving the quest.
			if(result == 2) {
				SetButtonActive(true, true, true);
				yield break;
			}
		}

		TutorialBattleManager.Instance.OnClick_BackQuestList();
	}

	public void OnClick_GoGuildBattle() {

		if(!IsOtherBtn)	return;

		// Without team data the dialog opens and the buttons stay as they were. The coroutine,
		// which disables input, starts only when a team exists.
		if(masterDataManager.Instance.UserTeamInfo == null ||masterDataManager.Instance.UserTeamInfo.teamData==null)
		{
			RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData");
		}
		else
		{
			RsUtil.StartCoroutineSafe( this, co_GoGuildBattle() );
		}
	}

	private IEnumerator co_GoGuildBattle() {

		SetButtonActive(false, false, false);

		if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.MINE) {
			
			int result = 0;
			
			ShowMineExitDialog(UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			});
			
			while(result == 0) {
				yield return null;
			}
			
			if(result == 2) {
				SetButtonActive(true, true, true);
				yield break;
			}
		}

		TutorialBattleManager.Instance.OnClick_GoGuildBattle();
	}

	public void OnClick_RaidInfo() {

		if(!IsOtherBtn)	return;

		RsUtil.StartCoroutineSafe( this, co_RaidInfo() );

	}
	private IEnumerator co_RaidInfo() {
		SetButtonActive(false, false, false);

		if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.MINE) {
			
			int result = 0;
			
			ShowMineExitDialog(UIDialogMineExit.ExitType.QUEST, (int x) => {
				result = x;
			});
			
			while(result == 0) {
				yield return null;
			}
			
			if(result == 2) {
				SetButtonActive(true, true, true);
				yield break;
			}
		}

		LogHelper.Log("======onclick raid");

		// Requests the raid boss list, then opens the raid list dialog. Closing the dialog enables
		// input again, and the dialog's own callback finalizes the quest.
		APIRequestRaidbossList request = new APIRequestRaidbossList();
		APIAgent.Instance.Access<uUserRaidbossList>(
				request, (uUserRaidbossList res) => {
			UIDialogRaidList dg = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", false, (int x) => {
				SetButtonActive( true, true, true );
			});
			dg.QuestFlg = true;
			dg.mCallBack = () => {
				TutorialBattleManager.Instance.FinalizeQuest(true);//先に戻るを戻り先変更
			};
		}, (APIError e) => {
			// On an API error all input is enabled again, so the screen does not stay locked.
			SetButtonActive( true, true, true );
		});
	}

	//ハイアンドロー仕様なし
	public void OnClick_Hi() {
		
	}
	
	//ハイアンドロー仕様なし
	public void OnClick_Low() {

	}

	/// <summary>
	/// マイン退出ダイアログ表示.
	/// </summary>
	public void ShowMineExitDialog(UIDialogMineExit.ExitType exitType, Action<int> _act) {
		// Cancel maps to 2 and OK maps to 1. Any other dialog result calls nothing, so a waiting
		// coroutine keeps polling.
		UIDialogMineExit dg = UIDialogMineExit.ShowDialog(exitType, (int x) => {
			if(x == RsCommandValue.Cancel) {
				_act(2);
			} else if(x == RsCommandValue.OK) {
				_act(1);
			}
		});
	}


	public void AddDoorPointTmp(int point)
	{
		// Needs m_EventDoorQuest, which InitEventUI creates only for DOOR quests.
		m_EventDoorQuest.AddPointTmp(point);
	}



	public UIPartsEventMetalRash GetEventMetalRashUI() {
		return this.m_EventMetalRash;
	}

	#endregion




	#region 小まめ処理

	/// <summary>
	/// alpha 1 で黒指定
	/// </summary>
	public void SetBlack() {
		// The barrier is activated before its alpha is set, because OnAwake left it inactive.
		this.effectBarrier.gameObject.SetActive (true);
		effectBarrier.alpha = 1;
	}

	private float blackOutTime = 0.8f;
	/// <summary>
	/// 黒から戻す処理
	/// </summary>
	public void SetBlackOut(float delay)
	{
		// The barrier's alpha fades from 1 to 0 over blackOutTime (0.8 seconds) with spring
		// easing, after the given delay. OnUpdateAlpha writes each value.
		RsiTween.ValueTo(gameObject, new RsiTween.CallbackUpdate(this.OnUpdateAlpha), 1f, 0f, blackOutTime, iTween.EaseType.spring, delay);
	}

	private void OnUpdateAlpha(float alpha)
	{
		effectBarrier.alpha = alpha;
	}


	#endregion

	#region 画面初期化

	/// <summary>
	/// API取得後のUI初期化
	/// </summary>
	public void InitUI_APIAfter(Action callback = null) {
		// The debug type skips all raid setup. Story quests hide the raid button in place of
		// reading the occurrence data, and all other non-debug types run SetRaidAppearInfo before
		// SetUIRaidInfo.
		if(TutorialBattleManager.Instance.questType != TutorialBattleManager.QUEST_TYPE._DEBUG) {
			if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.STORY) {
				this.raidButtonToggle.gameObject.SetActive(false);
			} else {
				SetRaidAppearInfo();
			}
			SetUIRaidInfo();
		}
		// The marquee and the guild button are set for every type, including debug, before the
		// optional callback runs.
		SetMarquee();
		guildButton.SetValue();
		RsUtil.Call(callback);
	}

	/// <summary>
	/// UI初期化
	/// </summary>
	public IEnumerator InitUI(Action callback = null) {
		// The clear animation is created first, so co_DispQuestClear can reuse it later.
		CacheClear();

		// Event parts and the subdue panel are skipped in debug mode, so EventUI stays null there.
		if(TutorialBattleManager.Instance.questType != TutorialBattleManager.QUEST_TYPE._DEBUG) {
			InitEventUI();
			SetUISubdueMissionAndAreaClear();
		}

		AddSeCache();
		SetQuestInfo();

		//討伐率
		int progress = 0;
		// Story quests read the story progress field, and all other types the mission progress
		// field. Progress of 100 or more counts as already cleared.
		if(TutorialBattleManager.Instance.questType == TutorialBattleManager.QUEST_TYPE.STORY) {
			progress = masterDataManager.questWork.SelectStoryMissionProgress;
		} else {
			progress = masterDataManager.questWork.SelectMissionProgress;
		}
		SetComp(progress);
		isAlreadyCleared = progress >= 100;

		SetStatusUI();

		//背景の初期位置
		if(loopBackGround1 != null) {
			// Tile 1 starts at x -320 and tile 2 at X_BASE (640), both at y 568, which puts them
			// 960 units apart. The stored scroll positions are then copied from the transforms.
			loopBackGround1.transform.localPosition = new Vector3(-320, 568, 0);
		}
		if(loopBackGround2 != null) {
			loopBackGround2.transform.localPosition = new Vector3(X_BASE, 568, 0);
		}
		m_bgPos1 = loopBackGround1.transform.localPosition;
		m_bgPos2 = loopBackGround2.transform.localPosition;
		m_vMov = new Vector3(-20, 0, 0);
		IsScroll = false;

		// The properties are assigned directly because SetButtonActive does nothing before the
		// manager has finished initializing.
		IsActionTap = false;
		IsAutoBtn = false;
		IsOtherBtn = false;
		SetButtonActive(false, false, false);

		// The background load finishes before the material loads start.
		yield return RsUtil.StartCoroutineSafe(this, SetBackground());

		//AutoMode用のマテリアル読み込み
		int finishLoadedNum = 0;
		string path1 = "UIParts/Quest/Quest_BG_Battle_AutoMode";
		string path2 = "UIParts/Quest/QuestUI01_Obi_Auto_Inactive";
		string path3 = "UIParts/Quest/QuestUI01_ObiInner_Auto_Inactive";
		// The three auto-mode materials load in parallel. Each callback assigns its material to
		// its texture list and adds one to the counter.
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path1, (Material x) => {
			foreach(UITexture tex in textureListAutoMode) {
				tex.material = x;
			}
			finishLoadedNum++;
		});
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path2, (Material x) => {
			foreach(UITexture tex in textureListObiAutoMode) {
				tex.material = x;
			}
			finishLoadedNum++;
		});
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path3, (Material x) => {
			foreach(UITexture tex in textureListObiInnerAutoMode) {
				tex.material = x;
			}
			finishLoadedNum++;
		});

		// The callback runs only after all three materials have arrived.
		while(finishLoadedNum < 3) {
			yield return null;
		}

		RsUtil.Call(callback);
	}

	/// <summary>
	/// SEをキャッシュしておく
	/// </summary>
	private void AddSeCache() {
		// Preloads the clear and accept sounds that the clear sequences and the tap skip play.
		SoundManager.SeAddAudioClipCache(SoundManager.SE_ID._quest_clear);
		SoundManager.SeAddAudioClipCache(SoundManager.SE_ID._ACCEPT);
	}

	/// <summary>
	/// クエストクリア演出を事前に生成しておく
	/// </summary>
	private void CacheClear() {
		// The clear animation is created hidden and kept in animationQuestClear.
		UIAnimationQuestClear anim = RsGUIManager.CreateUI("Animation/UIAnimationQuestClear", frontAnimParent).GetComponent<UIAnimationQuestClear>();
		anim.gameObject.SetActive(false);
		this.animationQuestClear = anim;
	}

	/// <summary>
	/// レイドへ移る前に討伐率を保存する
	/// </summary>
	public void SaveForRaid() {
		// The rate is truncated when stored: a shown rate of 37.8 is saved as 37.
		masterDataManager.questWork.SelectMissionProgress = (int)m_preComp;
	}

	#endregion

}
