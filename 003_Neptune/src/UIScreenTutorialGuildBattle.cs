/*
 * Runs the guild-battle part of the tutorial on a background it first waits to load, then branches
 * on whether the guild sub-tutorial is booted. If it is, OnShown leads to Resume, which plays an
 * opening talk, zooms in and fades in the channel canvas. The yes and no handlers fade that canvas
 * out, and yes may stream a movie whose finish or error routes to Next. Next zooms back out, plays
 * more talk and opens a guild-join dialog. If the sub-tutorial is not booted, or Next finds it no
 * longer booted, NextShakeEvent plays a chain of talks with a shake and rock particles before
 * fading to the next scene event. The m_ViewingMovie flag, reset in Init, records that the movie
 * was started or finished and decides whether Next adds an extra talk.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Message;
using Neptune.Movie;

/// <summary>
/// チュートリアル画面.
/// </summary>
public class UIScreenTutorialGuildBattle : UIScreen, NpMovie.INpMovieListener
{
	/// <summary>
	/// レイドで使用するトグルのINDEX
	/// </summary>
	public enum TOGGLE_INDEX
	{
		/// <summary>
		/// Index 0, set in Init and at the start of Next.
		/// </summary>
		NONE,		///<None
		CHANNEL,	///<クエストでBGが変わるとき
		GUILD,		///<レイド
	}

	#region SerializeField

	/// <summary>
	/// BG作成用テクスチャ.
	/// </summary>
	[SerializeField]
	private UITexture		textureBackground;

	/// <summary>
	/// ズーム先オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject			zoomTargetObj;	

	/// <summary>石</summary>
	[SerializeField]
	private ParticleActivation	particleRock;

	/// <summary>
	/// トグル先のパネル
	/// </summary>
	[SerializeField]
	private UIPanel		panelSelect;	

	/// <summary>
	/// クエストで使用するトグル
	/// </summary>
	[SerializeField]
	private UICompositeToggle		toggleSelect;

	/// <summary>
	/// エリア選択時に使用するキャンバス
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase	canvasChannel;
	#endregion

	// ズーム用コールバック
	private Action	m_ZoomEndCallback;

	/// <summary>
	/// 動画再生フラグ
	/// </summary>
	private bool	m_ViewingMovie;
	#region 初期化

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		//ロード側のエラーサウンドを変更する
		APIAgent.InstanceError.ReturnType = APIAgentError.eErrorDialogReturnType.RetryOnly;

		//BGM
		PlayBgm();

		//タブ
		this.toggleSelect.indexValue = (int)TOGGLE_INDEX.NONE;

		//アプリ内用のチュートリアルロード待ち
		while(!this.textureBackground.IsAssetBundleLoaded)
		{
			// Init does not finish until the background texture reports its asset bundle loaded,
			// so a load that never completes holds the screen here.
			yield return null;
		}

		m_ViewingMovie = false;

		yield break;
	}
	
	/// <summary>
	/// 破棄時.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Closes any scene talk on teardown, as OnHideNextShownBefore does when another screen
		// takes over.
		TutorialManager.CloseSceneTalk();
	}
	#endregion

	/// <summary>
	/// 画面が表示完了時
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		
		//インゲームで表示し直す場合があるため、リジュームをかませる
		this.Resume();
	}

	/// <summary>
	/// 一つ前の画面が表示する前.
	/// </summary>
	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore()	;

		TutorialManager.CloseSceneTalk();
	}

	/// <summary>
	/// リジューム処理.
	/// </summary>
	private void Resume()
	{
		// This check picks the whole path: when the sub-tutorial is not booted the screen goes
		// straight to the shake talks and saves no step here.
		if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.TUTORIAL_GUILD) == false)
		{
			this.NextShakeEvent();
			return;
		}
		
		TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_TALK1);

		// When the talk ends, the select panel is set one depth above the talk panel so the
		// channel toggle shows over it. Then the canvas fade-in and the zoom-in start as two
		// coroutines running at once, and ZoomAnimation(true) gets no end callback.
		TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_001", delegate(int x)
			{
				panelSelect.depth = RsSingleton<TalkManager>.Instance.GetTalkPanelDepth()+1;
				this.toggleSelect.indexValue = (int)TOGGLE_INDEX.CHANNEL;
				this.canvasChannel.CanvasIn();

				RsUtil.StartCoroutineSafe(this, this.canvasChannel.FadeIn());
				RsUtil.StartCoroutineSafe(this, this.ZoomAnimation(true));
			});

		return;
	}

	/// <summary>
	/// ネクスト処理.
	/// </summary>
	private void Next()
	{
		// The toggle goes back to NONE whichever branch follows, so the channel panel is hidden
		// before zooming out or shaking.
		this.toggleSelect.indexValue = (int)TOGGLE_INDEX.NONE;
		if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.TUTORIAL_GUILD) == true)
		{
			// The rest runs from the zoom-out's end callback, which CompleteZoomAnim invokes when
			// the move tween finishes, about 0.3 seconds later.
			RsUtil.StartCoroutineSafe(this, this.ZoomAnimation(false, delegate() 
				{
					Action next_talk = delegate()
					{
						TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_002", delegate(int x)
						{
							// Step TALK2 is saved only after talk 002 ends, and then the
							// guild-join dialog is requested with OnClick_GuildCancel as its
							// cancel route.
							TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_TALK2);
							RsGUIManager.ClearBehindCurrentAlpha();
							UIDialogGuildSelectGuildJoin dialogGuildSelect = RsGUIManager.ReqDialog<UIDialogGuildSelectGuildJoin>("Guild/UIDialogGuildSelectGuildJoin", true);
							dialogGuildSelect.Boot(true, OnClick_GuildCancel);

							// The dialog's UIBase has its max depth locked and raised by 100, and
							// its panels are renormalized between its sorting order and that new
							// maximum.
							UIBase uibase = dialogGuildSelect.GetComponentInParent<UIBase>();
							uibase.isLockedMaxDepth = true;
							uibase.maxDepth = uibase.maxDepth + 100;
							NormalizePanelDepth(dialogGuildSelect.gameObject, uibase.sortingOrder, uibase.maxDepth);

						});
					};

					// m_ViewingMovie is true once the yes path started or finished the movie; in
					// that case talk 002_YES plays before talk 002, otherwise talk 002 plays
					// directly.
					if(this.m_ViewingMovie == true)
					{
						//動画を再生しているときは、追加で会話を挟む
						TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_002_YES", delegate(int x)
							{
								next_talk();
							});
					}
					else
					{
						//そのまま会話を開始する
						next_talk();
					}
				})
			);
			return;
		}

		this.NextShakeEvent();
	}

	/// <summary>
	/// 選択肢、「はい」を選択した時.
	/// </summary>
	private void OnClick_Yes()
	{
		// Both choices first wait for the channel canvas to fade out and then save the movie step,
		// so the step is saved whichever answer is given.
		RsUtil.StartCoroutineSafe(this, this.FadeOut(delegate() 
			{
				TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_MOVIE);

				//一度でも動画を開いていたら、動画実行はしない。
				if(this.m_ViewingMovie == true)
				{
					// A second yes after the movie was already started only saves the step and
					// stops here, with no call to Next.
					return;
				}

				this.m_ViewingMovie = true;

				//サウンドを止める
				SoundManager.BgmStop(1.5f);

				//ムービー自動再生
				RsSingleton<UISupporter>.Instance.StartAutoPlay();

				//ムービー再生
				this.playMovie();
			})
		);
	}

	/// <summary>
	/// 選択肢、「いいえ」を選択した時.
	/// </summary>
	private void OnClick_No()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut(delegate() 
			{
				TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_MOVIE);
				// No skips the movie and goes straight to Next, so m_ViewingMovie keeps its
				// current value.
				this.Next();
			})
		);
	}

	/// <summary>
	/// ムービー再生用関数
	/// </summary>
	private void playMovie()
	{
		// Playback starts inside the tutorial hold callback, and the hold is released right after
		// the streaming call returns rather than when the movie ends. Completion comes back
		// through OnMovieFinish or OnMovieErr, since this object is passed as listener.
		RsSingleton<TutorialManager>.Instance.Hold(true, delegate() {
			
			// The file name is appended to the asset-bundle remote base, so the movie streams from
			// the same server root as the bundles.
			string movieUrl	= RsAssetBundleController.RemoteUrl + "guildbattle.mp4";
			NpMovie.ControllerEnabled	= true;
			NpMovie.PlayStreaming(movieUrl, this.gameObject, this);
			RsSingleton<TutorialManager>.Instance.Hold(false);
			return;
		});
	}

	/// <summary>
	/// キャンバスをフェードアウトしてからコールバックを呼ぶ.
	/// </summary>
	/// <returns>The out.</returns>
	/// <param name="callback">Callback.</param>
	private IEnumerator FadeOut(Action callback)
	{

		// Waits for the canvas fade-out coroutine itself to end before the callback runs.
		yield return RsUtil.StartCoroutineSafe(this, this.canvasChannel.FadeOut(false, false));

		callback();
	}

	/// <summary>
	///---------------------------------------------
	/// MovieListenerインスタンス
	/// </summary>
	/// <returns>The movie finish.</returns>
	public void OnMovieFinish()
	{
		LogHelper.Log("OnMovieFinish");
		// Marks the movie as seen, so a later yes will not replay it and Next inserts the extra
		// talk. Autoplay ends and the BGM stopped in OnClick_Yes resumes.
		this.m_ViewingMovie = true;

		//自動再生を止める
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		//BGM
		PlayBgm();

		//クエスト画面へ遷移
		this.Next();
	}

	/// <summary>
	/// ムービーでエラーが発生した時.
	/// </summary>
	/// <param name="errCode">Err code.</param>
	public void OnMovieErr(string errCode)
	{
		LogHelper.Log("OnMovieErr errCode = " + errCode);
		// On any error the screen goes on as a finished movie does.
		OnMovieFinish();
	}
	#region トグルボタン

	/// <summary>
	/// ギルドを造るボタンを押したとき.
	/// </summary>
	private void OnClick_GuildCreate()
	{
		// Both guild buttons fade to black for 0.5 seconds and only then restore the default
		// error-dialog return type, undoing the RetryOnly set in Init, before requesting the next
		// screen.
		RsGUIManager.CameraFadeBlackOut(
			0.5f
			, delegate() 
				{
					//バック無しの時API画面になるようにしておく
					APIAgent.InstanceError.ReturnType = APIAgentError.eErrorDialogReturnType.Default;
					RsGUIManager.ReqScreen("Guild/UIScreenGuildInfoLaunchGuild");
				}
			, false
			);
	}

	/// <summary>
	/// ギルドを探すボタンを押したとき.
	/// </summary>
	private void OnClick_GuildSearch()
	{
		RsGUIManager.CameraFadeBlackOut(
			0.5f
			, delegate() 
				{
					//バック無しの時API画面になるようにしておく
					APIAgent.InstanceError.ReturnType = APIAgentError.eErrorDialogReturnType.Default;
					//ギルド参加画面では、新規冒険者でのギルド探索をさせたいので、ここで一時的に新規冒険者の設定をする
					masterDataManager.guildWork.guildSearchCond.guildSearchType = GuildWork.GuildSearchType.NEWGUILD;
					RsGUIManager.ReqScreen("Guild/UIScreenGuildSearchGuildList");

				}
				, false
			);
	}

	/// <summary>
	/// キャンセルするボタン押したとき.
	/// </summary>
	private void OnClick_GuildCancel()
	{
		TutorialManager.SUB_TUTORIAL_ID subId = TutorialManager.SUB_TUTORIAL_ID.TUTORIAL_GUILD;
		// Next runs only after the end call completes; because Next re-checks the guild
		// sub-tutorial, the branch it takes depends on the state this call leaves.
		RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(subId, delegate()
			{
				this.Next();
			},false);
	}

	#endregion

	/// <summary>
	/// ズーム再生用の処理
	/// </summary>
	/// <param name="ZoomUp">If set to <c>true</c> zoom up.</param>
	/// <param name="EndCallback">End callback.</param>
	private IEnumerator ZoomAnimation(bool ZoomUp,Action EndCallback = null)
	{
		// Duration of both zoom tweens, in seconds.
		float zoomMoveTime = 0.3f;

		//ズーム遷移の値を入れます
		float zoomMoveX = -258f;
		// Zooming in moves the target to local (-258, -70) and scales it to 2; zooming out returns
		// it to (0, 0) at scale 1.
		float zoomMoveY = -70f;
		float zoomScale = 2f;

		//コールバック用に保持しておく
		this.m_ZoomEndCallback = EndCallback;

		// Only the move tween carries the completion callback, and the scale tween runs alongside
		// with the same time and easing. The stored callback is replaced on every call, so a later
		// call overrides an earlier one's.
		if (ZoomUp == true)
		{
			iTween.MoveTo(zoomTargetObj
			              , iTween.Hash(
				"x", zoomMoveX,
				"y", zoomMoveY,
				"islocal", true,
				"time",zoomMoveTime,
				"easetype", iTween.EaseType.easeOutQuart, //スタートだけ早い
				"oncomplete", "CompleteZoomAnim",
				"oncompletetarget", this.gameObject
				));
			iTween.ScaleTo(zoomTargetObj
			               , iTween.Hash(
				"x", zoomScale,
				"y",zoomScale,
				"z",zoomScale,
				"islocal", true,
				"time",zoomMoveTime,
				"easetype", iTween.EaseType.easeOutQuart //スタートだけ早い
				));

			// Zoom in yields 0.2 seconds (0.3 - 0.1), so a caller waiting on this coroutine
			// resumes just before the tweens end; zoom out ends at once.
			yield return new WaitForSeconds(zoomMoveTime - 0.1f);
		}
		else
		{
			iTween.MoveTo(zoomTargetObj
			              , iTween.Hash(
				"x", 0f,
				"y", 0f,
				"islocal", true,
				"time",zoomMoveTime,
				"easetype", iTween.EaseType.easeOutQuart, //スタートだけ早い
				"oncomplete", "CompleteZoomAnim",
				"oncompletetarget", this.gameObject
				));

			iTween.ScaleTo(zoomTargetObj
			               , iTween.Hash(
				"x", 1f,
				"y", 1f,
				"z",1f,
				"islocal", true,
				"time",zoomMoveTime,
				"easetype", iTween.EaseType.easeOutQuart
				));
		}
	}
	
	/// <summary>
	/// iTweenから呼び出し.
	/// </summary>
	private void CompleteZoomAnim()
	{
		// The callback is null after a zoom in, so only a zoom out started by Next leads anywhere.
		if(this.m_ZoomEndCallback != null)
		{
			this.m_ZoomEndCallback();
		}
	}

	/// <summary>
	/// ギルドバトルに来たとき揺れる演出の前に入る会話イベント
	/// </summary>
	private void NextShakeEvent()
	{
		// Three talks run nested, each starting from the previous one's end callback. The BGM
		// stop, shake and rock particles start between talks 004 and 005.
		TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_003", delegate(int x)
			{
				TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_004", delegate(int x2)
					{
						//サウンドを止める
						SoundManager.BgmStop(1.5f);

						//揺れる演出
						this.ShakeSceneAnimation();

						//石が○個入ったように見えるようにする
						this.particleRock.PlayOneShot(true);


						TutorialManager.PlaySceneTalk(zoomTargetObj.transform, "TALK_GUILD_BATTLE_005", delegate(int x3)
						{
							//次区間のBGへ
							RsGUIManager.CameraFadeBlackOut(
							0.5f
							, delegate() 
							{
								// The next scene event starts only after the 0.5 second fade to
								// black.
								TutorialManager.NextSceneEvent(true);
							}
							, false
							);
							
						});
					});
			});


	}
	/// <summary>
	/// ギルドバトルに来たとき揺れる演出.
	/// </summary>
	private void ShakeSceneAnimation()
	{
		// Shakes the zoom target by up to 10 units on x and y in local space for 2 seconds.
		iTween.ShakePosition(zoomTargetObj, iTween.Hash("x", 10.0f, "y", 10.0f, "time",2.0f,"isLocal",true));

	}

#region サウンド

	/// <summary>
	/// BGM再生.
	/// </summary>
	private void PlayBgm()
	{
		// Shared by Init and OnMovieFinish, so the same track resumes after the movie.
		SoundManager.BgmPlay("Sounds/omega_bgm_27", true, 1.0F, 3.0f);
	}

#endregion
}
