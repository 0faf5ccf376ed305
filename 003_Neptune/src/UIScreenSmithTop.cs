/*
 * Runs the smith top screen. Init loads talk data, pools the card dialogs, loads the button
 * materials and background, and starts the special-card badge request, then waits until the
 * loading barrier has shown for its minimum time and the badge request has returned. Once the
 * screen is shown, checkSubTutorial picks one of three paths: the SMITH_TOP tutorial talk, the
 * black-market-release case, or the normal fade-in with a random greeting talk. m_isEvoBtn gates
 * the fountain and decompose buttons; talk-end callbacks, dialog completions and co_ResetBtnFlag
 * clear it. StartTalk and EndTalk form a pair: the first hides the footer and slides the talk
 * character in, and the second restores both.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIScreenSmithTop : UIScreen
{
	[SerializeField] private UIToggleGroup toggleTalkCaractor;
	/// <summary>
	/// StartTalk slides TalkStartObj to talkMoveX and scales it by talkScale over talkMoveTime
	/// seconds, then waits that long before starting the talk. With the defaults, that is a 0.3 s
	/// spring to x = -203 at 1.08 scale; EndTalk springs it back to x = 0 at scale 1.
	/// </summary>
	[SerializeField] private float talkMoveTime = 0.3f;
	[SerializeField] private float talkMoveX = -203.0f;
	[SerializeField] private float talkScale = 1.08f;
	/// <summary>
	/// Set in Init after the first frame yield and read by OnClick_SmithLimitSelect; it is null
	/// before then.
	/// </summary>
	List<uUserCard> __userCardList;
	[SerializeField] private GameObject TalkButton;
	[SerializeField] private GameObject TalkHideObj;
	[SerializeField] private GameObject SkipButton;
	[SerializeField] private UIPartsTalkCharaEx NaviChara;
	[SerializeField] GameObject TalkStartObj;
	/// <summary>
	/// When true, Init fades the camera in from black over 0.8 seconds.
	/// </summary>
	public bool isFadeIn = false;

	[SerializeField] private UITexture BG;

	[SerializeField] private UITexture textureBtnEnhance;
	[SerializeField] private UITexture textureBtnLimit;
	[SerializeField] private UITexture textureBtnAll;
	[SerializeField] private UITexture textureBtnDecompo;

	[SerializeField] UICanvasWidgetBase canvasAnim;

	[SerializeField] private UIWidget buttonTalk;
	[SerializeField] private UIBadgeHome BadgeNewLegend;

	UIPartsPocoSystem pocoSys;
	/// <summary>
	/// Filled from master data in the success callback of ReloadNewLegend.
	/// </summary>
	List<uSpecialCardInfoList>	specialCardList;
	// New進化武具の確認
	bool m_isInitBadge = false;

	/// <summary>
	/// While true, OnClick_EvolutionFountain and OnClick_Decomposition return at once. Init sets
	/// it, so those taps are ignored until a talk, dialog or co_ResetBtnFlag clears it.
	/// </summary>
	bool m_isEvoBtn = false;

	protected override void OnAwake()
	{
		base.OnAwake();
		// Starts loading every user card icon in the background without waiting.
		RsUtil.StartCoroutineSafe (this, RsSingleton<RsAssetManager>.Instance.LoadUserCardIconAllAsync());
	}

	protected override IEnumerator Init () 
	{
		// StartTalk turns the footer guard collider on and EndTalk turns it off again; the screen
		// starts with it off.
		UIFaceFooter.Instance.SetGuardCollider( false );

		if ( ! isNoCameraFadeIn ) {	// ギルドハウスから戻ってきたときは、footerは最初から表示している
			canvasAnim.CanvasIn();
		}

		// The tutorial talk master is needed only when the SMITH_TOP sub-tutorial boots, because
		// StartTalk then uses "evt_talk_tutorial_001".
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_TOP))
		{
			yield return RsUtil.StartCoroutineSafe( this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync( "evt_talk_tutorial_001" ));
		}
		yield return RsUtil.StartCoroutineSafe( this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync( "evt_talk_smith_001" ));

		// OnHideNextShownBefore releases these prefabs by the same paths, so the two lists must
		// match.
		RsGUIManager.PoolPrefabDialog<UIDialogSmithDecompo>("Smith/UIDialogSmithDecompo");
		RsGUIManager.PoolPrefabDialog<UIDialogLimitBreakEnhanceCard>("UIDialogLimitBreakEnhanceCard");
		RsGUIManager.PoolPrefabDialog<UIDialogEnhanceBaseCard>("UIDialogEnhanceBaseCard");
		RsGUIManager.PoolPrefabDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory");
		RsGUIManager.PoolPrefabUI<UIPartsCardIcon>("UI/Common/UIPartsCardIcon");

		// Each material loads only when its texture is assigned, and each yield waits for it
		// before the next one starts.
		if (textureBtnEnhance) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadSmithImageMatAsync("Btn_Enhance", (Material x) => {
				textureBtnEnhance.material = x;
			});
		}
		if (textureBtnLimit) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadSmithImageMatAsync("Btn_LimitBreak", (Material x) => {
				textureBtnLimit.material = x;
			});
		}
		if (textureBtnAll) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadSmithImageMatAsync("Btn_SP_Evolv", (Material x) => {
				textureBtnAll.material = x;
			});
		}
		if (textureBtnDecompo) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadSmithImageMatAsync("Btn_Decompo", (Material x) => {
				textureBtnDecompo.material = x;
			});
		}

		if ( BG ) {
			// The background load is not awaited; the texture is set whenever the callback runs.
			RsSingleton< RsAssetManager >.Instance.LoadMainBackgroundAsync( "SmithBG", ( Texture2D x ) => BG.mainTexture = x );
		}

		// Starts the badge request that the final wait loop in Init depends on.
		ReloadNewLegend();

		SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM014, 1f, true, 1f );

		yield return null;

		__userCardList = masterDataManager.Instance.UserCardList.userCardList;

		if (isFadeIn) {
			RsGUIManager.CameraFadeBlackIn(0.8f, null, false);
		}

		masterDataManager.smithWork.IsMoveFromEquip = false;

		yield return null;
		// Blocks the guarded buttons until the chosen talk path clears the flag.
		m_isEvoBtn = true;

		//演出の最小時間
		while( ! UIDialogLoadingBarrier.IsLimitShowTime( 0.2f ) ){
			yield return null;
		}
		//--新化武具
		while( ! m_isInitBadge ){
			yield return null;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void OnShown()
	{
		base.OnShown();
		// 初期ロード用のバリアを消す
		UIDialogLoadingBarrier.HideDialog(0,false);
		// Starts checkSubTutorial, which chooses the tutorial, black-market or normal path.
		Callback_TransitionEnd();

		UIFaceFooter.Instance.FinishInitialize();
	}

	// 画面効果の再生(Show演出)が終了
	void Callback_TransitionEnd() {
		RsUtil.StartCoroutineSafe( this, checkSubTutorial() );
	}

	IEnumerator StartInitAnim()
	{
		// On a return (isNoCameraFadeIn), it reopens the last inventory type and fades in after
		// 0.2 s. Otherwise it plays the canvas fade-in and then waits 0.4 s.
		if ( isNoCameraFadeIn ) {
			OpenCardInventory( masterDataManager.Instance.CurrentCardInventoryType );
			
			RsUtil.StartCoroutineSafe( this, DelayFadeBlackIn() );
		} else {
			yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn( true ));

			yield return new WaitForSeconds(0.4f);
		}

		if ( isBacked && buttonTalk != null ) {	// 戻ったボタンを表示する
			buttonTalk.gameObject.SetActive( true );
		}

	}

	IEnumerator DelayFadeBlackIn()
	{
		yield return new WaitForSeconds( 0.2f );
		RsGUIManager.CameraFadeBlackIn( RsGUIManager.FADE_SPEED.NORMAL, null, false );
	}

	IEnumerator checkSubTutorial()
	{
		// The SMITH_TOP tutorial takes priority, then the black-market-release condition, then the
		// normal intro.
		if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.SMITH_TOP ) ){
			//-- 表示設定は行う
			LogHelper.Log ("dev_log @@@@@ checkSubTutorial AAA");
			canvasAnim.CanvasIn();
			RsGUIManager.CameraFadeBlackIn( 0f, null, false );
			// Clearing both flags makes the StartInitAnim run after the tutorial use the canvas
			// fade path rather than reopening an inventory.
			isNoCameraFadeOut= false;
			isNoCameraFadeIn= false;
			SubTutorialTalk();
		}
		else if (CheckBootEventTalk()) {
			LogHelper.Log ("dev_log @@@@@ checkSubTutorial BBB");
			//-- 表示設定は行う
			canvasAnim.CanvasIn();
			RsGUIManager.CameraFadeBlackIn( 0f, null, false );
			isNoCameraFadeOut= false;
			isNoCameraFadeIn= false;
			TalkHideObj.SetActive( false );
			// No greeting talk runs on this path to clear the flag, so it is cleared here.
			m_isEvoBtn = false;
		}else
		{
			LogHelper.Log ("dev_log @@@@@ checkSubTutorial CCC : "+ isNoCameraFadeOut );

			// フェードイン
			yield return RsUtil.StartCoroutineSafe( this, StartInitAnim() );

			// A fresh entry plays the greeting talk; a return shows only the talk button.
			if ( ! isNoCameraFadeIn ) {
				InitTalk();
			} else {
				TalkButton.SetActive(true);
			}
		}


	}

	/// <summary>
	/// Raises the focus in event.
	/// </summary>
	protected override void OnFocusIn()
	{
		// 復帰系のブートトーク
		base.OnFocusIn ();
		// When the black-market-release condition holds, this starts SubTutorialTalk.
		CheckBootEventTalk (true);
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		// Drops the current talk and releases the prefabs pooled in Init.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
		RsGUIManager.ReleasePrefabDialog("Smith/UIDialogSmithDecompo");
		RsGUIManager.ReleasePrefabDialog("UIDialogLimitBreakEnhanceCard");
		RsGUIManager.ReleasePrefabDialog("UIDialogEnhanceBaseCard");
		RsGUIManager.ReleasePrefabDialog("UIDialogCommonCardInventory");
		RsGUIManager.ReleasePrefabUI("UI/Common/UIPartsCardIcon");
	}

	/// <summary>
	/// Sends the special-card, item-list and card-list requests together. For each special card, it
	/// tracks a PlayerPrefs state under "SpecialCardInfo_&lt;id&gt;". A card that is unowned at
	/// first check is stored as 1; if it is later owned, it counts toward the badge. A card owned
	/// at first check is stored as 2 and never counts. During the EVOLUTION_FOUNTAIN0 tutorial,
	/// every owned card is written as 1 and counted.
	/// </summary>
	private void ReloadNewLegend()
	{
		LogHelper.Log ("dev_log @@@@@ ReloadNewLegend");
		m_isInitBadge = false;
		int newCount = 0;

		List<APIRequestBase> reqList = new List<APIRequestBase>();
		APIRequestCardSpecialInfo req = new APIRequestCardSpecialInfo();
		reqList.Add(req);
		reqList.Add(new APIRequestItemList());
		reqList.Add(new APIRequestCardList());
		APIAgent.Instance.AccessHidden<uSpecialCardInfo>( reqList ,
			delegate(uSpecialCardInfo res) {
				specialCardList = masterDataManager.Instance.UserSpecialCardInfo.cardList;

				if( specialCardList !=  null ){
					foreach(uSpecialCardInfoList card in specialCardList) {

						int specialCardID = card.specialCardInfoId;
						bool bNewIcon = false;
						// The value is 0 when the key has never been written.
						int viewType = PlayerPrefs.GetInt("SpecialCardInfo_" + specialCardID, 0);

						// サーバーから送られてきたHasFlagが機能していないので、自前でチェック
						if( card.RealHaveFlg )
						{
							// チュートリアルの場合は、新規発見を加算した上でPlayerPrefsに書き込む
							if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN0))
							{
								PlayerPrefs.SetInt( "SpecialCardInfo_" + specialCardID, 1 );
								PlayerPrefs.Save ();
								bNewIcon = true;
								newCount++;
							}else if( viewType == 0 ){	//初めて見つけた
								PlayerPrefs.SetInt( "SpecialCardInfo_" + specialCardID, 2 );
								PlayerPrefs.Save ();
							} else if( viewType == 1 ){	// 前回見つけて、未確認状態
								bNewIcon = true;
								newCount++;
							}
						} else {
							if( viewType == 0 ){
								PlayerPrefs.SetInt( "SpecialCardInfo_" + specialCardID, 1 );
								PlayerPrefs.Save ();
							}
						}
					}
				}

				// Sets the badge count, then pops the badge from scale 0 to 1 over 0.5 s after a
				// 0.1 s delay.
				BadgeNewLegend.Boot(newCount);
				BadgeNewLegend.transform.localScale = new Vector3(0, 0, 1);
				iTween.ScaleTo(BadgeNewLegend.gameObject, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", 0.5f, "delay", 0.1f));

				// Set when the request finishes; Init waits on this flag.
				m_isInitBadge = true;
			},
			delegate (APIError e )
			{
				// The error path also sets the flag so Init can finish; the badge is not booted.
				m_isInitBadge = true;
			}
		);
	}

	#region Callbacks
	private void OnClick_Home()
	{
		UISupporter.ReqScreenMyPage();
	}

	private void OnClick_EvolutionFountain()
	{
		if (m_isEvoBtn) return;
		m_isEvoBtn = true;

		// During the fountain tutorial, EvolutionFountainTalk runs the talk and the screen change,
		// and clears the flag itself.
		if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN)) {
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			RsUtil.StartCoroutineSafe(this, EvolutionFountainTalk());
		}else{

			if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_DECOMPO) ) {
				RsSingleton<TalkManager>.Instance.ResetCloseTalk( false, false );
				TalkButton.SetActive(true);
			}

			// The flag is cleared in the fade-out callback, just before the fountain screen is
			// requested.
			RsGUIManager.CameraFadeBlackOut( 0.3f, delegate()
			{
				m_isEvoBtn = false;
				RsGUIManager.ReqScreen( "Town/UIScreenEvolutionFountain", true );
			}, true );
		}
	}

	/// <summary>
	/// This handler is not gated by m_isEvoBtn; it records the type and opens the enhance
	/// inventory.
	/// </summary>
	private void OnClick_SmithArmsSelect()
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Enhance;
		
		if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_ENHANCE) ) {
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			TalkButton.SetActive(true);
		}
		OpenCardInventory(masterDataManager.ProcessType.Enhance);
	}

	private void OnClick_SmithLimitSelect()
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;

		bool hasCard = false;
		// A card qualifies when LastEvolutionStep is nonzero and differs from EvolutionStep. For
		// example, a card at step 2 of 4 qualifies, while one whose LastEvolutionStep is 0 never
		// does.
		for (int i = 0; i < __userCardList.Count; ++i) {
			CardData cdata = masterDataManager.Instance.GetCardData(__userCardList[i].cardId);
			if (cdata.LastEvolutionStep != cdata.EvolutionStep && cdata.LastEvolutionStep != 0) {
				hasCard = true;
				break;
			}
		}
		if (hasCard)
			OpenCardInventory(masterDataManager.ProcessType.LimitBreak);
		else {
			// With no qualifying card, only an OK message dialog appears.
			UIDialogMsg.ShowDialog(string.Empty, "限界突破可能な武具がありません", UIDialog.CommandType.OK, (int x) => {
			});
		}
	}

	private void OnClick_Decomposition()
	{
		if (m_isEvoBtn) return;
		m_isEvoBtn = true;

		RsSingleton<TalkManager>.Instance.ResetCloseTalk( false, false );
		TalkButton.SetActive(true);

		// The dialog completion clears the flag so the button works again.
		Action<int> complete = delegate(int x) {
			m_isEvoBtn = false;
		};

		RsGUIManager.ReqDialog("Smith/UIDialogSmithDecompo", true, complete);
	}

	private void OnClick_AllCard()
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.AllArms;
		OpenCardInventory(masterDataManager.ProcessType.AllArms);
	}

	/// <summary>
	/// Routes each type to its dialog: decomposition, all arms, limit break, or enhance for any
	/// other type. Every completion callback clears m_isEvoBtn. All types except decomposition also
	/// store the type in CurrentCardInventoryType, which StartInitAnim reads on a return.
	/// </summary>
	public void OpenCardInventory(masterDataManager.ProcessType _type, bool bFadein = false)
	{
		LogHelper.Log("=========open card inventory1");
		if ( _type == masterDataManager.ProcessType.Decomposition) {
			Action<int> complete = delegate(int x) {
				m_isEvoBtn = false;
			};

			RsGUIManager.ReqDialog("Smith/UIDialogSmithDecompo", true, complete);
		}else if (_type == masterDataManager.ProcessType.AllArms) {
			masterDataManager.Instance.CurrentCardInventoryType = _type;

			Action<int> complete = delegate(int x) {
				m_isEvoBtn = false;
			};

			var dialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", true, complete);


		}else{
			masterDataManager.Instance.CurrentCardInventoryType = _type;

			if ( _type == masterDataManager.ProcessType.LimitBreak ) {
				Action<int> complete = delegate(int x) {
					m_isEvoBtn = false;
				};

				RsGUIManager.ReqDialog("UIDialogLimitBreakEnhanceCard", true, complete);
			} else {
				Action<int> complete = delegate(int x) {
					m_isEvoBtn = false;
				};
				RsGUIManager.ReqDialog("UIDialogEnhanceBaseCard", true, complete);
			}

		}
	}

	private void OnClick_CoinPark()
	{
		RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop", true );
	}

	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("ヘルプ",
		                           "help/HelpView/?helpId=4&isWebViewLaunch=1",
		                           UIDialog.CommandType.OK, null,
		                           UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	#region талк
	private void OnClick_Talk()
	{
		// Plays the intro slide, then the "START" talk.
		RsUtil.StartCoroutineSafe( this, StartTalk( delegate() {
			StartTalkInitEnd( "START" );
		} ) );
	}

	/// <summary>
	/// Hides the footer behind its guard collider and resets the talk. It loads the tutorial talk
	/// data when a tutorial condition holds and the smith talk data otherwise, attaching the skip
	/// button only in the smith case. It then hides TalkHideObj, animates TalkStartObj, waits for
	/// the animation plus one frame, and invokes Callback. Callers should end the talk with
	/// EndTalk.
	/// </summary>
	private IEnumerator StartTalk( Action Callback, bool _isSkip = true )
	{
		UIFaceFooter.Instance.SetGuardCollider( true );
		UIFaceFooter.Instance.ReqHide ();

		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false );
		yield return null;

		// This is the same black-market-release test as CheckBootEventTalk, combined with the
		// SMITH_TOP tutorial check.
		if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_TOP) || ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_BM_RELEASE) && RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() ) ) {
			RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_tutorial_001" );
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "RODRI" );
		} else {
			RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_smith_001" );
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "RODRI" );

			if ( _isSkip ) {
				RsSingleton<TalkManager>.Instance.SetSkipButton( SkipButton );
			}
		}
		yield return null;

		if ( TalkHideObj != null ) {
			TalkHideObj.SetActive( false );
		}

		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", talkScale, "y", talkScale, "z", talkScale, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));

		// Waiting for the tween duration lets the talk begin after the slide has finished.
		yield return new WaitForSeconds( talkMoveTime );
		yield return null;


		if ( Callback != null )
			Callback.Invoke();
	}

	private void StartTalkInitEnd( string TalkKey )
	{
		// The end callback runs EndTalk to undo what StartTalk changed.
		RsSingleton<TalkManager>.Instance.StartTalk( TalkKey, delegate( int x ) {
			EndTalk ();
		}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false );
	}
	/// <summary>
	/// Shows TalkHideObj again, springs TalkStartObj back to x = 0 at scale 1, shows the footer,
	/// drops its guard collider and clears m_isEvoBtn.
	/// </summary>
	private void EndTalk()
	{
		if ( TalkHideObj != null ) {
			TalkHideObj.SetActive( true );
		}


		float MoveX = 0;
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", MoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));

		UIFaceFooter.Instance.ReqShow();
		UIFaceFooter.Instance.SetGuardCollider( false );

		m_isEvoBtn = false;
	}

	/// <summary>
	/// Returns true when the SMITH_BM_RELEASE sub-tutorial boots and the black market is released;
	/// when Boot is also true, it starts SubTutorialTalk.
	/// </summary>
	private bool CheckBootEventTalk(bool Boot = false)
	{
		bool AccessBootCheck = false;

		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_BM_RELEASE) &&
	    	RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() ) {

			if(Boot)
				SubTutorialTalk();

			AccessBootCheck = true;
		}

		return AccessBootCheck;
	}
	#endregion
	#endregion

	#region トーク初期化
	private void InitTalk()
	{
		if ( ! isBacked ) {
			// Range(0, 4) with int arguments gives 0 to 3, so the key is INIT_1 through INIT_4;
			// for example, 2 gives "INIT_3".
			int Num = UnityEngine.Random.Range( 0,4 );
			string KeyTimeZone = "INIT_" +  Convert.ToString( Num + 1 );

			//イベントトーク
			RsSingleton<TalkManager>.Instance.SetRemainType( TalkManager.REMAIN_TYPE.RESET );
			RsSingleton<TalkManager>.Instance.CloseTalk(false,false);
			RsSingleton<TalkManager>.Instance.SetEventData( gameObject.transform, "evt_talk_smith_001" );
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx( NaviChara, "RODRI" );

			RsSingleton<TalkManager>.Instance.SetTalkEndErase( true );
			RsSingleton<TalkManager>.Instance.SetTalkWindowType( TalkCommand.WINDOW_TYPE.SLIM );

			TalkButton.SetActive(false);
			// The end callback shows the talk button again and clears the flag.
			RsSingleton<TalkManager>.Instance.StartTalk( KeyTimeZone, delegate( int x ) {
				TalkButton.SetActive(true);
				m_isEvoBtn = false;
			}, TalkCommand.POSITION.SMITH, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false );

			RsSingleton<TalkManager>.Instance.DisableAllColisiton();
			// Clears the flag one frame later as well, so the buttons work while the greeting is
			// still showing.
			RsUtil.StartCoroutineSafe(this, co_ResetBtnFlag());



		} else {
			LogHelper.Log("========isBacked:");
			// A return plays no greeting, so the flag is cleared at once.
			m_isEvoBtn = false;

		}
	}
	private IEnumerator co_ResetBtnFlag()
	{
		// 戻った時にボタンが効いてると訳わからないので再set
		yield return null;
		m_isEvoBtn = false;
	}

	#endregion
	#region 進化の泉トーク
	private IEnumerator EvolutionFountainTalk()
	{
		//fadesubtutoriallistenerにブート用コールーチンが残るので、今フレームをスルーする
		yield return null;
		yield return null;
		yield return null;

		// Checks the tutorial again after the skipped frames. If it still boots, the fountain talk
		// runs without a skip button; afterwards the sub-tutorial is closed and the screen fades
		// to the fountain.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN) ) {

			yield return RsUtil.StartCoroutineSafe( this, StartTalk( delegate() {
				RsSingleton<TalkManager>.Instance.StartTalk( "EVOLUTION_FOUNTAIN", delegate( int x ) {

					RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN, delegate(){
						RsSingleton<TalkManager>.Instance.ResetCloseTalk( false, false );

						RsGUIManager.CameraFadeBlackOut( 0.3f, delegate()
						{
							m_isEvoBtn = false;
							UIFaceFooter.Instance.SetGuardCollider( false );
							RsGUIManager.ReqScreen( "Town/UIScreenEvolutionFountain", true );
						}, true);
					} );
				}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false );
			} , false) );

		}else{
			// The tutorial is no longer booting, so the fountain button is released.
			m_isEvoBtn = false;
		}
	}
	#endregion

	#region チュートリアルトーク
	/// <summary>
	/// Runs the SMITH_TOP talk first, otherwise the black-market-release talk. Each one ends with
	/// EndTalk, marks its sub-tutorial as ended, then shows the talk button and runs StartInitAnim.
	/// </summary>
	private void SubTutorialTalk()
	{
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_TOP) ) {

			RsUtil.StartCoroutineSafe( this, StartTalk( delegate() {
				RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_SMITH_001", delegate( int x ) {
					EndTalk ();

					//チュートリアル
					TutorialManager.SUB_TUTORIAL_ID subTag = TutorialManager.SUB_TUTORIAL_ID.SMITH_TOP;

					RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( subTag, delegate(){

						TalkButton.SetActive(true);
						RsUtil.StartCoroutineSafe( this, StartInitAnim() );


					} );


				}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false );

			} ) );
		} else if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_BM_RELEASE) &&
			RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease()
			) {

			RsUtil.StartCoroutineSafe( this, StartTalk( delegate() {
				RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_SMITH_BM_RELEASE", delegate( int x ) {
					EndTalk ();

					//チュートリアル
					TutorialManager.SUB_TUTORIAL_ID subTag = TutorialManager.SUB_TUTORIAL_ID.SMITH_BM_RELEASE;

					RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( subTag, delegate(){

						TalkButton.SetActive(true);
						RsUtil.StartCoroutineSafe( this, StartInitAnim() );


					} );


				}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false );

			} ) );


		}
	}
	#endregion
}
