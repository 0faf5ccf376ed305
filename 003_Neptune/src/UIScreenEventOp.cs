/*
 * Plays scripted opening or ending scenes chosen by the event type in masterDataManager.eventWork,
 * then hands control on through GotoNextScreen. Init switches on that type: some branches chain
 * scenes through nested PlayTakeOpeningScene callbacks, others open UIScreenTutorial and start
 * playback from its setup action, and one sends a server batch first. PlayTakeOpeningScene stores
 * the fade settings and end callback in fields, fades the camera, fills AnimationOpeningData and
 * runs the OPENING take; ScenePlayEndCallback reads those fields back, so one scene plays at a
 * time. PlaySceneList drains playList one scene per callback. For event type 2 with movie type 1,
 * co_RareRaidEventOP, started from OnShown, waits for Init's scene chain to set m_rareraidOP
 * before it plays the follow-up animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// OP画面になります.
/// </summary>
public class UIScreenEventOp : UIScreen
{
	/// <summary>
	/// クロノロジーADメインID.
	/// </summary>
	public static int CLONOLOGY_ID = 99;

	/// <summary>
	/// 4周年オープニングID
	/// </summary>
	public static int GVR_OPENING_ID = 100;

	/// <summary>
	/// 4周年エンディングID
	/// </summary>
	public static int GVR_ENDING_ID = 101;
	/// <summary>
	/// Compared with eventWork.EventType in GotoNextScreen to pick the reward character exit;
	/// Init's switch matches the literal 102, so changing this value alone would split the two
	/// checks.
	/// </summary>
	public static int MISSION_ED_ID = 102;
	/// <summary>
	/// Picks the notice dialog exit in GotoNextScreen; Init's switch matches the literal 103 for
	/// the same event.
	/// </summary>
	public static int MISSION_ED_TALK_ID = 103;

	/// <summary>
	/// The m_ object skip button.
	/// 飛ばすボタンオブジェクト.
	/// </summary>
	[SerializeField] protected GameObject m_ObjSkipButton = null;

	/// <summary>
	/// 演出再生後画面の終了時のコールバック.
	/// </summary>
	System.Action m_EndCallback;

	/// <summary>
	/// 時間.
	/// </summary>
	float m_FadeTime;

	/// <summary>
	/// フェードタイプ.
	/// </summary>
	AnimationOpening.FadeType m_StartFade;
	/// <summary>
	/// Fade applied by CameraFadeAutoEnd when the current scene ends; set by PlayTakeOpeningScene
	/// together with m_StartFade, m_FadeTime and m_EndCallback.
	/// </summary>
	AnimationOpening.FadeType m_EndFade;

	/// <summary>
	/// 再生するシーンの一覧.
	/// </summary>
	List<int> playList;

	/// <summary>
	/// 超大型レイド開始演出.
	/// </summary>
	UIAnimationSubjugationEmergencyOP _anim;

	/// <summary>
	/// 超大型レイド開始演出の準備ができたか.
	/// </summary>
	bool m_rareraidOP;

	/// <summary>
	/// Black overlay used on the rare raid path: opened around the league requests, cleared before
	/// the second animation step of co_RareRaidEventOP and faded in with PlayFadeInFull before
	/// leaving.
	/// </summary>
	[SerializeField] protected UIPlayBlackMask blackMask = null;

	/// <summary>
	/// Init this instance.
	/// 初期化.
	/// </summary>
	/// <returns>The init.</returns>
	protected override IEnumerator Init()
	{
		var file_name = string.Empty;
		// Event type picks the switch branch below; movie type splits event type 2 into its two
		// flows.
		int event_type = masterDataManager.eventWork.EventType;
		int event_id = masterDataManager.eventWork.EventId;
		int movie_type = masterDataManager.eventWork.MovieType;

		LogHelper.Log("===========init screen op : " + event_type);

		// Reset so co_RareRaidEventOP keeps waiting until this run's scene chain has created
		// _anim.
		m_rareraidOP = false;

		switch(event_type)
		{
		case 2: //超大型レイド
			if(movie_type == 1) //無条件で流れる
			{
				this.m_ObjSkipButton.SetActive(false);
				blackMask.Open(false);

				LogHelper.LogWarning("@@@ blackMask ");

				bool connectFin = false;
				{
					APIRequestRaidbossRareLeagueAssign request = new APIRequestRaidbossRareLeagueAssign();
					// Both handlers do nothing; the line below reads RareRaidbossLeagueAssign from
					// masterDataManager once this yield returns.
					yield return APIAgent.Instance.Access<uRareRaidbossLeagueAssign>(
						request,
						(res) =>
						{
						},
						(e) =>
						{
						})
					;
				}

				// When firstAccessFlg is false, league info is fetched and its leagueId copied
				// into the assignment data.
				if(!masterDataManager.Instance.RareRaidbossLeagueAssign.firstAccessFlg)
				{
					APIRequestRaidbossRareLeagueInfo request = new APIRequestRaidbossRareLeagueInfo();
					yield return APIAgent.Instance.Access<uRareRaidLeagueInfo>(
						request,
						(res) =>
						{
						},
						(e) =>
						{
						})
					;

					masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueId = masterDataManager.Instance.RareRaidLeagueInfo.leagueId;
				}

				blackMask.Open(true);

				// Scene 1101 plays with TimeLine skip and no end fade; its end callback starts
				// scene 20001 after a black fade of 0.5, and that scene's end callback builds and
				// boots the emergency animation.
				PlayTakeOpeningScene(1101, 0.0f, () =>
				{
					PlayTakeOpeningScene(20001, 0.5f, () =>
					{
						// IS_CBT picks the _CBT prefab variant; both variants are parented to this
						// screen's GameObject.
						if (masterDataManager.Instance.IS_CBT)
						{
							_anim = RsGUIManager.CreateUI<UIAnimationSubjugationEmergencyOP>("MonsterSubjugation/UIAnimationSubjugationEmergencyOP_CBT", this.gameObject);
							_anim.Boot();
						}
						else
						{
							_anim = RsGUIManager.CreateUI<UIAnimationSubjugationEmergencyOP>("MonsterSubjugation/UIAnimationSubjugationEmergencyOP", this.gameObject);
							_anim.Boot();
						}

						// Set only after _anim exists, because co_RareRaidEventOP starts calling
						// _anim on the first frame it sees this flag.
						m_rareraidOP = true;

					}, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.WhiteFadeIn,AnimationOpening.OPSkipType.SingleTap);
				}, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.Non, AnimationOpening.OPSkipType.TimeLine);


			}
			else if(movie_type == 2) //HPが0になると流れるはず
			{
				this.m_ObjSkipButton.SetActive(false);

				// Same two scenes as movie type 1, without the league requests or black mask;
				// after 20001 a white fade leads to the emergency dialog, whose callback leaves
				// the screen.
				PlayTakeOpeningScene(1101, 0.0f, () =>
				{
					PlayTakeOpeningScene(20001, 0.5f, () =>
					{
						RsGUIManager.CameraFadeWhiteOut(0f, () =>
						{
							var dialog = RsGUIManager.ReqDialog<UIDialogSubjugationEmergency>("MonsterSubjugation/UIDialogSubjugationEmergency", false, (n) =>
							{
								GotoNextScreen();
							});
						});

					}, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.WhiteFadeIn,AnimationOpening.OPSkipType.SingleTap);
				}, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.Non, AnimationOpening.OPSkipType.TimeLine);
			}

			break;
		case 1: //チュートリアル
			this.m_ObjSkipButton.SetActive(false);

			// Scenes 201 and 202 play back to back, 202 with the default fades and skip type; the
			// tutorial screen is requested right after this call, while the start fade is still
			// running.
			PlayTakeOpeningScene(201,.0f, () =>
			{
				PlayTakeOpeningScene(202, 0.5f, () =>
				{
					GotoNextScreen();
				});
			}, AnimationOpening.FadeType.BlackFadeIn);
			//演出でのスキップを使用しない
			System.Action<UIScreenTutorial> action = (screen) => 
			{
				screen.isEnableTutorial = false;
			};
			// This and the later playback branches open UIScreenTutorial with isEnableTutorial
			// off; ScenePlayEndCallback removes it again at the end of each scene.
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action);

			break;
		case 3:
			// The BGM cross-fade over 1.0 starts before the tutorial screen and scenes.
			SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM036, 1.0f);
			this.m_ObjSkipButton.SetActive(false);
			//演出でのスキップを使用しない
			System.Action<UIScreenTutorial> action2 = (screen) => 
			{
				screen.isEnableTutorial = false;
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action2);
			//デモフロー再生の場合
			string[] movieIds = masterDataManager.eventWork.MoviePath.Split(',');
			// MoviePath holds comma-separated scene ids; entries failing int.TryParse are dropped.
			// Example: "5,x,7" gives playList [5, 7], and an empty or all-invalid path goes
			// straight to GotoNextScreen.
			this.playList = new List<int>();
			int id = 0;
			foreach(var movieId in movieIds)
			{
				if(int.TryParse(movieId,out id)) //Int32に変換できるかチェック
				{
					this.playList.Add(id);
				}
			}
			PlaySceneList();
			break;
		case 99: //CLONOLOGY_ID
			m_ObjSkipButton.SetActive(false);
			// Playback starts inside the tutorial screen's setup action, so scene 4 begins only
			// when ReqScreen invokes that action; isInitCancel is set there too.
			System.Action<UIScreenTutorial> action3 = (screen) => 
			{
				screen.isEnableTutorial = false;
				this.isInitCancel = true;


				playList = new List<int>();
				playList.Add(4);
				PlaySceneList();
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action3);
			break;
		case 100: //GVR_OPENING_ID
			m_ObjSkipButton.SetActive(false);
			// Same pattern as the case above, playing scene 30001.
			System.Action<UIScreenTutorial> action4 = (screen) => 
			{
				screen.isEnableTutorial = false;
				this.isInitCancel = true;

				playList = new List<int>();
				playList.Add(30001);
				PlaySceneList();
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action4);
			break;
		case 101: //GVR_ENDING_ID
			m_ObjSkipButton.SetActive(false);
			// Same pattern again, playing scene 30002.
			System.Action<UIScreenTutorial> action5 = (screen) => 
			{
				screen.isEnableTutorial = false;
				this.isInitCancel = true;

				playList = new List<int>();
				playList.Add(30002);
				PlaySceneList();
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action5);
			break;
		case 102: //MISSION_ED_ID
			m_ObjSkipButton.SetActive(false);
			// The subdue mission movie screen is removed first; scene 107 then plays with no fades
			// and skip type Always, and its end reaches GotoNextScreen's MISSION_ED_ID branch
			// unless SuperOneTimeEndCallback is set.
			RsGUIManager.RemoveScreen<UIScreenSubdueMissionMovie>(false, true); 
			System.Action<UIScreenTutorial> action6 = (screen) => 
			{
				screen.isEnableTutorial = false;
				this.isInitCancel = true;	
				this.PlayTakeOpeningScene(107, .0f, () =>
					{
						GotoNextScreen();
					},AnimationOpening.FadeType.Non,AnimationOpening.FadeType.Non,AnimationOpening.OPSkipType.Always);
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action6);
			break;
		case 103: //MISSION_ED_TALK_ID
			// 会話ID取得.
			m_ObjSkipButton.SetActive(false);

			bool _wait = false;
			APIRequestUserGetNotification _request = new APIRequestUserGetNotification();
			_request.notificationIds = new List<object>();
			_request.notificationIds.Add(40);
			// The call is not yielded on; the loop below polls _wait, which both the success
			// and error handlers set, so Init goes on once the request finishes.
			APIAgent.Instance.AccessHidden<uUserNotificationList>
			(
				_request,
				(res) =>
				{
					_wait = true;
				},
				(e) =>
				{
					_wait = true;
				}
			);
			while(!_wait) yield return null;

			// If notification 40 is absent or its count is zero, or the list is null or empty,
			// only the movie and movie list requests are sent; the larger batch needs a positive
			// count and endingRaidbossId 1.
			if(masterDataManager.Instance.UserNotificationList != null && masterDataManager.Instance.UserNotificationList.notificationList.Count > 0)
			{
				uUserNotificationListData _data = masterDataManager.Instance.UserNotificationList.notificationList.Find(x => x.notificationId == 40);
				if(_data != null && _data.count > 0)
				{
					// With a positive count but another ending raid boss or no movie info, no
					// request is sent at all and the code goes on to scene 108.
					if(masterDataManager.Instance.QuestRaidbossMovieInfo != null && masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId == 1)
					{
						int raidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId;

						int movieId = UISupporter.GetSubdueMovieId(raidbossId, false);
						List<APIRequestBase> requestList = new List<APIRequestBase>();
						{
							APIRequestWorldQuestMovie tmp = new APIRequestWorldQuestMovie();
							tmp.worldMovieId = movieId;
							requestList.Add(tmp);
						}
						{
							APIRequestWorldQuestMovieList tmp = new APIRequestWorldQuestMovieList();
							requestList.Add(tmp);
						}
						// UserMonitor is cleared before the batch that carries the monitor
						// request.
						masterDataManager.Instance.UserMonitor = null;
						{
							APIRequestSystemUserMonitor _tmp = new APIRequestSystemUserMonitor();
							_tmp.monitorId = 100026;
							requestList.Add(_tmp);
						}
						// GetStoryTalkId returns -1 when no talk matches or the match is an
						// always-on talk, so the read request is added only for a real id.
						int storyTalkId = this.GetStoryTalkId(107);
						if (storyTalkId > 0)
						{
							APIRequestStoryTalkRead request = new APIRequestStoryTalkRead();
							request.storyTalkId = new List<int>();
							request.storyTalkId.Add(storyTalkId);
							requestList.Add(request);
						}
						{
							APIRequestUserGetAndResetNotification request = new APIRequestUserGetAndResetNotification();
							request.notificationIds = new List<object>();
							request.notificationIds.Add(40);
							requestList.Add(request);
						}
						// All requests go out in one hidden batch; both handlers are empty, so
						// nothing here reacts to the result.
						yield return APIAgent.Instance.AccessHidden<APIResponseBase>(
							requestList,
							(res) =>
							{
							},
							(e) =>
							{
							}
						);
					}
				}
				else
				{
					// Notification 40 is absent or has zero count: only the movie and movie list
					// requests are sent.
					int raidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId;

					int movieId = UISupporter.GetSubdueMovieId(raidbossId, false);
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					{
						APIRequestWorldQuestMovie tmp = new APIRequestWorldQuestMovie();
						tmp.worldMovieId = movieId;
						requestList.Add(tmp);
					}
					{
						APIRequestWorldQuestMovieList tmp = new APIRequestWorldQuestMovieList();
						requestList.Add(tmp);
					}
					yield return APIAgent.Instance.AccessHidden<APIResponseBase>(
						requestList,
						(res) =>
						{
						},
						(e) =>
						{
						}
					);
				}
			}
			else
			{
				// The notification list is null or empty: the same two movie requests are sent.
				int raidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId;

				int movieId = UISupporter.GetSubdueMovieId(raidbossId, false);
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestWorldQuestMovie tmp = new APIRequestWorldQuestMovie();
					tmp.worldMovieId = movieId;
					requestList.Add(tmp);
				}
				{
					APIRequestWorldQuestMovieList tmp = new APIRequestWorldQuestMovieList();
					requestList.Add(tmp);
				}
				yield return APIAgent.Instance.AccessHidden<APIResponseBase>(
					requestList,
					(res) =>
					{
					},
					(e) =>
					{
					}
				);
			}

			// Scene 108 plays through playList once the tutorial screen's setup action runs;
			// GotoNextScreen then shows the notice dialog for this event type.
			System.Action<UIScreenTutorial> action7 = (screen) => 
			{
				screen.isEnableTutorial = false;
				this.isInitCancel = true;

				playList = new List<int>();
				playList.Add(108);
				PlaySceneList();
			};
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial",true, false,false,action7);
			break;
		default:
			// Unlisted event types play nothing and leave at once through GotoNextScreen.
			GotoNextScreen();
			break;
		}


		yield return null;
	}

	/// <summary>
	/// Scans MasterStoryTalkDataList in order and returns the first StoryTalkId whose TalkName
	/// matches id, as the first comma-separated entry or as the whole string; returns -1 for no
	/// match or when the match has AlwaysFlg above zero. Example: for 107, "107,3" and "107" match,
	/// "3,107" does not.
	/// </summary>
	private int GetStoryTalkId(int id)
	{
		List<StoryTalkData> _baseList = masterDataManager.Instance.MasterStoryTalkDataList;
		foreach(StoryTalkData data in _baseList)
		{
			string[] _names = data.TalkName.Split(',');
			int _currID = 0;
			int _number = _names.Length;
			LogHelper.Log("dev_log @@@@@ talk : "+_names[0]);	
			int storyId = 0;
			if(_number > 0 && int.TryParse(_names[0],out storyId) && storyId == id) //TalkIdが複数入ってるタイプはTalkIdで一致するものを取得する
			{
				if(data.AlwaysFlg > 0) return -1; //常駐会話
				return data.StoryTalkId;
			}
			if(int.TryParse(data.TalkName,out _currID) && _currID == id)
			{
				if(data.AlwaysFlg > 0) return -1; //常駐会話
				return data.StoryTalkId;
			}
		}
		return -1;
	}
	private void PlaySceneList()
	{
		// Plays playList front to back: removes the first id and plays it with black fades at both
		// ends and skip type Always, with itself as the end callback. Example: [4] plays scene 4,
		// then the callback finds the list empty and calls GotoNextScreen. playList must be
		// assigned before the first call.
		if(this.playList.Count > 0)
		{
			int id = playList[0];
			playList.RemoveAt(0);
			PlayTakeOpeningScene(id, 0.0f, () =>{PlaySceneList();}, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.OPSkipType.Always);
		}
		else
		{
			GotoNextScreen();
		}
	}
	protected override void OnShown()
	{
		base.OnShown();

		// The coroutine is started by its name string, so renaming co_RareRaidEventOP breaks this
		// call; for other event types it ends without doing anything.
		UIDialogLoadingBarrier.HideDialog(0.0f, false);
		RsUtil.StartCoroutineSafe(this, "co_RareRaidEventOP");
	}

	//超大型レイドEvent開始用演出
	private System.Collections.IEnumerator co_RareRaidEventOP()
	{
		int event_type = masterDataManager.eventWork.EventType;
		int event_id = masterDataManager.eventWork.EventId;
		int movie_type = masterDataManager.eventWork.MovieType;

		// Waits frame by frame for Init to set m_rareraidOP, then runs _anim's animation steps one
		// at a time.
		if(event_type == 2) //超大型レイド
		{
			if(movie_type == 1) //無条件で流れる
			{
				while(!m_rareraidOP) yield return null;

				//アニメーション
				for(var i = 0; i < _anim.GetAnimListCount();)
				{
					if(i == 1) //SE_UP の直前でブラックアウトをクリアにしておく
					{
						blackMask.SetClear();
					}

					// Each step's coroutine finishes before the next index starts.
					yield return RsUtil.StartCoroutineSafe(this, _anim.StartAnimation(i));

					++i;
				}

				blackMask.GetComponent<UIPanel>().depth = 15; //デフォルトで入ってたので強制的にいじった
				// The full black fade-in completes before GotoNextScreen runs.
				yield return RsUtil.StartCoroutineSafe(this, blackMask.PlayFadeInFull());

				//この演出が終わり次第ブラックアウトしてライブラボ画面へ移動する
				GotoNextScreen();

			}
		}
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();

		// Tears down the TalkManager talk before the next screen shows; PlayTakeOpeningScene
		// starts its timeline for every scene.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	}

	#region private

	/// <summary>
	/// それぞれの画面に移動する.
	/// </summary>
	void GotoNextScreen()
	{
		// Exits in priority order: a pending SuperOneTimeEndCallback, then the two mission event
		// types, then OneTimeEndCallback, otherwise BackScreen. Each one-time callback is nulled
		// after it runs, so a later call falls through to the next route.
		if (masterDataManager.eventWork.SuperOneTimeEndCallback != null)
		{
			LogHelper.Log(">@>@>@>@> eventOP GotoNextScreen 1");
			masterDataManager.eventWork.SuperOneTimeEndCallback();
			masterDataManager.eventWork.SuperOneTimeEndCallback = null;
		}
		else if(masterDataManager.eventWork.EventType == MISSION_ED_ID)
		{
			EventWork.TALK_EVENT event_id = EventWork.TALK_EVENT.DAMOCLES;
			// Card id and talk event are fixed here, not read from eventWork.
			int card_id = 4345;
			System.Action<UIScreenRewardCharacterDamo> action = (_ui) =>
				{
					_ui.Boot(masterDataManager.eAssetCategory.CARD, card_id, 1, string.Empty, (int)event_id, () =>
						{
						});
				};
			RsGUIManager.ReqScreen<UIScreenRewardCharacterDamo>("UIScreenRewardCharacterDamo", true, false, false, action);
		}
		else if(masterDataManager.eventWork.EventType == MISSION_ED_TALK_ID)
		{
				var dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
				// OnFinishClearAnimation is passed to the notice dialog for movie 107 and chooses
				// the destination.
				dialog.Boot(UIDialogNotice.TYPE.MOVIE, 107, this.OnFinishClearAnimation);
		}
		else if (masterDataManager.eventWork.OneTimeEndCallback != null)
		{
            LogHelper.Log(">@>@>@>@> eventOP GotoNextScreen 1");
			masterDataManager.eventWork.OneTimeEndCallback();
			masterDataManager.eventWork.OneTimeEndCallback = null;
		}
		else
		{
			LogHelper.Log(">@>@>@>@> eventOP GotoNextScreen 2");
			RsGUIManager.BackScreen();
		}
	}

	private void OnFinishClearAnimation()
	{
		// Goes to My Page when isGotoMyPage is set; otherwise opens the world quest list and calls
		// its BootStageList.
		if(masterDataManager.Instance.isGotoMyPage)
		{
			UISupporter.ReqScreenMyPage();
		}
		else
		{
			Action<UIScreenWorldQuestList> action = (screen) =>
			{
				screen.BootStageList();
			};
			RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, action);
		}
	}

	/// <summary>
	/// Plaies the take opening scene.
	/// Opemniのシーンの再生する時間（フェードを含む）.
	/// </summary>
	/// <returns>演出時間を返す.</returns>
	/// <param name="sceneId">再生するシーンの番号.</param>
	/// <param name="FadeTime">フェードのタイム.</param>
	/// <param name="EndCallback">演出再生後にやる処理.</param>
	/// <param name="StartFade">スタート時にどのフェードタイムを表示するか.</param>
	/// <param name="EndFade">終了時にどのフェードタイムを表示するか.</param>
	public void PlayTakeOpeningScene( int sceneId, float FadeTime, System.Action EndCallback, 
		AnimationOpening.FadeType StartFade = AnimationOpening.FadeType.BlackFadeIn, 
		AnimationOpening.FadeType EndFade = AnimationOpening.FadeType.Non, 
		AnimationOpening.OPSkipType SkipType = AnimationOpening.OPSkipType.TimeLine)
	{
		// ScenePlayEndCallback reads these fields back, so a second call before the running scene
		// ends replaces its end fade and callback.
		this.m_FadeTime = FadeTime;
		this.m_EndCallback = EndCallback;
		this.m_StartFade = StartFade;
		this.m_EndFade = EndFade;
		CameraFadeAutoStart((float)this.m_FadeTime, this.m_StartFade,
			() =>
			{
				// Runs only once the start fade finishes; AnimationOpeningData is filled, with
				// StartFrame reset to 0, before the take starts.
				RsSingleton<TalkManager>.Instance.StartTimeline();
				masterDataManager.AnimationOpeningData.SceneId = sceneId;
				masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.Non;
				masterDataManager.AnimationOpeningData.SkipType = SkipType;
				masterDataManager.AnimationOpeningData.PlayStartFadeType = StartFade;
				masterDataManager.AnimationOpeningData.PlayEndFadeType = EndFade;
				masterDataManager.AnimationOpeningData.StartFrame = 0;

				this.ExecuteTakeOpening(this.ScenePlayEndCallback);
			});
	}

	/// <summary>
	/// Additionals the opening起動
	/// </summary>
	private void InitializeStageOpening()
	{
		AnimatorManager.InitializeStage( AnimatorManager.TAKE_NAME.OPENING, 0 );
	}
	/// <summary>
	/// Additionals the opening終了時.
	/// </summary>
	private void ExitStageOpening()
	{
		AnimatorManager.ExitStage( AnimatorManager.TAKE_NAME.OPENING );
	}
	/// <summary>
	/// Plaies the take opening.
	/// </summary>
	/// <param name="callback">Callback.</param>
	private void ExecuteTakeOpening( System.Action callback )
	{
		// The OPENING stage is initialised before each take; ScenePlayEndCallback exits it when
		// the take ends.
		this.InitializeStageOpening();
		AnimatorManager.ExecuteTake( AnimatorManager.TAKE_NAME.OPENING, callback );
	}
	/// <summary>
	/// Plaies the scene if finish
	/// OPの演出が終わった時に管理.
	/// </summary>
	public void ScenePlayEndCallback()
	{
		// On scene end: remove the tutorial screen, exit the OPENING stage, start the end fade
		// without waiting for it, then run the stored callback, which may start the next scene and
		// overwrite the fields at once.
		RsGUIManager.RemoveScreen<UIScreenTutorial>(false,true);
		this.ExitStageOpening();
		CameraFadeAutoEnd((float)this.m_FadeTime ,this.m_EndFade, () =>{});
		if(this.m_EndCallback != null) this.m_EndCallback();
	}

	/// <summary>
	/// Cameras the fdae start.
	/// カメラのフェードを管理する.
	/// </summary>
	/// <param name="time">時間.</param>
	/// <param name="playStartFadeType">演出開始時のフェード.</param>
	void CameraFadeAutoStart( float time, AnimationOpening.FadeType playStartFadeType, System.Action FadeEndCallback = null)
	{

		// BlackFadeIn calls CameraFadeBlackOut, BlackFadeOut calls CameraFadeBlackIn, and the
		// white pair likewise; Non and other values run the callback at once, so the scene starts
		// without a fade.
		switch( playStartFadeType )
		{
		case AnimationOpening.FadeType.BlackFadeIn:	RsGUIManager.CameraFadeBlackOut( time, FadeEndCallback, false );	break; //黒フェードイン.
		case AnimationOpening.FadeType.BlackFadeOut:RsGUIManager.CameraFadeBlackIn( time, FadeEndCallback, false );	break; //黒フェードアウト.
		case AnimationOpening.FadeType.WhiteFadeIn:	RsGUIManager.CameraFadeWhiteOut( time, FadeEndCallback, false );	break; //白フェードイン.
		case AnimationOpening.FadeType.WhiteFadeOut:RsGUIManager.CameraFadeWhiteIn( time, FadeEndCallback, false );	break; //白フェードアウト.
		default:
			if(FadeEndCallback != null) FadeEndCallback();
			break;
		}
	}
	/// <summary>
	/// Cameras the fade end.
	/// 演出が終わった時のフェード.
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="playEndFadeType">Play end fade type.</param>
	void CameraFadeAutoEnd( float time, AnimationOpening.FadeType playEndFadeType, System.Action FadeEndCallback = null )
	{
		// Mapped the other way round from CameraFadeAutoStart: BlackFadeIn calls CameraFadeBlackIn
		// here. ScenePlayEndCallback passes an empty callback, so nothing waits for this fade.
		switch( playEndFadeType )
		{
		case AnimationOpening.FadeType.BlackFadeIn:	RsGUIManager.CameraFadeBlackIn( time, FadeEndCallback, false );	break;
		case AnimationOpening.FadeType.BlackFadeOut:RsGUIManager.CameraFadeBlackOut( time, FadeEndCallback, false );	break;
		case AnimationOpening.FadeType.WhiteFadeIn:	RsGUIManager.CameraFadeWhiteIn( time, FadeEndCallback, false );	break;
		case AnimationOpening.FadeType.WhiteFadeOut:RsGUIManager.CameraFadeWhiteOut( time, FadeEndCallback, false );	break;
		default:
			if(FadeEndCallback != null) FadeEndCallback();
			break;
		}
	}
	#endregion
}
