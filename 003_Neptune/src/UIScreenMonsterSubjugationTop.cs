/*
 * Drives the monster subjugation top screen. OnAwake starts two loads: a hidden shop-list request,
 * stored on UISupporter as the next rainbow orb exchanges, and the subjugation talk master. Each
 * raises a completion flag. Init fades the canvases in, loads the background and BGM, then polls
 * both flags before it applies the summary, sets tutorial objects and sets the new-orb badge.
 * OnShown picks the logo fade plus sub-tutorial check on a first visit, or goes straight to the
 * intro animation on return. m_isInput acts as an input lock: handlers test it, and animations and
 * talks release it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenMonsterSubjugationTop : UIScreen
{
	#region パブリック変数

	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UICanvasWidgetBase canvasLogo;
	[SerializeField] protected UIViewMonsterSubjugationSummary v_MonsterSubjugationSummary;			//!< モンスター討伐情報表示パネル
	[SerializeField] private GameObject TalkButton;
	[SerializeField] private List<GameObject> TalkHideObjList;
	[SerializeField] private UIPartsTalkCharaEx NaviChara;
	[SerializeField] private GameObject TalkStartObj;
	[SerializeField] private GameObject SkipButton;

    /// <summary>
    /// レアレイドイベントのバナー
    /// </summary>
    [SerializeField] private UITexture objectRaidEventBanner;

	/// <summary>
	/// 背景画像
	/// </summary>
	[SerializeField] private UITexture BG;

    /// <summary>
    /// パネル遷移用のパネル
    /// </summary>
    [SerializeField]
    private UIPanel panelTransition;

    /// <summary>
    /// ボスラッシュへの誘導オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject objFooter;

	/// <summary>
	/// ダモクレス入手後専用オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject objDamocles;

	/// <summary>シールへのLEDボタンの通知</summary>
	[SerializeField]
	private GameObject Go_OrbNewItem;

    #endregion //パブリック変数

    #region ローカル変数
    private UIPartsPocoSystem poco;
	
	/// <summary>
	/// When false, Init skips the canvas fades and OnShown only lowers the forefront barrier.
	/// </summary>
	public bool IsCanvas = true;
	/// <summary>
	/// True means input is locked. OnClick_MoveOrb and OnClick_RareRaid return while it is set.
	/// StartInitAnim, co_WaitInput and the returning branch of InitTalk clear it.
	/// </summary>
	private bool m_isInput = true;
	/// <summary>
	/// Set just before the first orb talk, so StartTalk attaches no skip button to that talk.
	/// StartTalk clears it again.
	/// </summary>
	private bool m_isOrbFirst = false;

	/// <summary>
	/// Completion flags for the shop list and the talk master; Init polls until both are true.
	/// </summary>
	private bool IsLoad = false;
	private bool m_IsTextLoad = false;

	/// <summary>
	/// StartTalk tweens TalkStartObj to local x talkMoveX and scale talkScale over talkMoveTime
	/// seconds. EndTalk tweens it back to x 0 and scale 1 over the same time.
	/// </summary>
	[SerializeField] private float talkMoveTime = 0.3f;
	[SerializeField] private float talkMoveX = -110.0f;
	[SerializeField] private float talkScale = 1.2f;

	/// <summary>
	/// OnClick_RareRaid returns while this still holds 1491. Any other value is passed to
	/// TimelineManager for a transition.
	/// </summary>
	private int _redirectId = 1491;


    #endregion //ローカル変数

    #region Activityのライフサイクルメソッド
    protected override void OnAwake()
	{
		base.OnAwake ();

		// Cleared before the requests start, so Init waits for this round's responses.
		IsLoad = false;
		m_IsTextLoad = false;

		// Shop ids 16 and 17 are requested under shop type 2. The response maps shop 16 to
		// RaibowOrbSR and shop 17 to RaibowOrbSSR.
		List<object> list = new List<object> ();
		list.Add(16);list.Add(17);

		APIRequestShopList req = new APIRequestShopList ();
		req.shopType = 2;
		req.shopIdList = list;

		// Both the success and the failure callback set IsLoad, so a failed request never holds
		// Init back. On failure the UISupporter orb entries are not assigned.
		APIAgent.Instance.AccessHidden<uShopList>
		(
			req,
			(res) =>
			{
				// List.Find yields null when no exchange has the id; the badge check in Init tests
				// for null before reading productList.
				RsSingleton<UISupporter>.Instance.RaibowOrbSR = res.exchange.Find(x => x.shopId == 16);			// 次に交換する虹オーブ実績
				RsSingleton<UISupporter>.Instance.RaibowOrbSSR = res.exchange.Find(x => x.shopId == 17);			// 次に交換する虹オーブ実績
				IsLoad = true;
			},
			(e) =>
			{
				// ショップイベント取得失敗
				//ここはエラー処理をしない
				IsLoad = true;
			}
		);

		// Loads the talk master as a coroutine on this component. Its completion callback raises
		// m_IsTextLoad, the second flag Init waits on.
		RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_subjugation_001"	, () =>
		{
			m_IsTextLoad = true;
		}));
	}
	
	protected override System.Collections.IEnumerator Init()
	{
		// Set when this screen is shown again over the rainbow orb screen after the first orb
		// talk. OnShown and InitTalk then take their returning paths.
		if (RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk)
		{
			if (RsGUIManager.currentScreen2 is UIScreenSubjugationRainbowOrb)
			{
				isBacked = true;
			}
		}

		// Input stays locked through loading until StartInitAnim or InitTalk releases it.
		m_isInput = true;
		//============================
		//デバック用
		poco = UIPartsPocoSystem.Create(objFooter, false);
        //============================

		if (IsCanvas)
		{
			canvas.CanvasIn();
			canvasLogo.CanvasIn();
			// The talk button stays hidden until the intro animation or a talk has finished.
			TalkButton.SetActive(false);
		}

		m_isOrbFirst = false;

		//背景の画像
		yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("MonsterSubjugation", (tex) =>
		{
			BG.mainTexture = tex;
		});
		
		SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM025 );

		
		if (panelTransition != null) {
			// Places the transition panel one depth above the value culculateMaxDepth returns, so
			// it draws over the screen's other panels.
			panelTransition.depth = culculateMaxDepth()+1;
		}
		
		// Waits one frame at a time. Init does not continue until both OnAwake callbacks have run.
		while(!IsLoad || !m_IsTextLoad)
		{
			yield return null;
		}

		// Applied here after loading completes, not from the request callback.
		cbSuccessForAPI();

		//ダモクレス入手後専用
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_DAMOCLES_GET))
		{
			objDamocles.SetActive(true);
		}
		else
		{
			objDamocles.SetActive(false);
		}

		// While the subjugation-top sub-tutorial is pending, every talk-hide object starts hidden.
		// EndTalk shows them again.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_SUBJUGATION_TOP) && TalkHideObjList.Count > 0)
		{
			foreach (var Obj in TalkHideObjList)
			{
				Obj.SetActive(false);
			}
		}

		yield return null;

		//--------------------------------------
		//オーブ新規獲得判定
		int _isSR = 0;
		int _isSSR = 0;
		uShopListData shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
		if (shop_list != null && shop_list.productList.Count > 0)
		{
			foreach (var item in shop_list.productList)
			{
				_isSR = item.isNew;
				if (_isSR == 1)
				{
					break;
				}
			}
		}
		
		shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
		if (shop_list != null && shop_list.productList.Count > 0)
		{
			foreach (var item in shop_list.productList)
			{
				_isSSR = item.isNew;
				if (_isSSR == 1)
				{
					break;
				}
			}
		}

		if (Go_OrbNewItem != null)
		{
			// The badge is shown only when the SR or SSR list holds a product flagged 1.
			if (_isSR == 1
			    || _isSSR == 1)
			{
				Go_OrbNewItem.SetActive(true);
			}
			else
			{
				Go_OrbNewItem.SetActive(false);
			}
		}

	}
	
	protected override void OnShown()
	{
		base.OnShown();
		// Three paths. Without canvases, it only lowers the barrier. On a first visit, it plays
		// the logo fade. On return, it hides the logo, replays the intro animation and shows the
		// talk button at once.
		if (!IsCanvas)
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

		}
		else if (!isBacked)
		{
			RsUtil.StartCoroutineSafe(this, FadeLogo());
		}
		else
		{
			canvasLogo.CanvasOut();
			RsUtil.StartCoroutineSafe(this, StartInitAnim());
			TalkButton.SetActive(true);
		}

    }

	/// <summary>
	/// Holds a forefront barrier while the logo fades in, stays for one second and fades out. It
	/// then lowers the barrier and continues with checkSubTutorial.
	/// </summary>
	IEnumerator FadeLogo()
	{
		//入力防止
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeIn(true));
		yield return new WaitForSeconds(1.0f);
		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeOut(true));
		canvasLogo.CanvasOut();

		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

		RsUtil.StartCoroutineSafe(this, checkSubTutorial());
	}

	IEnumerator checkSubTutorial()
	{
		// A pending sub-tutorial takes priority over the usual greeting.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_SUBJUGATION_TOP))
		{
			SubTutorialTalk();
		}
		else if (!isBacked)
		{
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());
			// StartInitAnim has just released input. If the first orb talk has not been seen,
			// input is locked again here, and InitTalk's co_WaitInput releases it 0.4 seconds
			// later.
			if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk)
			{
				m_isInput = true;
			}
			UIDialogLoadingBarrier.HideDialog();
			InitTalk();

			UIFaceFooter.Instance.FinishInitialize();
			RsGUIManager.HideFace(true, UIFace.FACE_TYPE.Header);
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());
			TalkButton.SetActive(true);
			UIDialogLoadingBarrier.HideDialog();
		}
	}

	/// <summary>
	/// Fades in the main canvas, waits 0.4 seconds, then releases the input lock.
	/// </summary>
	private System.Collections.IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		yield return new WaitForSeconds(0.4f);
		m_isInput = false;
	}

	protected override void OnHideNextShownBefore()
	{
		// Tears down the talk before the next screen shows, so the navigator talk does not carry
		// over.
		base.OnHideNextShownBefore();
		//トークシステム終了
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	}

	public void StartNaviChara()
	{
		NaviChara.SetWink(true);
	}

	public void StopNaviChara()
	{
		NaviChara.StopLipSync();
		NaviChara.SetWink(false);

		// Removes the AMTween component from each direct child of NaviChara after stopping lip
		// sync and wink.
		foreach (Transform item in NaviChara.transform)
		{
			Destroy(item.GetComponent<AMTween>());
		}
	}

	// 画面戻り際に、この関数を呼び出してあげて下さい
	public void InitReStart(bool _anim = true)
	{
		// Reruns Init as a new coroutine. IsLoad and m_IsTextLoad stay set from OnAwake, so the
		// rerun does not wait for a reload.
		RsUtil.StartCoroutineSafe(this, Init());
	}

	#endregion //Activityのライフサイクルメソッド

	#region イベントリスナー

	/// <summary>
	/// API通信失敗時のイベント
	/// </summary>
	private void cbErrorForAPI(APIError error)
	{
		base.InitFailed();
	}

	/// <summary>
	/// API通信成功時のイベント
	/// </summary>
	private void cbSuccessForAPI()
	{
        List<APIResponseSystemBannerListData> system_banner_list = masterDataManager.Instance.SystemBannerList.bannerList;

        v_MonsterSubjugationSummary.ApplyParam();

	// When CheckBootSubTutorial reports AFTER_SAKURA_FIRST_EVENT, the raid event banner is hidden.
	if (objectRaidEventBanner && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
		{
			// 桜VSは終了したので、消して置く
			objectRaidEventBanner.gameObject.SetActive(false);
			return;
		}

    }
	#endregion //イベントリスナー


	#region Updateメソッド

	protected override void OnUpdate() {
	}
	#endregion //Updateメソッド


	#region ButtonDelegate

	public override void OnClick_BackButton()
	{
		UIDialogLoadingBarrier.ShowDialog();
		base.OnClick_BackButton();
	}

	private void OnClick_Home()
	{
		UIMonsterSubjugation.OnClick_Home();
	}

	private void OnClick_Castle()
	{
		// Reads the last entry of RsGUIManager.screenStack. When that is the castle top screen, a
		// plain back is used instead of a new castle transition.
		string topScreen = RsGUIManager.screenStack[RsGUIManager.screenStack.Count - 1];
		if(topScreen == "Town/UIScreenCastleTop")
		{
			base.OnClick_BackButton();
		}else
		{
			UIMonsterSubjugation.OnClick_Castle();
		}
	}
    /// <summary>
    /// オーブ交換へのボタン
    /// </summary>
	private void OnClick_MoveOrb()
	{
		// Ignored while input is locked; otherwise it locks input for the transition.
		if (m_isInput)
		{
			return;
		}
		m_isInput = true;

		// Only until isFirstOrbTalk is saved, it plays the ORB_FIRST talk under auto play. When
		// that talk ends, it saves the flag and opens the rainbow orb screen. Later taps open the
		// screen directly.
		if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk)
		{
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			m_isOrbFirst = true;

			RsUtil.StartCoroutineSafe(this, StartTalk(()=>{
				TalkButton.SetActive(false);
				StartTalkInitEnd("ORB_FIRST", () =>
				{
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk = true;
					RsSingleton<SaveDataManager>.Instance.Save();
					RsGUIManager.ReqScreen("Town/UIScreenSubjugationRainbowOrb", true);

				}, false, TalkCommand.POSITION.RARERAID_OP, false);

				// Runs as soon as StartTalkInitEnd returns, not when the talk ends.
				RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			}));
		}
		else
		{
			RsGUIManager.ReqScreen("Town/UIScreenSubjugationRainbowOrb", true);
		}
	}

	/// <summary>
	/// レアレイドタッチ時にレアレイト提示スクリーンを開くだけ
	/// </summary>
	private void OnClick_RareMonster()
	{  
        RsGUIManager.ReqScreen("Town/UIScreenSubjugationRareRaidTop", true);
	}

	private void OnClick_Ranking()
	{
		//モンスター討伐ランキングWebスクリーン遷移
		UIDialogWebView.ShowDialog("お知らせ", "information/InformationEventView", UIDialog.CommandType.OK, null);
	}

	private void OnClick_SubjugationReward()
	{
		//モンスター討伐報酬リストWebスクリーン遷移
		UIDialogWebView.ShowDialog("お知らせ", "information/InformationEventView", UIDialog.CommandType.OK, null);
	}

	private void OnClick_RareAppear()
	{
		//モンスター出現予告Webスクリーン遷移
		UIDialogWebView.ShowDialog("お知らせ", "information/InformationEventView", UIDialog.CommandType.OK, null);
	}

	private void OnClick_History()
	{
		RsGUIManager.ReqDialog("UIDialogMonsterSubjugationBeatoffHistory", true);
	}
	
	private void OnClick_MonsterGacha()
	{
		RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationGacha", true);
	}

	private void OnClick_MonsterInfo()
	{
		RsUtil.StartCoroutineSafe(this, GotoMonsterInfo());
	}

	IEnumerator GotoMonsterInfo()
	{
		NaviChara.DontDestroy = true;
		// NaviChara.DontDestroy is held true while the raid info dialog is requested, and cleared
		// in the callback passed to ReqDialog.
		RsGUIManager.ReqDialog("Town/UIDialogSubjugationRaidInfo", true, (a) => { NaviChara.DontDestroy = false; });
		yield return null;
	}
	
	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("レイド討伐局", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null );
	}

	void OnClick_RareRaid()
	{
		if (m_isInput) {
			return;
		}

		if (_redirectId == 1491) {
			return;
		}
		TimelineManager.ReqTransitionFromIdOrWebViewPath(_redirectId);
	}

	#endregion

	
	#region トーク

	/// <summary>
	/// トーク開始ボタン
	/// トークボタンを消して、トークシステムを起動する
	/// </summary>
	private void OnClick_Talk()
	{
		RsUtil.StartCoroutineSafe(this, StartTalk(()=>{
			StartTalkInitEnd("START", null, true, TalkCommand.POSITION.LOBBY);
		}));
	}

	private void OnClick_TalkClose()
	{
	}

	/// <summary>
	/// Resets the talk close state, then loads tutorial or subjugation talk data with NaviChara as
	/// LAPIS. It hides the talk-hide objects and tweens TalkStartObj. After talkMoveTime seconds
	/// plus one frame, it runs Callback.
	/// </summary>
	private IEnumerator StartTalk(System.Action Callback)
	{
		//二重起動防止		
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_SUBJUGATION_TOP))
		{
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "LAPIS");
		}
		else
		{
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_subjugation_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "LAPIS");

			// The skip button is attached to normal talks only. The first orb talk runs without
			// it, and m_isOrbFirst is consumed here.
			if (!m_isOrbFirst)
			{
				RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);
			}
			else
			{
				m_isOrbFirst = false;
			}
		}

		if (TalkHideObjList.Count > 0)
		{
			foreach (var Obj in TalkHideObjList)
			{
				Obj.SetActive(false);
			}
		}

		//-----------------
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", talkScale, "y", talkScale, "z", talkScale, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds(talkMoveTime);
        //-----------------
		
		yield return null;

		if (Callback != null)
		{
			Callback();
		}
	}
	
	private void StartTalkInitEnd(string TalkKey, System.Action callback = null, bool isReturn = true, TalkCommand.POSITION position = TalkCommand.POSITION.LOBBY, bool isSkip = true)
	{
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (a) =>
		{
			// When the talk finishes, EndTalk restores the layout before the caller's callback
			// runs.
			RsUtil.StartCoroutineSafe(this, EndTalk(callback, isReturn));
		}, position);
	}

	private IEnumerator EndTalk(System.Action callback = null, bool isReturn = true)
	{
		//-----------------
		if (TalkHideObjList.Count > 0)
		{
			foreach (var Obj in TalkHideObjList)
			{
				Obj.SetActive(true);
			}
		}

		// With isReturn false, as for ORB_FIRST, TalkStartObj stays moved and enlarged, and the
		// callback runs right after the objects reappear.
		if (isReturn)
		{
			float moveX = 0;
			iTween.MoveTo(TalkStartObj, iTween.Hash("x", moveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
			iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
			yield return new WaitForSeconds(talkMoveTime);
		}
		//-----------------

		if (callback != null)
		{
			callback();
		}
	}
	
	/// <summary>
	/// 初回トーク
	/// タップでトークイベントを開始する
	/// </summary>
	private void InitTalk()
	{
		IEnumerator coCloseInput;

		if (!isBacked)
		{
			//4パターンからランダムで再生
			int pattern = Random.Range(0, 4);
			string key = "INIT_" + (pattern + 1);

			RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
			RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_subjugation_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "LAPIS");
			RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
			RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

			TalkButton.SetActive(false);
			RsSingleton<TalkManager>.Instance.StartTalk(key, (a) =>
			{
				// The talk button reappears only when the greeting ends.
				TalkButton.SetActive(true);
			}, TalkCommand.POSITION.RAID_SUBJUGATION, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true, 0f, false);


			//トーク終了までタップ防止
			RsSingleton<TalkManager>.Instance.DisableAllColisiton();
			// co_WaitInput clears m_isInput 0.4 seconds after the greeting starts, however long
			// the talk lasts.
			coCloseInput = co_WaitInput();
			RsUtil.StartCoroutineSafe(this, coCloseInput);
		}
		else
		{
			// On return, no greeting is played, and input is released at once.
			TalkButton.SetActive(true);        
			m_isInput = false;
		}
	}
	
	private IEnumerator co_WaitInput()
	{
		yield return new WaitForSeconds(0.4f);
		m_isInput = false;
	}

	/// <summary>
	/// Plays the sub-tutorial talk. When it ends, it restores the layout and reports the
	/// sub-tutorial as finished. Once that report completes, it shows the talk button and runs the
	/// intro animation, which releases input.
	/// </summary>
	private void SubTutorialTalk()
	{
		RsUtil.StartCoroutineSafe(this, StartTalk(()=>
		{
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_RAID_SUBJ_TOP_001", (a) =>
			{
				RsUtil.StartCoroutineSafe(this, EndTalk());

				TutorialManager.SUB_TUTORIAL_ID id = TutorialManager.SUB_TUTORIAL_ID.RAID_SUBJUGATION_TOP;

				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(id, () =>
				{
					TalkButton.SetActive(true);
					RsUtil.StartCoroutineSafe(this, StartInitAnim());
				});
				
			}, TalkCommand.POSITION.LOBBY);
		}));
	}
	#endregion トーク
}
