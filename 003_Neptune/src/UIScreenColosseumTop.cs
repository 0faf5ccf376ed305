/*
 * Drives the colosseum top screen: OnAwake fires one hidden batched API request whose callbacks
 * store the marquee texts and set isLoad, and Init builds the footer, background and BGM, then
 * waits on isLoad before filling battle labels and campaign markers from masterDataManager. If the
 * Excalibur movie is still unwatched and the player's rank is outside the beginner league, Init
 * hands off to the tutorial scene and calls InitFailed instead of finishing. OnShown, directly or
 * after the logo fade, starts the marquee and CheckSubEvent, which picks the town lock talk or
 * notices followed by a sub tutorial, login bonus or greeting talk, and StartInitAnim then fades
 * the canvases in. The talk helpers share TalkStartObj, sliding it to talkMoveX and scale 1.2 when
 * a talk starts and back to x 0 and scale 1 when it ends, and they wait on local isFinish flags
 * set by talk and dialog callbacks. The timeline table is fed through the UITableViewListener
 * methods from ListForTableView, reusing pooled cells.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using MiniJSON;

/// <summary>
/// コロシアムトップ画面
/// </summary>
public class UIScreenColosseumTop : UIScreen, UITableViewListener
{
	/// <summary>
	/// PlayerPrefs key holding DateTime.Now.DayOfYear from the last equip advice talk;
	/// CheckColosseumEquip2 compares it with today's day of year, so the advice is shown at most
	/// once per day number. Only the day number is stored, not the year.
	/// </summary>
	private const string LAST_SHOW_PVP_EQUIP_ALERT = "LastShowPvpEquipAlert";
	/// <summary>
	/// Created in Init under Go_Footer before the first yield.
	/// </summary>
	private UIPartsPocoSystem poco;

	[SerializeField]
	private UITableViewWrapper TableView;					// 表示するテーブルビュー
	/// <summary>
	/// Stays null until InitSocialMessageList copies a non-empty timeline history into it;
	/// NumberOfCell returns 0 and CellForRowAtIndexPath returns null while it is null.
	/// </summary>
	private List<uBattleTowerTimeLineData> ListForTableView;// テーブルビューに反映するデータ

	[SerializeField]
	private UICanvasWidgetBase canvasLogo;		//! 画面ロゴ用のキャンバス？
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	[SerializeField]
	private UICanvasWidgetBase canvasAnimMainPart;
	[SerializeField]
	private UICanvasWidgetBase canvasHideObj;
	[SerializeField]
	private UICanvasWidgetBase canvasStya;
	[SerializeField]
	private UICanvasWidgetBase canvasFooter;
	[SerializeField]
	private UICompositeToggle footerToggle;
	[SerializeField]
	private UIPanel panelTitle;
	[SerializeField]
	private UIViewColosseumLeagueUserStatusSummary leagueUserSummary;
	[SerializeField]
	private UIViewBattleStatusSummary viewBattleStatusSummary;
	[SerializeField]
	private GameObject TalkHideObj;
	[SerializeField]
	private GameObject SkipButton;
	[SerializeField]
	private UIPartsTalkCharaEx NaviChara;
	[SerializeField]
	private GameObject TalkButton;
	[SerializeField]
	private GameObject TalkStartObj;
	[SerializeField]
	private UIPartsPVPPromoCountDown Parts_PromoCD;
	[SerializeField]
	private UICompositeToggle Toggle_BattleButton;			// Index 0 無料バトル Index 1:BP消費バトル
	[SerializeField]
	private UILabel Label_BattleBP;                        // 戦闘開始ボタンのBP消費テキスト
	[SerializeField]
	private UILabel Label_BattleBP_Glow;
	[SerializeField]
	private UILabel Label_BattleBP2;                        // 戦闘開始ボタンのBP消費テキスト
	[SerializeField]
	private UILabel Label_BattleBP2_Glow;
	[SerializeField]
	private UILabel Label_FreeBattleCnt;                    // 無料バトル残り回数
	[SerializeField]
	private UILabel Label_BattleBP_Rookie;
	[SerializeField]
	private UILabel Label_BattleBP_Rookie_Glow;
	[SerializeField]
	private UILabel Label_BattleBP_Rookie2;
	[SerializeField]
	private UILabel Label_BattleBP_Rookie2_Glow;
	[SerializeField]
	private UILabel Label_FreeBattleCnt_Rookie;                    // 無料バトル残り回数
	[SerializeField]
	private List<UICompositeToggle> toggleBpNotFree;		//!< ポイント消費の場合は有効になるトグル
	[SerializeField]
	private UIViewColosseumLeagueSummary View_LeagueDown;
	[SerializeField]
	private UIPartsPVPStayBonus Parts_StayBonus;
	[SerializeField]
	private UILabel Label_LeagueNameForStayBonus;
	[SerializeField]
	private GameObject Obj_EntakuBanner;					//!< エンタクバナー
	[SerializeField]
	private GameObject Obj_TodayCampaign;
	[SerializeField]
	private UILabel Label_TodayCampaign;                    //!< 開催中キャンペーン名

	[SerializeField]
	private UITexture BG;
	[SerializeField]
	private GameObject zoomTargetObj;
	private Action m_ZoomEndCallback;
	[SerializeField]
	private UILabel m_LabelBonus;
	[SerializeField]
	private GameObject iconPvpCampaign;						// PVPコインキャンペーンアイコン

	[SerializeField]
	private GameObject StyaBonus;
	[SerializeField]
	private GameObject PvpPower;
	[SerializeField]
	private GameObject Obj_TodayPoint;                        // 当日獲得Ptラベル
	[SerializeField]
	private UILabel Label_TodayBattlePoint;                 // 当日獲得Pt
	[SerializeField]
	private UILabel Label_MonthBattlePointTitle;            // ＊月獲得Pt
	[SerializeField]
	private UILabel Label_MonthBattlePoint;                 // ＊月獲得Pt
	/// <summary>
	/// Set only in CheckSubEvent's fallback branch (no sub tutorial, no login bonus); SetInitTalk
	/// reads it to decide whether to start the random INIT greeting.
	/// </summary>
	private bool isInitTalk;
	[SerializeField]
	private UIPanel footer;
	[SerializeField]
	private UISprite spriteBgBlack;
	[SerializeField]
	private UISprite battleLeagueButtonSprite;
	[SerializeField]
	private UIButtonTween battleLeagueButtonTween;
	[SerializeField]
	private UIScrollStringFont marquee;	//  メッセージを出す部分
	[SerializeField]
	private UIDragDrawer dragDrawer;
	[SerializeField]
	private UITable Table_FooterSocial;
	[SerializeField]
	private UIScrollView Scroll_FooterSocial;
	[SerializeField]
	private UILabel Label_NoMessage;
	[SerializeField]
	private GameObject overFade;
	[SerializeField]
	private UIButtonTween roookieLeagueButton;
	[SerializeField]
	private GameObject Go_Footer;
	[SerializeField]
	private GameObject Go_ChangeLeagueLimit_1;
	[SerializeField]
	private GameObject Go_ChangeLeagueLimit_2;

	[SerializeField]
	private GameObject goEntaku;			// エンタク関連

	[SerializeField]
	private GameObject goCampaign;			// EXキャンペーン
	[SerializeField]
	private UILabel labelCampaign;

	/// <summary>
	/// Guard so InitSocialMessageList fills the table at most once per screen instance.
	/// </summary>
	private bool initSocialMessage = false;
	/// <summary>
	/// Filled from the marquee response in CommandLeagueInfo's success callback; it stays null when
	/// the request fails, and StartMarquee then returns without starting the scroll.
	/// </summary>
	private List<string> messageList;

	/// <summary>
	/// Consumed by OnShown: on a first show with this set, it is reset to false and the logo fade
	/// runs before the marquee and sub event checks.
	/// </summary>
	[HideInInspector]
	public bool IsLogoAnim;
	/// <summary>
	/// Set by CheckSubEvent when the COLOSSEUM_TOP sub tutorial is pending or the Excalibur
	/// after-movie step is in progress; StartInitAnim reads it to run the sub tutorial talks and
	/// then clears it.
	/// </summary>
	private bool isSubTutorialColossenumTop;
	/// <summary>
	/// Set by SubTutorialTalk in its after-Excalibur branch; StartInitAnim then skips both
	/// follow-up tutorial talks.
	/// </summary>
	private bool isAfterExcalibur;
	/// <summary>
	/// Reset at the start of PlayNotice and set by PlayNoticeLeagueAdd when a new league version
	/// has not yet been recorded; PlayNotice uses it to decide on the LEAGUE_ADD talk.
	/// </summary>
	private bool isNoticeLeagueAdd;

	/// <summary>
	/// 戦闘結果
	/// </summary>
	public uBattleTowerBattle BattleResultData { get; set; }

	/// <summary>
	/// Duration in seconds of every TalkStartObj slide and scale tween, and of the wait after each
	/// one.
	/// </summary>
	private float talkMoveTime = 0.3f;
	/// <summary>
	/// Local x that StartTalkAnim and ZoomToSakura move TalkStartObj to; EndTalkCo and
	/// ZoomOutSakura move it back to 0.
	/// </summary>
	private float talkMoveX = -120;

	/// <summary>
	/// Set true only by the callback passed to CommandLeagueInfo; Init polls it.
	/// </summary>
	bool isLoad = false;
	/// <summary>
	/// 起動
	/// </summary>
	protected override void OnAwake()
	{
		// The league request starts here, before Init runs, so the network round trip overlaps
		// with the footer, background and BGM setup; Init's isLoad loop joins the two.
		base.OnAwake();
		isLoad = false;
		RsUtil.StartCoroutineSafe( this, CommandLeagueInfo ( () => {
			isLoad = true;
			LogHelper.Log ("drararen_log _____ colosseumtop : AAA");
		} ) );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init()
	{
		// The listener must be set before InitSocialMessageList calls TableView.Rebuild, which
		// asks this class for the cell count and cells.
		TableView.Listener = this;

		poco = UIPartsPocoSystem.Create( Go_Footer );
		yield return null;

		NaviChara.gameObject.SetActive( true );
		TalkButton.SetActive( false );

		// Puts the title panel 8 depth steps above maxDepth so it draws over the other canvases.
		panelTitle.depth = maxDepth + 8; //一番前にする
		canvasAnim.CanvasIn();
		canvasAnimMainPart.CanvasIn();
		canvasStya.CanvasIn();
		canvasFooter.CanvasIn();

		// Yields until the background texture load finishes; the callback assigns the loaded
		// texture to BG.
		yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("ColosseumTalkBG", (x)=>BG.mainTexture = x);

		// フッタ戻るボタン
		var commonBack = UIPartsCommonBack.Create( footer );
		commonBack.ForceSetButton( "UIScreenLoginBonus", 1 );

		SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM018, 1f, true );

		// Init waits here until CommandLeagueInfo, started in OnAwake, has run its success
		// callback; the master data read below is only filled after that. If the batched request
		// fails, the error callback also sets isLoad, so this loop still ends.
		LogHelper.Log ("drararen_log _____ colosseumtop : BBB");

		// 通信待ち
		while( !isLoad ){
			yield return null;
		}

		// Runs only after isLoad, so the campaign reward marker uses data present after the league
		// request returned.
		UIColosseum.SetCampaignReward( goCampaign, labelCampaign, "デイリー報酬" );

		// マスターデータ取得
		var live_userdata       = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		// The free battle count and the rank's beginner flag choose which label set
		// SetFreeBattleCount writes; the beginner league hides the daily point label instead of
		// filling today and month totals.
		var live_living_ticket  = live_userdata.freeBattleCnt;
		var live_currentRankData    = masterDataManager.Instance.GetBattleTowerRankData( live_userdata.rank );
		this.SetFreeBattleCount( live_living_ticket, live_currentRankData.IsBeginnerLeague );
		if( live_currentRankData.IsBeginnerLeague ){
			Obj_TodayPoint.SetActive( false );
		}else{
			// 当日獲得Pt
			this.SetTodayBattlePt();
			// ＊月獲得Pt
			this.SetMonthBattlePt();
		}
		this.SetTodayCanpaign();

		if ( live_currentRankData != null && m_LabelBonus != null )
			m_LabelBonus.text = live_currentRankData.EffectDetail;

		if( leagueUserSummary ){
			leagueUserSummary.TargetUserId = Neptune.OAuth.NpOAuth.Instance.UserId;
		}

		Parts_PromoCD.gameObject.SetActive( false );

		// 初期インデックス
		if( live_currentRankData.IsBeginnerLeague ){
			// Beginner league uses index 2 of the battle button toggle; every other league starts
			// at index 0.
			Toggle_BattleButton.indexValue = 2;
		}else{
			Toggle_BattleButton.indexValue = 0;
		}

		LogHelper.Log ("drararen_log _____ colosseumtop : CCC");

		// 装備レイアウト、ジョブ
		if( viewBattleStatusSummary ){
			viewBattleStatusSummary.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
			viewBattleStatusSummary.JobId = masterDataManager.Instance.UserJobColosseum.jobId;
			viewBattleStatusSummary.AvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}
		// エンタクバナー
		if( Obj_EntakuBanner ){
			// The banner is shown everywhere except the beginner league.
			Obj_EntakuBanner.SetActive( !live_currentRankData.IsBeginnerLeague );
		}
		// キャンペーンアイコン
		if( iconPvpCampaign != null ){
			// The icon starts hidden and, after one frame, is turned on if any campaign in
			// HoldingPeriod has type BattleTower while the player is outside the beginner league;
			// later matches leave it on, and no match leaves it hidden.
			iconPvpCampaign.SetActive( false );

			yield return null;

			if( masterDataManager.Instance.CampaignList != null ) {
				LogHelper.Log (">@>@>@>@> CampaignList Count : " + masterDataManager.Instance.CampaignList.campaignList);
				foreach( var campaignData in masterDataManager.Instance.CampaignList.campaignList ) {
					// オープン前、イベント中、開催予定除外
					if( campaignData.status != uCampaignData.eStatus.HoldingPeriod ) continue;

					// 初心者リーグなら無視
					if( live_currentRankData != null && !live_currentRankData.IsBeginnerLeague ){
						if( campaignData.type == uCampaignData.eType.BattleTower ){
							iconPvpCampaign.SetActive( true );
						}
					}
				}
			}


		}

		CoinExchangeApply();

		// ナカマルくん同時リクエスト待ちループ
		while( !UIDialogLoadingBarrier.IsLimitShowTime(0.2f) ){
			yield return null;
		}

		//選択後始めて見れる時01
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT ) ){
			if ( this.TalkHideObj != null ){
				this.TalkHideObj.SetActive( false );
			}
			if ( this.NaviChara != null ){
				this.NaviChara.gameObject.SetActive( false );
			}
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe( this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync( "evt_talk_colosseum_001" ) );
		}

		//ザ・チュートリアル戦後.
		if( this.IsBeforeExcalibur() == true ){
			int l_nAfterRank = ( BattleResultData == null )
				? live_userdata.rank : BattleResultData.afterRank;

			var l_cBefore = masterDataManager.Instance.GetBattleTowerRankData( l_nAfterRank );
			if( ! l_cBefore.IsBeginnerLeague ){
				this.co_PlayTutorial();
				this.InitFailed();
				yield break;
			}
		}

		// goEntaku is shown when any master rank entry is an entaku league and hidden when none
		// is.
		BattleTowerRankData l_cData = masterDataManager.Instance.MasterBattleRankList.Find( ( x ) => { return ( bool )( x.IsEntakuLeague ); } );
		goEntaku.SetActive( ( null != l_cData ) );


		canvasLogo.CanvasIn();


		// Pools the two item prefabs used by the list cells; OnDestroy releases the
		// UIPartsPVPLeagueInfoItem pool.
		RsGUIManager.PoolPrefabUI<UIPartsPVPLeagueInfoItem>( "UIPartsPVPLeagueInfoItem" );
		RsGUIManager.PoolPrefabUI<UIPartsPVPMessageItem>( "UIPartsPVPMessageItem" );

		// Started without waiting, so Init returns while the timeline table is still being
		// rebuilt.
		RsUtil.StartCoroutineSafe( this, this.InitSocialMessageList() );
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		RsGUIManager.ReleasePrefabUI("UIPartsPVPLeagueInfoItem");
	}
	/// <summary>
	/// 表示
	/// </summary>
	protected override void OnShown()
	{
		// Both branches end by starting the marquee and CheckSubEvent; on a first show with
		// IsLogoAnim set, FadeLogo starts them only after the logo has faded in and out.
		RsSingleton<TalkManager>.Instance.CloseTalkForce();
		if (!isBacked && IsLogoAnim ) {
			IsLogoAnim = false;
			RsUtil.StartCoroutineSafe (this, FadeLogo ());
		} else {
			canvasLogo.CanvasOut ();
			RsUtil.StartCoroutineSafe( this, CheckSubEvent() );
			StartMarquee ();
		}

	}
	private void co_PlayTutorial(){
		// With the COLOSSEUM_LEAGUE sub tutorial pending, it is first ended through
		// AccessSubTutorialEnd and the opening scene plays from that callback; otherwise the scene
		// plays at once. The method itself returns before the scene plays in the first case.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_LEAGUE ) ){
			RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_LEAGUE, ()=>
			{
				RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_Excalibur(false);
			});
		}else{
			LogHelper.Log ("drararen_log >@>@>@>@> co_PlayTutorial B-2");
			RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_Excalibur(false);
		}
	}

	/// <summary>
	/// ロゴフェード
	/// </summary>
	IEnumerator FadeLogo()
	{
		// The forefront barrier blocks input for the whole logo sequence: fade in, a 1 second
		// hold, fade out.
		RsGUIManager.ShowBarrier (false,UIBarrier.BarrierType.Forefront);
		canvasLogo.gameObject.SetActive( true );
		yield return RsUtil.StartCoroutineSafe( this, canvasLogo.FadeIn( true ) );
		yield return new WaitForSeconds( 1 );
		yield return RsUtil.StartCoroutineSafe( this, canvasLogo.FadeOut( true, false ) );
		canvasLogo.CanvasOut();
		RsGUIManager.HideBarrier( false,UIBarrier.BarrierType.Forefront );
		StartMarquee ();

		RsUtil.StartCoroutineSafe( this, CheckSubEvent() );
	}

	/// <summary>
	/// エクス起動後のチュートリアルが終了しているか
	/// </summary>
	private bool IsBootExcaliburAfterFinished(){
		// Two detect bits, movie watched (W) and after-movie step done (A), give three states:
		// IsBeforeExcalibur is !W, IsBootExcaliburAfter is W && !A, and this method is W && A.
		return ( APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE )
				&& APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE_AFTER ) );
	}

	/// <summary>
	/// エクス起動後のチュートリアルが途中か
	/// </summary>
	private bool IsBootExcaliburAfter(){
		return ( APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE )
				&& ! APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE_AFTER ) );
	}

	/// <summary>
	/// ザ・チュートリアル戦前か
	/// </summary>
	private bool IsBeforeExcalibur(){
		return ( ! APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE ) );
	}


	/// <summary>
	/// サブチュートリアルイベントのチェック
	/// </summary>
	IEnumerator CheckSubEvent()
	{
		// Cleared when another talk flow takes over the screen; otherwise StartInitAnim runs at
		// the end.
		bool start_anim = true;

		// TownLockTalk ends by going back through the base back button, so the init animation is
		// not started.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT ) )
		{
			TownLockTalk ();
			start_anim = false;
		}
		else
		{

			// Notices (league add, rank move, rewards, league down, promotion timeout) play first,
			// then one branch below is chosen.
			yield return RsUtil.StartCoroutineSafe( this, PlayNotice ());

		// The sub tutorial branches raise the forefront barrier and mark the screen for
		// StartInitAnim; the power display is shown only once the deck edit sub tutorial is no
		// longer pending.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_TOP ) ){
			RsGUIManager.ShowBarrier( false, UIBarrier.BarrierType.Forefront );
			this.isSubTutorialColossenumTop = true;

			// 戦力表示
			TutorialManager.SUB_TUTORIAL_ID subTutorialIdDeckEdit = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT;
			PvpPower.SetActive ( !RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( subTutorialIdDeckEdit ) );
		}else if( this.IsBootExcaliburAfter() ) {
			RsGUIManager.ShowBarrier( false, UIBarrier.BarrierType.Forefront );
			this.isSubTutorialColossenumTop = true;
			PvpPower.SetActive ( false );
		}else if( masterDataManager.Instance.BattleTowerUserStatus.ExistsLoginBonus ){
			// The login bonus talk runs its own slide, dialog and EndTalk, which starts
			// StartInitAnim itself, so start_anim is cleared here.
			RsUtil.StartCoroutineSafe( this, StartTalk( "LOGIN_BONUS", false ) );
			start_anim = false;
		}else {
			this.isInitTalk = true;
		}
		}

		if( start_anim ){
			// Passing false keeps SetInitTalk from fading canvasHideObj in again.
			RsUtil.StartCoroutineSafe( this, this.StartInitAnim( false ) );
		}



	}

	IEnumerator StartInitAnim( bool isCanvasAnim = true ){

		// Sub tutorial talk runs before the canvases fade in.
		if ( this.isSubTutorialColossenumTop ) {
			yield return RsUtil.StartCoroutineSafe( this, this.SubTutorialTalk() );
		}

		// 自動再生開始
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// The four fades start together and are not awaited; the fixed 0.8 second wait below
		// covers them.
		RsUtil.StartCoroutineSafe( this, canvasFooter.FadeIn( false ) );
		RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn( false ) );
		RsUtil.StartCoroutineSafe( this, canvasAnimMainPart.FadeIn( false ) );
		RsUtil.StartCoroutineSafe( this, this.FadeInStyaBonus() );
		// 自動再生終了
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield return new WaitForSeconds( 0.8f );

		// Follow-up tutorial talk: none after the Excalibur step, talk 004 while deck edit is
		// pending, otherwise the go-to-league talk.
		if ( this.isSubTutorialColossenumTop ) {
			TutorialManager.SUB_TUTORIAL_ID subTutorialIdDeckEdit = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT;
			if( this.isAfterExcalibur == true ){
			}else if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( subTutorialIdDeckEdit ) ){
				yield return RsUtil.StartCoroutineSafe( this, this.SubTutorialTalk004() );
			}else{
				yield return RsUtil.StartCoroutineSafe( this, this.SubTutorialTalkGotoLeague() );
			}
		}
		this.isSubTutorialColossenumTop = false;

		// isCanvasAnim false from CheckSubEvent, EndTalkCo and the login bonus path leaves
		// canvasHideObj untouched in SetInitTalk.
		this.SetInitTalk( isCanvasAnim );

	}
	private IEnumerator FadeInStyaBonus(){
		uBattleTowerUserStatusData live_userdata = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		BattleTowerRankData live_currentRankData = masterDataManager.Instance.GetBattleTowerRankData( live_userdata.rank );
		LogHelper.LogWarning("@@@ FadeIn!!");
		// The bonus object is activated before its canvas fades in.
		StyaBonus.SetActive (true);
		yield return RsUtil.StartCoroutineSafe( this, canvasStya.FadeIn( false ) );
	}

	private void SetInitTalk( bool isCanvasAnim = true ){
		// ナカマルくん非表示
		if ( isCanvasAnim ){
			// Fades canvasHideObj in only when it is not already in.
			if( ! this.canvasHideObj.IsIn ){
				RsUtil.StartCoroutineSafe( this, this.canvasHideObj.FadeIn( false ) );
			}
		}

		// ナカマルくん削除
		UIDialogLoadingBarrier.HideDialog( 0, false );

		// 申し送り
		// 装備情報
		this.CheckColosseumEquip();
		// 装備情報からの判定
		if (!CheckColosseumEquip2 ()) {
			RsUtil.StartCoroutineSafe (this, StartTalkAnim (() => {
				EquipChangeAdviceTalk ();
			}));
		} else {
			// 初期トーク
			if (this.isInitTalk) {
				this.InitTalk ();
			}
		}

		// ザ・チュートリアル消去
		AnimatorManager.TAKE_NAME take = AnimatorManager.CurrentTakeName;
		// Leaves the BATTLE take if it is still the current animator take; OnHideNextShownBefore
		// does the same when the screen is hidden.
		if( take == AnimatorManager.TAKE_NAME.BATTLE ){
			AnimatorManager.ExitStage( take );
		}

		if (masterDataManager.Instance.GetTalkEventStatus(4) == 1) {
		}
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		// Destroys any running talk before the next screen shows.
		RsSingleton<TalkManager>.Instance.DestroyTalk();

		// ザ・チュートリアル消去
		AnimatorManager.TAKE_NAME take = AnimatorManager.CurrentTakeName;
		if( take == AnimatorManager.TAKE_NAME.BATTLE ){
			AnimatorManager.ExitStage( take );
		}
	}

	bool CheckColosseumEquip( bool ForceEquipZero = false)
	{
		uUserCardDeckSet.DECK_NUM bdeck = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
		uUserCardDeckSet.DECK_NUM edeck = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
		uUserCardDeck bdeckdata = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck (bdeck, uUserCardDeck.DECK_KIND.ATTACK);
		uUserCardDeck edeckdata = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck (edeck, uUserCardDeck.DECK_KIND.DEFENSE);

		bool rv = false;
		// Returns false when forced or when both the attack and the defense deck have nothing
		// equipped; e.g. attack 0 and defense 3 gives true.
		if (ForceEquipZero || (bdeckdata.EquipedNumber <= 0  && edeckdata.EquipedNumber <= 0)) {
			rv = false;
		} else {
			rv = true;
		}
		return rv;
	}

	private bool CheckColosseumEquip2()
	{
		ValueMisc MaxValueMisc = ValueMisc.CurrentTotalValueMisc (false);
		ValueMisc UserValueMisc = ValueMisc.CurrentTotalValueMisc (true);
		// Equipment counts as sufficient at 80% of the maximum total: with a maximum of 1000, a
		// user total of 800 returns true and 799 falls through to the date check.
		if (UserValueMisc.totalValue >= MaxValueMisc.totalValue * 0.8f) {
			return true;
		}

		// GetInt returns 0 for a missing key and DayOfYear runs from 1 to 366, so before the first
		// advice this never matches.
		if (UnityEngine.PlayerPrefs.GetInt (LAST_SHOW_PVP_EQUIP_ALERT) == DateTime.Now.DayOfYear) {
			return true;
		}

		return false;
	}
	/// <summary>
	/// コロシアムのステータスを通信して、情報をセットする
	/// </summary>
	IEnumerator CommandLeagueInfo ( Action callback )
	{
		APIAccessParameter param = new APIAccessParameter ();
		param.m_nBattleTowerLogin = 1;

		// リクエスト詰め合わせ
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			APIRequestUserMarquee marqueeRequest = new APIRequestUserMarquee();
			marqueeRequest.SetCategory( APIRequestUserMarquee.CATEGORY.COLOSSEUM_TOP );
			requestList.Add( marqueeRequest );
		}
		requestList.Add( new APIRequestSystemGetTime() );
		requestList.Add( new APIBattleTowerTimelineList() );
		{
			// コロシアムユーザーのランキング情報
			APIRequestBattleTowerUserRanking rankingRequest = new APIRequestBattleTowerUserRanking();
			rankingRequest.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			requestList.Add( rankingRequest );
		}
		requestList.Add( new APIRequestBattleTowerPointReward() );
		requestList.Add( new APIRequestBattleTowerDailyHistory() );
		requestList.Add( new APIRequestJobList() );
		requestList.Add( new APIRequestJobAvatarList() );

		// バトルタワーのステータスは直近の時間を取りたいので、スパンを取る
		APIAgent.InstanceHistory.InsertForSpan( APIAgentAccessHistory.ID.BATTLE_TOWER_USER_STATUS );

		// コロシアムのステータス
		requestList.Add( new APIRequestBattleTowerUserStatus() {
				login = 1 } );// ログインパラメータコロシアム関連の場合は1を入れる

		requestList.Add( APIAgent.Instance.GetSystemDetectGet() );

		requestList.Add( new APIRequestBattleTowerNoticeRankMove() );
		// The value of this const key is parsed as JSON in PlayNoticeLeagueAdd to list the added
		// leagues.
		APIRequestDatabaseUnityConst req = new APIRequestDatabaseUnityConst() { unityKey = "battleLeagueAddRankList" };
		requestList.Add( req );
		requestList.Add( new APIRequestBattleTowerAnalysis() );

		requestList.Add( new APIRequestCampaignColosseumReward() );

		// AccessHidden is typed to the marquee response, so the success callback receives the
		// marquee text list; both callbacks run the caller's callback, which is how isLoad gets
		// set.
		yield return APIAgent.Instance.AccessHidden<APIResponseUserMarquee>(
				requestList,
				( res ) => {
					// 取得したメッセージ格納
					messageList = res.MarqueeTextList;
					if( callback != null ){
						callback.Invoke();
					}
				},
				( e ) => {
					if( callback != null ){
						callback.Invoke();
					}
				} );
	}

	public override void OnClick_BackButton()
	{
		// The back button opens My Page instead of the base class behaviour.
		UISupporter.ReqScreenMyPage();
	}

	void OnClick_Help()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		UIDialogWebView.ShowDialog( "ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE );
	}

	void OnClick_ButtonPvp()
	{
		TutorialManager.SUB_TUTORIAL_ID subTutorialId = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_TOP;
		// While the COLOSSEUM_TOP sub tutorial is pending, it is ended first and the league screen
		// is requested from that callback; otherwise the loading dialog is shown and the screen is
		// requested at once.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( subTutorialId ) ){
			RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( subTutorialId, () =>
			{
				RsGUIManager.ReqScreen( "Colosseum/Pvp/UIScreenBattleLeague" );
			});
		}else{
			UIDialogLoadingBarrier.ShowDialog();
			RsGUIManager.ReqScreen( "Colosseum/Pvp/UIScreenBattleLeague" );
		}
	}

	void OnClick_ButtonExplainColosseum()
	{
		UIDialogWebView.ShowDialog( "ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE );
	}

	void OnClic_ButtonDownGrade()
	{
		RsGUIManager.ReqDialog( "Colosseum/UIDialogDownGrade", true, null );
	}

	void OnButtonReward()
	{
		UIDialogWebView.ShowDialog( "ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE );
	}

	void OnButtonEquip()
	{
		// Opens the status screen with IsFromBattleLeague cleared.
		masterDataManager.statusWork.IsFromBattleLeague = false;
		RsGUIManager.ReqScreen<UIScreenMyStatus>( "UIScreenMyStatus" );
	}

	void OnButtonNoEquip()
	{
		UIDialogMsg.ShowDialog( string.Empty, "闘技場装備が編成されていません\n闘技場装備をしてください", UIDialog.CommandType.OK, (x)=>{} );
	}

	void OnClick_Deck()
	{
		// Turns off the tapped button's collider so it cannot be tapped again while the status
		// screen request runs.
		var button = UIButtonTween.Current.GetComponent<UIButtonTween>();
		if( button ){
			button.activeCollider = false;
		}

		// 編成ホーム→UIScreenMyStutusへ変更になったのでここから行うようにします。
		masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_COLOSSEUM;
		masterDataManager.statusWork.IsFromBattleLeague = false;
		RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus");
	}

	void DeckCloseCallback(int v)
	{
		if(viewBattleStatusSummary){
			// Resets the battle status summary and re-runs the equip check when the deck dialog
			// closes.
			viewBattleStatusSummary.Reset();
		}
		CheckColosseumEquip();
	}

	void OnClick_EntakuButton()
	{
		RsGUIManager.ReqDialog( "Colosseum/UIDialogPVPEntakuList", false, (x)=>{} );
	}

	void OnClick_BattleCoinExchange()
	{
		// needType is set on the dialog after ReqDialog returns it; CoinExchangeCloseCallback runs
		// when it closes.
		var dialog = RsGUIManager.ReqDialog<UIDialogCoinExchangeList>( "CoinExchange/UIDialogCoinExchangeList", false, CoinExchangeCloseCallback );
		dialog.needType = UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN;
	}

	void CoinExchangeCloseCallback(int v)
	{
		CoinExchangeApply();
	}

	void CoinExchangeApply()
	{
	}

	[ContextMenu("PlayRankingStartAnim Check")]
	public void PlayRankingStartAnimCheck()
	{
		// Context menu check: seeds a dummy point reward, then plays the monthly reward dialog.
		CreateDummyForCheck();
		RsUtil.StartCoroutineSafe( this, PlayRankingStartAnim() );
	}

	void CreateDummyForCheck()
	{
		// The dummy reward has 999 points and one item reward with AssetValue 20 and AssetNum 9,
		// and it replaces masterDataManager.Instance.BattleTowerPointReward.
		uBattleTowerPointReward item = APIResponseBase.CreateInstance<uBattleTowerPointReward> (null);
		item.point = 999;
		item.rewardList = new List<uRewardListData>();
		uRewardListData reward = new uRewardListData();
		reward.AssetCategoryId = masterDataManager.eAssetCategory.ITEM;
		reward.AssetValue = 20;
		reward.AssetNum = 9;
		item.rewardList.Add(reward);
		masterDataManager.Instance.BattleTowerPointReward = item;
	}

	[ContextMenu("League Down AnimTest")]
	public void TestLeagueDownAnim(){
		// Passing false makes the league down test include the zoom in.
		RsUtil.StartCoroutineSafe( this, PlayLeagueDownAnim(false) );
	}

	/// <summary>
	/// Talkボタン
	/// </summary>
	void OnClick_Talk()
	{
		RsUtil.StartCoroutineSafe( this, this.StartTalkCo() );
	}
	private IEnumerator StartTalkCo()
	{
		// Runs the START talk with its slide in and out, then, while the COLOSSEUM_TOP sub
		// tutorial is pending, talk 003 if deck edit is still pending or else the go-to-league
		// talk.
		yield return RsUtil.StartCoroutineSafe( this, StartTalk("START") );
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_TOP ) ){
			TutorialManager.SUB_TUTORIAL_ID subTutorialIdDeckEdit = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT;
			if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( subTutorialIdDeckEdit ) ){
				yield return RsUtil.StartCoroutineSafe( this, this.SubTutorialTalk003() );
			}else{
				yield return RsUtil.StartCoroutineSafe( this, this.SubTutorialTalkGotoLeague() );
			}
		}
	}

	/// <summary>
	/// サクラくんの会話開始
	/// </summary>
	IEnumerator StartTalk( string TalkKey, bool anim = true, bool IsInitAnim = false, bool isAnimEnd = true )
	{
		bool isFinish = false;
		// Slides the talk in first; for LEAGUE_DOWN the league view then shows the current rank
		// for 2 seconds before the talk text starts.
		yield return RsUtil.StartCoroutineSafe( this, StartTalkAnim( ()=> {}, anim ) );
		if( TalkKey == "LEAGUE_DOWN" ){
			uBattleTowerUserStatusData live_userdata = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
			if( View_LeagueDown ){
				View_LeagueDown.gameObject.SetActive( true );
				View_LeagueDown.Rank = live_userdata.rank;
			}
			yield return new WaitForSeconds( 2.0f );
		}

		this.StartTalkInitEnd( ()=>{isFinish = true;}, TalkKey, anim );
		// Waits for StartTalkInitEnd to run the callback at the talk's end; then EndTalk slides
		// back and, with IsInitAnim, replays StartInitAnim.
		while( !isFinish ){ yield return null; }

		if( isAnimEnd ){
			yield return RsUtil.StartCoroutineSafe( this, EndTalk( anim, IsInitAnim, true, true ) );
		}

	}

	private IEnumerator StartTalkAnim( Action Callback, bool anim = true, bool isCanvasAnim = true )
	{
		// The barrier holds input from the start of the fades until the slide tween has finished.
		RsGUIManager.ShowBarrier( false, UIBarrier.BarrierType.Forefront );

		if ( isCanvasAnim ){
			// The footer fade-out is not awaited, while the canvasHideObj fade-out below is, so
			// the two overlap.
			if( canvasFooter.IsIn ){
			RsUtil.StartCoroutineSafe( this, canvasFooter.FadeOut( false ) );
			}
		}

		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		if ( isCanvasAnim ){
			if( canvasHideObj.IsIn ){
				yield return RsUtil.StartCoroutineSafe( this, canvasHideObj.FadeOut( false ) );
			}
		}


		if( anim )
		{
				// Moves TalkStartObj to x talkMoveX and scale 1.2 over talkMoveTime, then waits
				// that long plus one frame.
				iTween.MoveTo( TalkStartObj , iTween.Hash( "x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
				iTween.ScaleTo( TalkStartObj , iTween.Hash( "x", 1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
				yield return new WaitForSeconds( talkMoveTime );
				yield return null;
		}

		RsGUIManager.HideBarrier( false, UIBarrier.BarrierType.Forefront );

		if( Callback != null )
		{
			Callback();
		}
	}

	private void StartTalkInitEnd( Action callback, string TalkKey, bool Anim = true )
	{
		// Every talk key first resets the remain type, closes any open talk, loads the colosseum
		// event data and registers NaviChara under SAKURA.
		RsSingleton<TalkManager>.Instance.SetRemainType( TalkManager.REMAIN_TYPE.RESET );
		RsSingleton<TalkManager>.Instance.CloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_colosseum_001" );
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "SAKURA" );
		if( TalkKey == "LEAGUE_DOWN" ){
			// 会話パターンリーグ落ち
			uBattleTowerUserStatusData live_userdata = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
			BattleTowerRankData live_currentRankData = masterDataManager.Instance.GetBattleTowerRankData( live_userdata.rank );
			// LEAGUE_DOWN fills LEAGUE_NAME with the current rank's name, which after a drop is
			// the league the player fell into.
			RsSingleton<TalkManager>.Instance.AddMacro( "LEAGUE_NAME", live_currentRankData.RankName );
		}else if( TalkKey == "LOGIN_BONUS" ){
			// ログインボーナス
			RsSingleton<TalkManager>.Instance.StartTalk( TalkKey, ( x )=>{
				this.ShowLoginBonusDialog();
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET );
			return;
		}else if( TalkKey == "GET_EQUIP_SAKURA" || TalkKey == "LEAGUE_ADD" || TalkKey == "EXCHANGE_POINT" ){
		}else{
			// Only keys not listed above get the skip button; e.g. START gets it, while
			// LEAGUE_DOWN, LEAGUE_ADD and EXCHANGE_POINT do not.
			RsSingleton<TalkManager>.Instance.SetSkipButton( SkipButton );
		}

		// スキップボタン出ない、リーグ落ち、リーグアップ、バトルタワー、エンタク月間2種
		RsSingleton<TalkManager>.Instance.StartTalk( TalkKey, ( x )=>{
			if( callback != null ){
				callback();
			}
		}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET );
	}

	private void ShowLoginBonusDialog( bool Anim = true )
	{
		// Rank defaults to 1 when the status is missing. The beginner league ends the talk at once
		// without a slide, and EndTalk's defaults then run StartInitAnim; other leagues open the
		// stay bonus panel, whose close button calls EndTalk in the same way.
		var dialog = RsGUIManager.ReqDialog<UIDialogColosseumLoginBonus>( "Colosseum/UIDialogColosseumLoginBonus", true, ( x )=>{

			int nNowRank = 1;
			if( masterDataManager.Instance.BattleTowerUserStatus != null && masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus != null ){
				nNowRank = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;
			}
			BattleTowerRankData live_currentRankData = masterDataManager.Instance.GetBattleTowerRankData( nNowRank );
			if ( live_currentRankData.IsBeginnerLeague ){
				// 初心者にはスタヤボーナスなし
				RsUtil.StartCoroutineSafe( this, EndTalk( false ) );
			}else{
				if( Parts_StayBonus ){
					Parts_StayBonus.gameObject.SetActive( true );
					Parts_StayBonus.Data = live_currentRankData;
				}

				if( Label_LeagueNameForStayBonus ){
					Label_LeagueNameForStayBonus.text = live_currentRankData.RankName;
				}
			}
		});

		// RewardList is assigned after ReqDialog returns the dialog.
		dialog.RewardList = masterDataManager.Instance.BattleTowerUserStatus.rewardList;
	}

	void OnClick_CloseStayBonus()
	{
		// Hides the stay bonus panel and ends the login bonus talk without a slide.
		if( Parts_StayBonus ){
			Parts_StayBonus.gameObject.SetActive( false );
		}

		RsUtil.StartCoroutineSafe( this, EndTalk( false ) );
	}

	void OnClick_EnableDrag()
	{
		RsUtil.StartCoroutineSafe( this, ChangeFriendInformation( true ) );
	}
	IEnumerator ChangeFriendInformation( bool _isOpen = false )
	{
		// Opening adjusts talk depth, opens the drawer and fades the footer out, taking it off
		// after one frame; closing waits 0.5 seconds for the drawer, restores talk depth and fades
		// the footer back in.
		if ( _isOpen ){
			RsSingleton<TalkManager>.Instance.adjustDepth();
			dragDrawer.gameObject.SetActive( true );
			dragDrawer.Opened = true;
			yield return RsUtil.StartCoroutineSafe( this, canvasFooter.FadeOut( false ) );
			yield return null;
			canvasFooter.CanvasOut();
		}else{
			dragDrawer.Opened = false;
			yield return new WaitForSeconds( 0.5f );
			RsSingleton<TalkManager>.Instance.resetDepth();
			canvasFooter.CanvasIn();
			yield return RsUtil.StartCoroutineSafe( this, canvasFooter.FadeIn( false ) );
		}
	}

	void OnClick_DisableDrag()
	{
		RsUtil.StartCoroutineSafe( this, ChangeFriendInformation( false ) );
	}

	void OnCompleteDrag()
	{
		// The drawer object is deactivated only after a drag leaves it closed.
		if ( ! dragDrawer.Opened ){
			dragDrawer.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// サクラくんの会話終点
	/// </summary>
	IEnumerator EndTalk( bool Anim = true, bool isInitAnim = true, bool isStyaAnim = true, bool isCanvasAnim = true )
	{
		// Fades canvasHideObj back in, awaited, before the rest of the talk end.
		if ( isCanvasAnim ){
			if( ! canvasHideObj.IsIn ){
				yield return RsUtil.StartCoroutineSafe( this, canvasHideObj.FadeIn( false ) );
			}
		}

		// Hides the league down view shown by StartTalk for LEAGUE_DOWN.
		if( View_LeagueDown ){
			View_LeagueDown.gameObject.SetActive( false );
		}


		yield return RsUtil.StartCoroutineSafe( this, EndTalkCo( Anim, isInitAnim, isStyaAnim, isCanvasAnim ) );
	}
	IEnumerator EndTalkCo( bool Anim = true, bool isInitAnim = true, bool isStyaAnim = true, bool isCanvasAnim = true )
	{
		// Fades the footer back in only when it is out, the reverse of StartTalkAnim.
		if ( isCanvasAnim ){
			if( ! canvasFooter.IsIn ){
				yield return RsUtil.StartCoroutineSafe( this, canvasFooter.FadeIn( false ) );
			}
		}

		// Returns TalkStartObj to x 0 and scale 1 over talkMoveTime.
		if( Anim )
		{
				float moveX = 0;
				iTween.MoveTo( TalkStartObj , iTween.Hash( "x", moveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
				iTween.ScaleTo( TalkStartObj , iTween.Hash( "x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
				yield return new WaitForSeconds( talkMoveTime );
		}

		// isInitAnim replays StartInitAnim; otherwise isStyaAnim fades the stay bonus in, so
		// EndTalk(true, false) slides back and fades the bonus, while (true, false, false, false)
		// only slides back.
		if( isInitAnim ){
			// サブチュートリアル
			yield return RsUtil.StartCoroutineSafe( this, this.StartInitAnim( false ) );
		}else if( isStyaAnim ){
			yield return RsUtil.StartCoroutineSafe( this, this.FadeInStyaBonus() );
		}


	}

	/// <summary>
	/// 初期トーク
	/// </summary>
	private void InitTalk()
	{
		// Only on a first show, not when returning to this screen.
		if( !isBacked )
		{
			// Range with int bounds excludes the upper bound, so randomVal is 0 to 3 and initType
			// is INIT_1 to INIT_4; e.g. 2 gives INIT_3.
			int randomVal = UnityEngine.Random.Range( 0, 4 );
			string initType = "INIT_" + ( randomVal + 1 );

			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_colosseum_001" );
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "SAKURA" );
			RsSingleton<TalkManager>.Instance.SetTalkEndErase( true );
			RsSingleton<TalkManager>.Instance.SetTalkWindowType( TalkCommand.WINDOW_TYPE.SLIM );

			// The talk button appears when the greeting ends; collisions are disabled right after
			// the talk starts.
			RsSingleton<TalkManager>.Instance.StartTalk( initType, ( x )=>{
				TalkButton.SetActive( true );
			}, TalkCommand.POSITION.COLOSSEUM, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX,false, true );
			RsSingleton<TalkManager>.Instance.DisableAllColisiton();
		}
	}

	/// <summary>
	/// サブチュートリアルのメッセージ
	/// </summary>
	IEnumerator SubTutorialTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "SAKURA" );

		// 表示するタイミングを探る
		TutorialManager.SUB_TUTORIAL_ID subTutorialIdDeckEdit = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT;

		Debug.LogWarning("@@@@ oK1");
		// After the Excalibur movie: slide in without canvas fades, play the after talk, play the
		// effect dialog, record the second detect bit, show the rookie promotion reward if one is
		// saved, then slide back and show the power display.
		if( this.IsBootExcaliburAfter() ) {
			this.isAfterExcalibur = true;
Debug.LogWarning("@@@@ oK2");
			// 画面を表示
			yield return RsUtil.StartCoroutineSafe( this, StartTalkAnim( ()=> {}, true, false ) );

		// エクスのチュートリアル後メッセージ
			bool isFinish = false;
			RsSingleton<TalkManager>.Instance.StartTalk( "TALK_AFTER_EXCALIBUR", ( x )=>{
				RsSingleton<TalkManager>.Instance.ResetCloseTalk();
				isFinish = true;
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER );
			while( !isFinish ){ yield return null; }


			isFinish = false;
			UIDialogEffectPlay dialog = RsGUIManager.ReqDialog<UIDialogEffectPlay> ("UIDialogEffectPlay");
			dialog.Boot( ()=>{
				// The second tutorial flag is recorded after the effect dialog finishes. isFinish
				// is set in both the success and error callbacks, so the loop below always ends.
				APIAgent.Instance.AccessSystemDetectAdd(
						APIDetect.CATEGORY.COLOSSEUM,
						APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE_AFTER,
						( r )=>{
					// 通信エラーは考慮しない
					isFinish = true;
				},
				( e )=>{ isFinish = true; },
				null );
			});
			while( !isFinish ){ yield return null; }


				// かけて昇格
			isFinish = false;
			// The saved rookie reward is shown only when its category, asset value and count are
			// all above 0; closing the dialog zeroes the three values and saves, so it appears
			// once.
			if( RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryID > 0
					&& RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetValue > 0
					&& RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetNum > 0 ) {
				UIDialogCommonReward rewardDialog = RsGUIManager.ReqDialog<UIDialogCommonReward>( "UIDialogCommonReward", true, (x)=>{
					RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryID = 0;
					RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetValue = 0;
					RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetNum = 0;
					RsSingleton<SaveDataManager>.Instance.Save();
					isFinish = true;
				} );
				rewardDialog.DirectTitle = "下級騎士\n初昇格報酬";
				rewardDialog.SetAssetValues( (masterDataManager.eAssetCategory)RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryID
					, RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetValue
					, RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetNum );
			}else{
				isFinish = true;
			}
			// Waits for the reward dialog to close, or passes at once when no reward was saved.
			while( !isFinish ){ yield return null; }

			// Slides back without init animation, stay bonus fade or canvas fade.
			yield return RsUtil.StartCoroutineSafe( this, EndTalk ( true, false, false, false ) );

				PvpPower.SetActive( true );
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		}else if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( subTutorialIdDeckEdit ) ){
Debug.LogWarning("@@@@ oK3");
			// チュートリアル画面の初回表示かどうか
			if( ! RsSingleton<TutorialManager>.Instance.GetSubTutorialFlag ( TutorialManager.SUB_TUTORIAL_FLAG.COLOSSEUM_COMPLETE_INTRO ) ) {
				bool isFinish = false;

				// トークボタンを有効にするためにする
				if ( this.roookieLeagueButton != null ){
					UISupporter.SetEnableButtonTween( this.roookieLeagueButton, false );
				}

			// 画面を表示
			yield return RsUtil.StartCoroutineSafe( this, StartTalkAnim( ()=> {}, true, false ) );

			// チュートリアルトーク
			RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_COLOSSEUM_001", ( x )=>{
				isFinish = true;
			}, TalkCommand.POSITION.LOBBY );
			while( !isFinish ){ yield return null; }

			// チュートリアル画面消去
			RsSingleton<TutorialManager>.Instance.SetSubTutorialFlag ( TutorialManager.SUB_TUTORIAL_FLAG.COLOSSEUM_COMPLETE_INTRO, true );

			// 画面を消去
			yield return RsUtil.StartCoroutineSafe( this, EndTalk ( true, false, false, false ) );

			// リーグ昇格指示
			yield return RsUtil.StartCoroutineSafe( this, SubTutorialTalk003() );

			}else{
				// リーグ昇格促進
				yield return RsUtil.StartCoroutineSafe( this, SubTutorialTalk003() );
			}
		}else{
// Remaining case for this screen: the back talk plays between a slide in and a slide out.
Debug.LogWarning("@@@@ oK5");
			// 選択画面に戻る対応

			bool isFinish = false;

			// 画面を表示
			yield return RsUtil.StartCoroutineSafe( this, StartTalkAnim( ()=> {}, true, false ) );

			// チュートリアルトーク
			RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_COLOSSEUM_BACK_001", ( x )=>{
				isFinish = true;
			}, TalkCommand.POSITION.LOBBY );
			while( !isFinish ){ yield return null; }

			// 画面を消去
			yield return RsUtil.StartCoroutineSafe( this, EndTalk ( true, false, false, false ) );
		}
	}

	IEnumerator SubTutorialTalk003()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );

		// バトルボタンを押せないようにしておく
		this.battleLeagueButtonTween.enabled = false;
		this.battleLeagueButtonTween.gameObject.GetComponent<BoxCollider>().enabled = false;

		// チュートリアルトーク
		bool isFinish = false;
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_COLOSSEUM_003", ( x )=>{
			isFinish = true;
		}, TalkCommand.POSITION.COLOSSEUM );
		// Waits until the talk's end callback sets isFinish.
		while( !isFinish ){ yield return null; }
	}

	IEnumerator SubTutorialTalk004()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );

		// バトルボタンを押せないようにしておく
		this.battleLeagueButtonTween.enabled = false;
		this.battleLeagueButtonTween.gameObject.GetComponent<BoxCollider>().enabled = false;

		// チュートリアルトーク
		bool isFinish = false;
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_COLOSSEUM_004", ( x )=>{
			isFinish = true;
		}, TalkCommand.POSITION.COLOSSEUM, TalkManager.REMAIN_TYPE.NO_COLLIDER );
		while( !isFinish ){ yield return null; }
	}

	IEnumerator SubTutorialTalkGotoLeague()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "SAKURA" );
		// Same talk setup as InitTalk; all talk collisions are disabled after the talk starts, and
		// the coroutine waits for its end.
		RsSingleton<TalkManager>.Instance.SetTalkEndErase( true );
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

		// トーク画面終了指示
		bool isFinish = false;
		RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_COLOSSEUM_BACK_002", ( x )=>{
			isFinish = true;
		}, TalkCommand.POSITION.COLOSSEUM, TalkManager.REMAIN_TYPE.NO_COLLIDER );
		RsSingleton<TalkManager>.Instance.DisableAllColisiton();
		while( !isFinish ){ yield return null; }
	}

	/// <summary>
	/// サブチュートリアルのメッセージ
	/// </summary>
	void TownLockTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk( "TALK_TOWN_LOCK_MESSAGE", ( x )=>{
			// Calls the base class back button, not this class's override that opens My Page.
			base.OnClick_BackButton();
		}, TalkCommand.POSITION.LOBBY );
	}

	/// <summary>
	/// 組み合わせ送促進トーク
	/// </summary>
	private void EquipChangeAdviceTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_colosseum_001" );
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "SAKURA" );
		RsSingleton<TalkManager>.Instance.SetTalkWindowType( TalkCommand.WINDOW_TYPE.SLIM );

		// When the advice talk ends, the talk button appears and EndTalk slides back and fades the
		// stay bonus in.
		RsSingleton<TalkManager>.Instance.StartTalk( "EQUIP_CHANGE_ADVICE", ( x )=>{
			TalkButton.SetActive( true );
			RsUtil.StartCoroutineSafe( this, EndTalk( true, false ) );

		}, TalkCommand.POSITION.COLOSSEUM, TalkManager.REMAIN_TYPE.RESET );

		// 保存する日時を記録しておく。
		UnityEngine.PlayerPrefs.SetInt( LAST_SHOW_PVP_EQUIP_ALERT, DateTime.Now.DayOfYear );
		UnityEngine.PlayerPrefs.Save ();
	}

	/// <summary>
	/// 無料バトル残り回数設定にて、ボタンの設定も対応
	/// </summary>
	private void SetFreeBattleCount( int cnt, bool _isRookie )
	{
		// 無料回数0ならPなボタンを入れ替える
		foreach ( var item1 in toggleBpNotFree ){
			// The BP toggles switch on only at 0 or fewer free battles.
			item1.booleanValue = ( cnt <= 0 );
		}
		// _isRookie picks the rookie label set; all four BP labels end up with the same text.
		UILabel target_label = _isRookie ? Label_BattleBP_Rookie : Label_BattleBP;
		UILabel target_glow = _isRookie ? Label_BattleBP_Rookie_Glow : Label_BattleBP_Glow;
          UILabel target_label2 = _isRookie ? Label_BattleBP_Rookie2 : Label_BattleBP2;
          UILabel target_glow2 = _isRookie ? Label_BattleBP_Rookie2_Glow : Label_BattleBP2_Glow;
		UILabel target_freetext = _isRookie ? Label_FreeBattleCnt_Rookie : Label_FreeBattleCnt;

		if ( target_label != null ){                        // BP消費以外は0でも無料テキストのまま
			// Any free battle left shows BP消費0, otherwise BP消費20; e.g. a count of 1 gives BP消費0
			// and 0 gives BP消費20.
			target_label.text = ( cnt > 0 ) ? "BP消費0" : "BP消費20";
		}
		if ( target_label2 != null ){
			target_label2.text = target_label.text;
		}
		if ( target_glow != null ){                         // BP消費以外は0でも無料テキストのまま
			target_glow.text = target_label.text;
		}
		if ( target_glow2 != null ){
			target_glow2.text = target_label.text;
		}

		if ( target_freetext != null ){                           // 「あと－回」表記が表示ならばセット

			// シークレットで99回無料のため、無料回数が表記上-1になることがあるため調整する
			int view_cnt = Mathf.Clamp ( cnt, 0, 99 );
			// The count is clamped to 0..99: -1 shows as 0 and hides the label, and 3 gives
			// （あと[ffff00]3[-]回） with the number in NGUI yellow markup. This method sets the label
			// inactive but never active.
			if ( view_cnt == 0 ){
				target_freetext.gameObject.SetActive ( false );
			} else {
				target_freetext.text = string.Format ( "（あと[ffff00]{0}[-]回）", view_cnt );
			}
		}

	}

	/// <summary>
	/// 当日獲得pt設定
	/// </summary>
	private void SetTodayBattlePt()
	{
		int point = 0;

		if ( masterDataManager.Instance.BattleTowerDailyHistory != null ){
			// Shows 0 when the daily history is missing; #,0 adds group separators, e.g. 12345
			// becomes 12,345 under a culture using commas.
			point = masterDataManager.Instance.BattleTowerDailyHistory.TodayPoint;
		}

		// 当日獲得Pt
		if ( Label_TodayBattlePoint != null ){
			Label_TodayBattlePoint.text = string.Empty + point.ToString ( "#,0" );
		}
	}

	/// <summary>
	/// ＊月獲得pt設定
	/// </summary>
	private void SetMonthBattlePt()
	{
		int point = 0;
		// The server time is shifted back 5 hours before taking the month, so a time of 04:00 on
		// the first day of a month counts toward the previous month.
		int month = System.DateTime.Parse( masterDataManager.Instance.UserTime.dateTime ).AddHours(-5).Month;

		if ( masterDataManager.Instance.BattleTowerDailyHistory != null ){
			point = masterDataManager.Instance.BattleTowerDailyHistory.MonthPoint;
		}

		// ＊月獲得Pt
		if ( Label_MonthBattlePointTitle != null && Label_MonthBattlePoint != null ){
			Label_MonthBattlePointTitle.text = string.Format ( "{0}月の獲得闘技Pt", Mathf.Clamp(month,1,12) );
			Label_MonthBattlePoint.text = string.Empty + point.ToString ( "#,0" );
		}
	}

	/// <summary>
	/// メッセージ表示開始
	/// </summary>
	private void StartMarquee() 
	{
		// Needs both the marquee and at least one message; otherwise the marquee is left as is.
		if ( marquee == null || RsUtil.IsNullOrEmpty(messageList) ) return;

		marquee.SetTextList( this.messageList );
		marquee.ReStart();
	}

	/// <summary>
	/// メッセージ表示初期化
	/// </summary>
	IEnumerator InitSocialMessageList()
	{
		if ( initSocialMessage ) yield break;
		initSocialMessage = true;
		uBattleTowerTimelineList msg = masterDataManager.Instance.BattleTowerTimelineList;
		// Rebuilds only for a non-empty history; the no-message label then reflects whether the
		// table ended up with any widgets.
		if ( msg != null && !RsUtil.IsNullOrEmpty( msg.historyList ) ) {
			ListForTableView = msg.historyList;
			yield return TableView.Rebuild();
		}
		if( TableView == null || (TableView.GetWidgetList().Count <= 0) ){
			Label_NoMessage.gameObject.SetActive(true);
		}else{
			Label_NoMessage.gameObject.SetActive(false);
		}
	}

	#region UITableViewListener

	/// <summary>
	/// テーブルの表示数を返す
	/// </summary>
	/// <returns></returns>
	public int NumberOfCell( )
	{
		// Cell count follows ListForTableView; null gives 0 cells.
		if( ListForTableView == null ) return 0;
		return ListForTableView.Count;
	}

	/// <summary>
	/// 各インデックスに相当するオブジェクトを返す
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public GameObject CellForRowAtIndexPath( int index )
	{
		if( ListForTableView == null ) return null;
		// Indexes outside 0..Count-1 return null.
		if( ListForTableView.Count <= index ) return null;
		if( index < 0 ) return null;

		UIPartsPVPMessageItem cell = null;

		// Reuses a pooled cell when one exists, otherwise creates a new one; the name carries the
		// index, e.g. index 3 gives UIPartsPVPMessageItem_3.
		if( TableView.HasPooledObj() )
		{
			GameObject item = TableView.GetPooledObj();
			item.SetActive(true);
			cell = item.GetComponent<UIPartsPVPMessageItem>();
		}
		else
		{
			cell = RsGUIManager.CreateUI<UIPartsPVPMessageItem>( "UIPartsPVPMessageItem" );
		}
		cell.name = "UIPartsPVPMessageItem_" + index;

		cell.ApplyParam( ListForTableView[index] );

		return cell.gameObject;
	}

	/// <summary>
	/// 各要素が削除される際に呼ばれるイベント
	/// </summary>
	public void CellRemove( int index, GameObject obj ){
		// Removed cells go back into the pool that CellForRowAtIndexPath draws from.
		TableView.AddObjToPool( obj );
	}
	#endregion UITableViewListsten

	/// <summary>
	/// 今日のキャンペーン
	/// </summary>
	private void SetTodayCanpaign()
	{
		uCampaignData campaignData = null;
		if( masterDataManager.Instance.CampaignList != null ) {
			// Takes the first BattleTower campaign whatever its status, unlike Init's icon loop,
			// which requires HoldingPeriod; no match hides the object and clears the label.
			campaignData = masterDataManager.Instance.CampaignList.campaignList.Find( x => x.type == uCampaignData.eType.BattleTower );
		}
		bool isOpenCampaign = campaignData != null;

		Obj_TodayCampaign.SetActive( isOpenCampaign );
		if( Label_TodayCampaign ) {
			Label_TodayCampaign.text = isOpenCampaign ? campaignData.name : string.Empty;
		}
	}

	//! リーグランク変動の演出
	private IEnumerator PlayNotice()
	{
		this.isNoticeLeagueAdd = false;

		// サブチュートリアル中はスルー
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_TOP ) ){
			yield break;
		}

		// ザ・チュートリアルスルー
		if( this.IsBootExcaliburAfter() ) {
			yield break;
		}

		// ザ・チュートリアル未終了ならば通知見ない
		if ( ! this.IsBootExcaliburAfterFinished() ){
			yield break;
		}


		// リーグ追加
		yield return RsUtil.StartCoroutineSafe( this, this.PlayNoticeLeagueAdd() );

		// 昇級降級
		yield return RsUtil.StartCoroutineSafe( this, PlayNoticeRankMove() );


		// After a new league notice, the speaker zooms in for the LEAGUE_ADD talk and zooms out
		// again.
		if ( this.isNoticeLeagueAdd ) {

			// 発言者のズーム
			yield return RsUtil.StartCoroutineSafe( this, this.ZoomToSakura() );

			bool isFinish = false;
			this.StartTalkInitEnd( ()=>{isFinish = true;}, "LEAGUE_ADD", false );
			while( !isFinish ){ yield return null; }

			yield return RsUtil.StartCoroutineSafe( this, ZoomOutSakura() );

		}


		yield return PlayNoticeReset();


		// A saved point reward plays the ranking start notice and a league down flag plays the
		// league down notice, in that order.
		bool isRankingStartAnim = RsSingleton<SaveDataManager>.Instance.IsExistBattleTowerPointReward();
		bool isLeagueDown = masterDataManager.Instance.BattleTowerUserStatus.LeagueDown;
		// キャラクターの発言ありの場合、順次ズーム演出も同時に
		// ランキング開始のみの場合、ズームアウト処理を入れる

		// ランキング開始
		if( isRankingStartAnim ) {
			// isLeagueDown suppresses the zoom out here and isRankingStartAnim suppresses the zoom
			// in there, so with both set the speaker zooms in once, stays through both talks and
			// dialogs, and zooms out once.
			yield return RsUtil.StartCoroutineSafe( this, this.RankingStartAnim( isLeagueDown ) );
		}

		// リーグ落ち
		if( isLeagueDown ) {
			yield return RsUtil.StartCoroutineSafe( this, PlayLeagueDownAnim( isRankingStartAnim ) );
		}

		// PlayNoticeTimeout returns null when no notice is due, which only waits one frame.
		yield return this.PlayNoticeTimeout();
	}

	/// <summary>
	/// 順位移動リザルト
	/// </summary>
	/// <returns></returns>
	private IEnumerator PlayNoticeRankMove()
	{
		APIResponseBattleTowerNoticeRankMove response = UIColosseum.BattleTowerNoticeRankMove;
		// Only a FIRST call status shows a dialog: equal before and after ranks show the no-change
		// notice, a higher beforeRank than afterRank shows the league change with both league
		// names, and any other case shows nothing.
		if(response.callStatus == APIResponseBattleTowerNoticeRankMove.CALLSTATUS.FIRST)
		{
			if (response.beforeRank == response.afterRank)
			{
				bool isFinish = false;
				UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
				dialog.BootNoLeagueInfo( () => {
					isFinish = true;
				} );
				while( !isFinish ){ yield return null; }
			}
			else if (response.beforeRank > response.afterRank)
			{
				string userName = masterDataManager.Instance.UserStatus.playerInfo.nickname;
				string beforeLeagueName = null;
				// イクスキャリバーリーグは除外して取得する
				{
					BattleTowerRankData data = masterDataManager.Instance.MasterBattleRankList.Find(x => x.Rank == response.beforeRank);
					beforeLeagueName = data.RankName;
				}

				string afterLeagueName = null;
				// イクスキャリバーリーグは除外して取得する
				{
					BattleTowerRankData data = masterDataManager.Instance.MasterBattleRankList.Find(x => x.Rank == response.afterRank);
					afterLeagueName = data.RankName;
				}


				bool isFinish = false;
				UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
				dialog.BootChangeLeagueInfo( userName, beforeLeagueName, afterLeagueName, () => {
					isFinish = true;
				} );
				while( !isFinish ){ yield return null; }
			}
		}

		// IsDummyRankMove is cleared on every path.
		UIColosseum.IsDummyRankMove = false;
	}

	/// <summary>
	/// リーグ追加通知
	/// </summary>
	/// <returns></returns>
	private IEnumerator PlayNoticeLeagueAdd()
	{
		int colosseumVersionBit = UIColosseum.GetLeagueVersionForBit();
		// A positive league version bit not yet recorded under COLOSSEUM_LEAGUE_VERSION triggers
		// the notice; the bit is sent without waiting and failures are ignored.
		if ( colosseumVersionBit > 0 && ! APIDetect.IsDetect( APIDetect.CATEGORY.COLOSSEUM_LEAGUE_VERSION, colosseumVersionBit ) ) {
			this.isNoticeLeagueAdd = true;

			// 検知設定
			APIAgent.Instance.AccessSystemDetectAdd(
					APIDetect.CATEGORY.COLOSSEUM_LEAGUE_VERSION,
					colosseumVersionBit,
					( r )=>{
						// 通信エラーは考慮しない
					},
					( e )=>{},
					null );
		}

		if ( this.isNoticeLeagueAdd ) {
			bool isFinish = false;
			Action<int> onCloseCallback = ( x )=>{
				isFinish = true;
			};

			UIDialogPVPNewLeagueNotice dialog = RsGUIManager.ReqDialog<UIDialogPVPNewLeagueNotice>("Colosseum/UIDialogPVPNewLeagueNotice", true, onCloseCallback );

			// The added leagues come from the battleLeagueAddRankList const, parsed with MiniJSON
			// into UnityConstLeagueList; the coroutine waits until the dialog closes.
			string targetjson = masterDataManager.Instance.DataBaseUnityConst.battleLeagueAddRankList.unityValue;
			Dictionary<string, object> json = MiniJSON.Json.Deserialize ( targetjson ) as Dictionary<string, object>;
			UnityConstLeagueList data = APIResponseBase.CreateInstanceMethod<UnityConstLeagueList>( json );
				dialog.Boot ( data.leagueList );
			while( !isFinish ){ yield return null; }

		}
	}

	private Coroutine PlayNoticeReset()
	{
		// Returns the started coroutine so PlayNotice can wait on it.
		return RsUtil.StartCoroutineSafe( this, UIColosseum.CheckDailyRewardReset() );
	}

	private Coroutine PlayNoticeTimeout()
	{
		// 降級間近ならば
		if ( UIColosseum.IsPromoTimeout( masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.isPromotionTerm ) ) {
			return UIColosseum.NoticePromoTimeout( this );
		}
		return null;
	}

	private IEnumerator ZoomToSakura()
	{
		// Same tween as StartTalkAnim, but the wait is 0.1 seconds shorter than talkMoveTime, so
		// the next step starts just before the tween ends.
		iTween.MoveTo( TalkStartObj , iTween.Hash( "x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
		iTween.ScaleTo( TalkStartObj , iTween.Hash( "x", 1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
		yield return new WaitForSeconds( talkMoveTime - 0.1f );
	}

	private IEnumerator ZoomOutSakura()
	{
		float moveX = 0;
		// Returns TalkStartObj to x 0 and scale 1, waiting the full talkMoveTime.
		iTween.MoveTo( TalkStartObj , iTween.Hash( "x", moveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
		iTween.ScaleTo( TalkStartObj , iTween.Hash( "x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCubic ) );
		yield return new WaitForSeconds( talkMoveTime );
	}

	private IEnumerator RankingStartAnim( bool isNoZoomOut )
	{
		yield return RsUtil.StartCoroutineSafe( this, this.ZoomToSakura() );

		// MONTH is the month before the server time's month, with no 5-hour shift; e.g. month 1
		// gives 12.
		DateTime dateTime = DateTime.Parse( masterDataManager.Instance.UserTime.dateTime );
		RsSingleton<TalkManager>.Instance.AddMacro( "MONTH", dateTime.AddMonths( -1 ).Month.ToString() );
		bool isFinish = false;
		this.StartTalkInitEnd( ()=>{isFinish = true;}, "EXCHANGE_POINT", false );
		while( !isFinish ){ yield return null; }

		yield return RsUtil.StartCoroutineSafe( this, PlayRankingStartAnim() );

		if( ! isNoZoomOut ){
			yield return RsUtil.StartCoroutineSafe( this, ZoomOutSakura() );
		}
	}
	//! ポイントランキング
	private IEnumerator PlayRankingStartAnim()
	{
		bool isFinish = false;
		Action<int> onCloseCallback = ( x )=>{
			isFinish = true;
		};
		UIDialogPVPMonthlyBattlePtReward dialog = RsGUIManager.ReqDialog<UIDialogPVPMonthlyBattlePtReward>( "Colosseum/UIDialogPVPMonthlyBattlePtReward", true, onCloseCallback );
		// The dialog shows the saved point reward; after it closes the saved reward is cleared and
		// saved, so IsExistBattleTowerPointReward no longer triggers this notice.
		dialog.Boot( RsSingleton<SaveDataManager>.Instance.GetBattleTowerPointReward() );
		while( !isFinish ){ yield return null; }
		RsSingleton<SaveDataManager>.Instance.ClearBattleTowerPointReward();
		RsSingleton<SaveDataManager>.Instance.Save();
	}

	private IEnumerator PlayLeagueDownAnim( bool isNoZoomIn )
	{
		// リーグダウン通知済
		APIRequestUserResetNotification request = new APIRequestUserResetNotification();
		request.notificationId = 22;
		// The reset notification request is awaited, but both callbacks ignore its result, and the
		// local flag below is cleared either way.
		yield return APIAgent.Instance.Access<APIResponseBase>( request, ( res )=>{}, ( e )=>{} );
		masterDataManager.Instance.BattleTowerUserStatus.LeagueDown = false;// 通信ステータスだけで見てるので、内部データを落とす

		if( ! isNoZoomIn ){
			yield return RsUtil.StartCoroutineSafe( this, ZoomToSakura() );
		}

		bool isFinish = false;
		this.StartTalkInitEnd( ()=>{isFinish = true;}, "LEAGUE_DOWN", false );
		while( !isFinish ){ yield return null; }


		isFinish = false;
		UIDialogLeagueDown dialog = RsGUIManager.ReqDialog<UIDialogLeagueDown>( "UIDialogLeagueDown", true, (x)=>isFinish = true );
		dialog.LeagueType = UIDialogLeagueDown.eLeagueType.PVP;
		// The dialog shows the drop as the current rank plus 1 to the current rank; e.g. rank 4
		// gives OldRank 5 and NewRank 4.
		dialog.OldRank = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank+1;
		dialog.NewRank = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;

		while( !isFinish ){ yield return null; }

		yield return RsUtil.StartCoroutineSafe( this, ZoomOutSakura() );
	}
}
