/*
 * Top screen for coin exchange: it shows held counts of three coin items, "new" badges, a logo
 * fade and a navigator talk. OnAwake starts two async loads (shop new-info request and talk master
 * text) that only set flags. The Init coroutine waits on the background, a minimum loading time
 * and those flags before it fills labels, badges and footer. OnShown disables input through auto
 * play, runs the logo fade on first entry, and hands off to the sub-tutorial check, which either
 * plays the tutorial talk or runs the intro animation that re-enables input.
 */
using System.Collections;
using System.Collections.Generic;
using coderwall;
using UnityEngine;

/// <summary>
/// コイン交換.
/// </summary>
public class UIScreenCoinExchangeTop : UIScreen
{
	//================================================================================
	// 変数
	//================================================================================

	UIHeaderTitle headerTitle;

	public UILabel labelRareCoin;

	public UILabel labelBattleCoin;

	public UILabel labelGuildCoin;

	[SerializeField]
	GameObject TalkHideObj;		/// トークで消えるオジェ

	[SerializeField]
	GameObject TalkButton;		/// トークボタン

	[SerializeField]
	GameObject SkipButton;		/// トークスキップボタン

	/// <summary>
	/// Duration in seconds of the talk slide and scale tween; StartTalk waits this long before its
	/// callback, and EndTalk reuses it for the return tween.
	/// </summary>
	[SerializeField]
	float talkMoveTime = 0.3f;

	/// <summary>
	/// Local x that TalkStartObj slides to when a talk starts; EndTalk returns it to 0.
	/// </summary>
	[SerializeField]
	float talkMoveX = -155f;

	/// <summary>
	/// Uniform scale applied to TalkStartObj during a talk; EndTalk restores it to 1.
	/// </summary>
	[SerializeField]
	float talkScale = 1.2f;

	[SerializeField]
	UIPartsTalkCharaEx NaviChara;

	[SerializeField]
	UIBadge BadgeRareCoin;

	[SerializeField]
	UIBadge BadgeGuildCoin;

	[SerializeField]
	GameObject TalkStartObj;	/// トークの位置を戻す用のオブジェ

	[SerializeField]
	UITexture BG;

	[SerializeField]
	UICanvasWidgetBase canvasAnim;

	[SerializeField]
	UICanvasWidgetBase canvasAnim2;

	[SerializeField]
	UICanvasWidgetBase canvasLogo;

	[SerializeField]
	GameObject objFooter;

	UIPartsPocoSystem pocoSys = null;		//ポコにゅーシステムくん

	UIPartsCommonBack commonBack = null;	//BACK部品

	[SerializeField]
	UITable tableBanner;

	[SerializeField]
	GameObject Go_New_Gold;
	[SerializeField]
	GameObject Go_New_Platinum;
	[SerializeField]
	GameObject Go_New_Black;

	/// <summary>
	/// Double-tap guard for the coin buttons; set on press and cleared when the exchange dialog
	/// closes, when the update API errors, or when it returns result 0.
	/// </summary>
	bool m_isClick = false;

	/// <summary>
	/// Set by either callback of the new-info request; Init loops until it is true.
	/// </summary>
	bool m_IsLoad = false;

	/// <summary>
	/// Set when the talk master load finishes; Init does not complete until it is true.
	/// </summary>
	bool m_IsTextLoad = false;

	//================================================================================
	// (les)
	//================================================================================

	/// <summary>
	/// [les] 初期化処理.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		m_IsLoad = false;
		m_IsTextLoad = false;


		// New判定情報を取得
		APIRequestShopNewInformation req = new APIRequestShopNewInformation();
		// Place ids queried for new flags; Init reads only places 7 and 8 back from the master
		// data.
		req.placeIds = new List<object>() { 7, 8, 9 };
		APIAgent.Instance.Access<uShopNewInformation>(req, (res) => {
			// Success or error sets this flag, so Init never keeps waiting at its load loop.
			m_IsLoad = true;
		},(err) => {
			m_IsLoad = true;
		}, null, false, false);

