/*
 * Plays the opening scene for the selected quest area. Init reads the area's clear reward to see
 * whether it unlocks a job or an ability, stores both ids for the unlock scene, starts loading the
 * related ability icons and effect materials, and then starts the scene. When the scene ends,
 * GotoNextScreen reports the watched movie, refreshes the movie list, and then plays a raid-boss
 * appearance movie or returns to the stage list. PlayTakeOpeningScene stores the fade settings and
 * the end callback in fields that ScenePlayEndCallback reads later, so it must run before the take
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static AnimationOpening;


public class UIScreenQuestAreaOp : UIScreen
{
	[SerializeField]
	private GameObject m_ObjSkipButton = null;
	/// <summary>
	/// Set by PlayTakeOpeningScene and invoked in ScenePlayEndCallback when it is not null.
	/// </summary>
	private System.Action m_EndCallback;
	private float m_FadeTime;
	private FadeType m_StartFade;
	private FadeType m_EndFade;

	protected override IEnumerator Init()
	{
		var area_id  = masterDataManager.questWork.SelectAreaId;
		// Both ids stay 0 unless the reward master names a job or an ability. A zero id means no
		// unlock and skips the matching asset loading below.
		var job_id = 0;
		var ability_id = 0;

		// スキップボタンを非表示に
		m_ObjSkipButton.SetActive(false);

		// エリアアンロック演出を決める用
		// judge is diff reword , job id = 0 and ability id>0,so show ability name
		QuestAreaClearRewardData master = masterDataManager.Instance.GetQuestAreaClearRewardData(area_id);
		if (master != null)
		{
			switch (master.AssetCategoryId)
			{
			case masterDataManager.eAssetCategory.JOB:
				job_id = master.AssetValue;
				break;
			
			case masterDataManager.eAssetCategory.ABILITY:
				ability_id = master.AssetValue;
				break;

			default:
				// An unknown category is logged and treated like no reward data, so the scene still plays.
				LogHelper.LogWarning("illigal categoryId = " + master.AssetCategoryId + ", area_id = " + area_id);
				break;
			}
		}

		// エリアアンロック演出を決める用
		masterDataManager.statusWork.jobEditData.jobId = job_id;
        // Both ids are written to the shared status work every time, even as 0, so an earlier
        // value never carries over.
        masterDataManager.statusWork.jobEditData.abilityId = ability_id;

		// スキルテクスチャロード
		if (job_id > 0)
		{
			List<AbilityData> ability_data_list = masterDataManager.Instance.GetAbilitySortUseLvList(job_id);
			foreach (var ability_data in ability_data_list)
			{
				if (ability_data != null)
				{
					// get icons
					RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(ability_data.AbilityId, (x) => 
					{
					});
					
					// get materials
					if (ability_data.AbilityType == AbilityData.eType.Action)
					{
						// アビリティエフェクト読み込み
						RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync(ability_data.AbilityId, (x) => 
						{
						});
					}else{
						// サポートエフェクト読み込み
						RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync("Support", (x) => 
						{
						});
					}
				}
			}
		}else if (ability_id > 0){
			AbilityData ability_data = masterDataManager.Instance.GetAbilityData(ability_id);
			if (ability_data!=null){
				// get icons
				RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(ability_data.AbilityId, (x) => 
				{
				});

				// get materials
				if (ability_data.AbilityType == AbilityData.eType.Action)
				{
					// アビリティエフェクト読み込み
					RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync(ability_data.AbilityId, (x) => 
					{
					});
				}else{
					// サポートエフェクト読み込み
					RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync("Support", (x) => 
					{
					});
				}
			}
		}

		// シーンを再生
		PlayTakeOpeningScene(10000 + area_id, 0.0f,
							 () => { GotoNextScreen(); },AnimationOpening.FadeType.BlackFadeIn,AnimationOpening.FadeType.Non);
		// The scene id is 10000 plus the area id, so area 12 plays scene 10012. Init returns at
		// once, and the flow continues in the end callback that calls GotoNextScreen.
		yield break;
	}

	/// <summary>
	/// Set through BootAsNoRaidOp. When true, the raid-boss movie is skipped even if the area has
	/// one.
	/// </summary>
	private bool isNoRaidOp = false;
	public void BootAsNoRaidOp(){
		this.isNoRaidOp = true;
	}

	private void GotoNextScreen()
	{
		// ムービー再生終了通知
		APIRequestWorldMoviePlaySave requestWorldMoviePlaySave = new APIRequestWorldMoviePlaySave();
		requestWorldMoviePlaySave.worldMovieId = masterDataManager.questWork.WatchMovieId;
		// The movie-list request is sent only after the save succeeds, and the next screen is
		// chosen only after both requests succeed.
		APIAgent.Instance.AccessHidden(
			requestWorldMoviePlaySave,
			(APIResponseBase res) => {
				APIRequestWorldQuestMovieList requestWorldQuestMovieList = new APIRequestWorldQuestMovieList();
				requestWorldQuestMovieList.worldMovieId = masterDataManager.questWork.WatchMovieId;
				APIAgent.Instance.AccessHidden(
					requestWorldQuestMovieList,
					(uWorldQuestMovieList res2) => {
						// DisplayData2がセットされていたなら、エリア開放時のレイドボスのムービーが入っている。
						int displayData2 = masterDataManager.questWork.SelectAreaData.displayData2;
						// A positive displayData2 is used as the raid boss id for the opening
						// movie, and the ending id is 0.
						if( displayData2 > 0 && !this.isNoRaidOp ){
							// レイド出現ムービー情報をセット
							masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo(){
								openingRaidbossId = displayData2,
								endingRaidbossId = 0
							};

							// レイド出現ムービーを再生
							RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie",true,false,false);
						}else{
							// エリアリストに戻る。
							System.Action<UIScreenWorldQuestList> callback = (screen) => {
								screen.BootStageList();
							};
							// The callback makes the quest list open on its stage list.
							RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList",true,false,false,callback);
						}
					},
					(APIError e2) => {
					}
				);
			},
			(APIError e) => {
			}
		);
	}

	protected override void OnHideNextShownBefore()
	{
		// 後始末
		base.OnHideNextShownBefore();
		// Clears the TalkManager talk used during the scene before the next screen is shown.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	
	}

	// 使用方法はAnimatorManagerシーン参照
	public void PlayTakeOpeningScene(int sceneId,float FadeTime,System.Action EndCallback,FadeType StartFade = FadeType.BlackFadeIn,FadeType EndFade = FadeType.Non)
	{
		// Stored in fields because ScenePlayEndCallback runs later, after the take ends, and needs
		// the end fade type and the end callback.
		m_FadeTime = FadeTime;
		m_EndCallback = EndCallback;
		m_StartFade = StartFade;
		m_EndFade = EndFade;

		// スタートフェードも引数の値に応じて再生
		CameraFadeAutoStart(m_FadeTime, StartFade, () =>
		{
			RsSingleton<TalkManager>.Instance.StartTimeline();
			// The opening data is filled in inside the fade-done callback, so the take starts only
			// after the start fade completes, from frame 0, with no skip and no disabled camera.
			masterDataManager.AnimationOpeningData.SceneId = sceneId;
			masterDataManager.AnimationOpeningData.CameraDisable  = CameraDisableType.Non;
			masterDataManager.AnimationOpeningData.SkipType       = OPSkipType.Non;
			masterDataManager.AnimationOpeningData.PlayStartFadeType = StartFade;
			masterDataManager.AnimationOpeningData.PlayEndFadeType   = EndFade;
			masterDataManager.AnimationOpeningData.StartFrame = 0;
			ExecuteTakeOpening(ScenePlayEndCallback);
		});
	}

	/// <summary>演出データの初期化</summary>
	private void InitializeStageOpening()
	{
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.OPENING, 0);
	}

	/// <summary>演出終了</summary>
	private void ExitStageOpening()
	{
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.OPENING);
	}

	/// <summary>ステージ演出の開始処理</summary>
	private void ExecuteTakeOpening(System.Action callback)
	{
		InitializeStageOpening();
		// The stage is initialized before the take is executed, and ScenePlayEndCallback is passed
		// in as the callback for when the take ends.
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.OPENING, callback);
	}
	
	// シーンシーン終了演出
	public void ScenePlayEndCallback()
	{

		// AnimatorManagerの終了処理タイムラインをセットして再生
		ExitStageOpening();

		// エンドフェードの再生
		CameraFadeAutoEnd(m_FadeTime, m_EndFade, () =>
		{

		});

		// The end fade is started with an empty callback, so the end callback runs right away and
		// does not wait for the fade to finish.
		if (m_EndCallback != null) // nullじゃなければ終了時処理を行う
		{
			m_EndCallback.Invoke();
		}

	}
	/// <summary>
	/// At the start, each FadeIn type calls the matching Out camera fade and each FadeOut type
	/// calls the In fade. Non or any other value invokes the callback at once, so the scene still
	/// starts.
	/// </summary>
	private void CameraFadeAutoStart(float time, FadeType playStartFadeType, System.Action FadeEndCallback = null){
		switch (playStartFadeType)
		{
		case FadeType.BlackFadeIn:
			RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback);
			break;

		case FadeType.BlackFadeOut:
			RsGUIManager.CameraFadeBlackIn(time,FadeEndCallback);
			break;

		case FadeType.WhiteFadeIn:
			RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback);

			break;

		case FadeType.WhiteFadeOut:
			RsGUIManager.CameraFadeWhiteIn(time,FadeEndCallback);
			break;

		default:
			if (FadeEndCallback != null)
			{
				FadeEndCallback.Invoke();
			}
			break;
		}
	}

	/// <summary>
	/// At the end the mapping is direct, so BlackFadeIn calls CameraFadeBlackIn and so on. With the
	/// default Non, the callback runs immediately.
	/// </summary>
	private void CameraFadeAutoEnd(float time, FadeType playEndFadeType, System.Action FadeEndCallback = null)
	{
		switch (playEndFadeType)
		{
		case FadeType.BlackFadeIn:
			RsGUIManager.CameraFadeBlackIn(time,FadeEndCallback);
			break;

		case FadeType.BlackFadeOut:
			RsGUIManager.CameraFadeBlackOut(time,FadeEndCallback);
			break;

		case FadeType.WhiteFadeIn:
			RsGUIManager.CameraFadeWhiteIn(time,FadeEndCallback);

			break;

		case FadeType.WhiteFadeOut:
			RsGUIManager.CameraFadeWhiteOut(time,FadeEndCallback);
			break;

		default:
			if (FadeEndCallback != null)
			{
				FadeEndCallback.Invoke();
			}
			break;
		}
	}
}