		// The talk text loads in parallel with the request; InitTalk and StartTalk use this same
		// event key later.
		RsUtil.StartCoroutineSafe(this, TalkManager.Instance.LoadTalkMasterAsync( "evt_talk_coinpark_001",()=> 
		{
			m_IsTextLoad = true;
		}));
	}	

	//初期化
	protected override IEnumerator Init()
	{
		m_isClick = false;

		canvasAnim.CanvasIn ();
		canvasAnim2.CanvasIn ();
		canvasLogo.CanvasIn ();

		//背景ロード
		yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync ("CoinPark",(x)=> 
		{ 
			BG.mainTexture = x;	//背景をセット
		});
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM024);

		//最低表示時間まで待機
		while (!UIDialogLoadingBarrier.IsLimitShowTime(0.2f))
			yield return null;

		//ロード待ち
		while (!m_IsLoad)
			yield return null;

		//所持数テキスト
		SetViewCoin ();

		//バナーセット
		SetBanner();

		// New判定情報を取得
		yield return null;
		int isGold = 0;
		int isPlatinum = 0;
		// A place missing from the list leaves its flag 0 and hides its badge; if a place appears
		// twice the last entry wins, and a badge shows only when isNew is exactly 1.
		foreach (uShopNewInformationData data in masterDataManager.Instance.ShopNewInformation.placeList)
		{
			if (data.place == 7)
			{
				isGold = data.isNew;
			}
			else if (data.place == 8)
			{
				isPlatinum = data.isNew;
			}
		}
		if (Go_New_Gold != null)
		{
			Go_New_Gold.SetActive(isGold == 1);
		}
		if (Go_New_Platinum != null)
		{
			Go_New_Platinum.SetActive(isPlatinum == 1);
		}


		//Footer
		pocoSys	= UIPartsPocoSystem.Create( this.objFooter, false );
		commonBack = UIPartsCommonBack.Create( this.objFooter, false );

		// Hidden here; it reappears only when the greeting talk ends or the sub-tutorial end
		// callback runs.
		TalkButton.SetActive(false); //トークボタンは無効

		//トークのテキストデーターのロード待ち
		while (!m_IsTextLoad)
			yield return null;
	}

	//初期化完了
	protected override void OnShown()
	{
		base.OnShown();
		// 操作無効開始.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		//一応、ローディングを消しとく
		UIDialogLoadingBarrier.HideDialog(0,false);

		//ロゴ表示
		if (!isBacked)
		{
			RsUtil.StartCoroutineSafe (this, FadeLogo());
		}
		else 
		{
			canvasLogo.CanvasOut ();
			checkFirstAccess ();
		}
		
	}

	// ロゴ演出
	IEnumerator FadeLogo()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeIn(true));
		yield return new WaitForSeconds(1f);
		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeOut(true));
		canvasLogo.CanvasOut ();
		checkFirstAccess ();
	}

	/// <summary>
	/// Starts the first fade without waiting, waits for the second, then holds 0.6 seconds before
	/// re-enabling input.
	/// </summary>
	IEnumerator StartInitAnim()
	{
		RsUtil.StartCoroutineSafe (this, canvasAnim.FadeIn (false));
		yield return RsUtil.StartCoroutineSafe (this, canvasAnim2.FadeIn (false));

		//バナー
		yield return new WaitForSeconds(0.6f);

		// 操作無効終了.
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// 一番最初にアクセスしたか
	/// </summary>
	void checkFirstAccess()
	{
		RsUtil.StartCoroutineSafe (this, checkSubTutorial ());
	}

	/// <summary>
	/// サブチュートリアルチェック
	/// </summary>
	/// <returns>The sub tutorial.</returns>
	IEnumerator checkSubTutorial()
	{
		//一応、ローディングを消しとく
		UIDialogLoadingBarrier.HideDialog(0,false);

		//サブチュートリアルの確認
		if (TutorialManager.Instance.CheckBootSubTutorial (TutorialManager.SUB_TUTORIAL_ID.COIN_PARK))
		{
			// 操作無効終了.
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();

			SubTutorialTalk ();
			yield break;
		}

		//初回アクセスの場合は、振りトーク
		if (!isBacked) {
			yield return RsUtil.StartCoroutineSafe (this, StartInitAnim ());

			InitTalk ();
		}
		else 
		{
			yield return RsUtil.StartCoroutineSafe (this, StartInitAnim ());
		}
	}

	// 前回表示が残っている内に別画面を表示する場合の処理
	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();

		// Tears down any talk still shown so it does not carry over to the next screen.
		TalkManager.Instance.DestroyTalk ();
	}

	protected override void OnFocusIn()
	{
		// Refreshes counts when focus returns, such as after an exchange dialog closes.
		SetViewCoin();
	}

	//所持数表示
	private void SetViewCoin()
	{
		//レアコイン
		uUserItemListData data = masterDataManager.Instance.GetUserItem(67);
		if(data != null)
		{
			labelRareCoin.text = string.Format( "{0:#,0}", data.itemLife );
		}
		else
			labelRareCoin.text = "0";

		//ギルドコイン
		data = masterDataManager.Instance.GetUserItem(69);
		if(data != null)
		{
			labelGuildCoin.text = string.Format( "{0:#,0}", data.itemLife );
		}
		else
			labelGuildCoin.text = "0";

		//バトルコイン
		data = masterDataManager.Instance.GetUserItem(72);
		if(data != null)
		{
			labelBattleCoin.text = string.Format( "{0:#,0}", data.itemLife );
		}
		else
			labelBattleCoin.text = "0";

	}

	//バナーセット
	private void SetBanner()
	{
	}

	//バックボタン
	public override void OnClick_BackButton()
	{
		//ローディング開始
		UIDialogLoadingBarrier.ShowDialog(0); // LOCK_INPUT_CLASS_RESTRICTION

		base.OnClick_BackButton();
	}

	//レアコイン交換
	void OnClick_RareCoinButton()
	{
		if (m_isClick)
		{
			return;
		}
		m_isClick = true;

		// サーバーに新着フラグ更新
		if (Go_New_Gold.activeSelf)
		{
			APIRequestShopNewInformationUpdate req = new APIRequestShopNewInformationUpdate();
			req.placeId = "" + 7;
			APIAgent.Instance.Access<APIResponseShopNewInformationUpdate>(req, (res) => {
				if (res.result != 0)
				{
					Go_New_Gold.SetActive(false);
					// The close callback is what releases m_isClick for the next press.
					UIDialogCoinExchangeList dialog = RsGUIManager.ReqDialog<UIDialogCoinExchangeList>("CoinExchange/UIDialogCoinExchangeList", true, (x) => {
						m_isClick = false;
					});
					dialog.needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
					return;
				}
				else
				{
					m_isClick = false;
				}
			}, (err) => {
				m_isClick = false;
			});
		}
		else
		{
			UIDialogCoinExchangeList dialog = RsGUIManager.ReqDialog<UIDialogCoinExchangeList>("CoinExchange/UIDialogCoinExchangeList", true, (x) => {
				m_isClick = false;
			});
			dialog.needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
		}
	}

	//ギルド交換コイン
	void OnClick_GuildCoinButton()
	{
		if (m_isClick)
		{
			return;
		}
		m_isClick = true;

		// サーバーに新着フラグ更新
		if (Go_New_Platinum.activeSelf)
		{
			APIRequestShopNewInformationUpdate req = new APIRequestShopNewInformationUpdate();
			req.placeId = "" + 8;
			APIAgent.Instance.Access<APIResponseShopNewInformationUpdate>(req, (res) => {
				if (res.result != 0)
				{
					Go_New_Platinum.SetActive(false);
					UIDialogCoinExchangeList dialog = RsGUIManager.ReqDialog<UIDialogCoinExchangeList>("CoinExchange/UIDialogCoinExchangeList", true, (x) => {
						m_isClick = false;
					});
					dialog.needType = UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN;
				}
				else
				{
					m_isClick = false;
				}
			}, (err) => {
				m_isClick = false;
			});
		}
		else
		{
			UIDialogCoinExchangeList dialog = RsGUIManager.ReqDialog<UIDialogCoinExchangeList>("CoinExchange/UIDialogCoinExchangeList", true, (x) => {
				m_isClick = false;
			});
			dialog.needType = UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN;
		}
	}

	//バトル交換コイン
	void OnClick_BattleCoinButton()
	{
		// This button opens no exchange; it only shows the UNLOCK_BLACK_MEDAL message.
		string message = masterDataManager.Instance.GetSimpleMessageForKey("UNLOCK_BLACK_MEDAL").Message;
		UIDialogMsg.ShowDialog( string.Empty, message, UIDialog.CommandType.OK, null );
	}

	//ヘルプボタン
	void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog( "メダルの集め方", "simpleView/Index?page=HowToMedalCollect&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false );
	}

	//フッターヘルプボタン
	void OnClick_FotterHelpBUtton()
	{
		UIDialogWebView.ShowDialog( "ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section01", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false );
	}

	//ナビトーク
	void OnClick_Talk()
	{
		//・---演出0
		RsUtil.StartCoroutineSafe(this,
			StartTalk(()=> {
				StartTalkInitEnd("START");
			}) 
		);
	}

	/// <summary>
	/// 専用チュートリアル.
	/// </summary>
	/// <returns>The coin park tutorial.</returns>
	IEnumerator StartTalk(System.Action Callback)
	{
		// During the sub-tutorial, SubTutorialTalk has already set up the event data, so only the
		// slide-in runs here.
		if (TutorialManager.Instance.CheckBootSubTutorial (TutorialManager.SUB_TUTORIAL_ID.COIN_PARK))
		{
		} else {
			TalkManager.Instance.ResetCloseTalk ();
			TalkManager.Instance.SetEventData (this.gameObject.transform,"evt_talk_coinpark_001");		//トーク火弾
			TalkManager.Instance.AddTalkCharaEx(NaviChara, "GUY");
			TalkManager.Instance.SetSkipButton(SkipButton);
		}
		// トークを消す
		if( this.TalkHideObj != null )
		{
			this.TalkHideObj.SetActive( false );
		}
		// Slide and scale run together; the wait below matches their duration, plus one frame,
		// before the callback starts the talk.
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", talkScale, "y", talkScale, "z", talkScale, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		//移動待ち
		yield return new WaitForSeconds(talkMoveTime);

		yield return null;

		if(Callback != null)
		{
			Callback();
		}
	}

	//初期化チーク
	private void StartTalkInitEnd(string TalkKey)
	{
		// When the talk ends, EndTalk restores the hidden object and the navigator's position.
		TalkManager.Instance.StartTalk(TalkKey,(x)=>  {
			EndTalk ();
		},TalkCommand.POSITION.LOBBY,TalkManager.REMAIN_TYPE.RESET,true,false);

	}

	/// <summary>
	/// コインパークチュートリアルを終了する.
	/// 指定しない場合は、停止まで待つ.
	/// </summary>
	private void EndTalk(bool Anim = true)
	{

		// トークのを戻す
		if( this.TalkHideObj != null )
		{
			this.TalkHideObj.SetActive( true );
		}
		// With Anim false only visibility is restored and TalkStartObj stays where it is.
		if(Anim)
		{
			float Pos = 0;
			iTween.MoveTo(TalkStartObj, iTween.Hash("x", Pos, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
			iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		}
	}

	private void InitTalk()
	{
		//ランダムで選択
		int Rnd = UnityEngine.Random.Range(0,4);

		string TalkKey = "INIT_"+(Rnd+1);

		TalkManager.Instance.ResetCloseTalk ();
		TalkManager.Instance.SetEventData (this.gameObject.transform,"evt_talk_coinpark_001");		//トーク火弾
		TalkManager.Instance.AddTalkCharaEx(NaviChara, "GUY");
		TalkManager.Instance.SetTalkEndErase (true);	//トーク終了で削除

		TalkManager.Instance.SetTalkWindowType (TalkCommand.WINDOW_TYPE.SLIM);

		//トークボタンは無効
		TalkButton.SetActive(false);

		// The talk button comes back only when this greeting ends.
		TalkManager.Instance.StartTalk(TalkKey,(x)=>  {
			TalkButton.SetActive(true);
		},TalkCommand.POSITION.COIN_PARK,TalkManager.REMAIN_TYPE.NO_COLLIDER_EX,false,true);

		TalkManager.Instance.DisableAllColisiton ();
	}

	private void SubTutorialTalk()
	{
		TalkManager.Instance.ResetCloseTalk ();
		TalkManager.Instance.SetEventData (this.gameObject.transform,"evt_talk_tutorial_001");		//トーク火弾
		TalkManager.Instance.AddTalkCharaEx(NaviChara, "GUY");

		RsUtil.StartCoroutineSafe(this,
			StartTalk(()=> {
				TalkManager.Instance.StartTalk("TALK_SUB_COIN_PARK_001",(x)=>  
					{
						EndTalk ();

						// ★サブチュートリアル最終更新
						TutorialManager.SUB_TUTORIAL_ID id = TutorialManager.SUB_TUTORIAL_ID.COIN_PARK;
						// The talk button and intro animation wait for the callback of this
						// tutorial-end update.
						TutorialManager.Instance.AccessSubTutorialEnd(id,()=> {
							TalkButton.SetActive(true);

							RsUtil.StartCoroutineSafe(this, StartInitAnim());
						}, false);
				},TalkCommand.POSITION.LOBBY,TalkManager.REMAIN_TYPE.RESET,true,false);
			})
		);
	}

}
