/*
 * Shows an NPC title card before a story mission, then starts that mission's movie screen. Boot
 * stores the NPC, mission and stage ids that Init uses to load the NPC material. Once shown,
 * FadeIn fades the background in, waits 1.5 seconds and starts FadeOut, unless a tap through
 * OnClick_Ok already started it. FadeOut fades the card out and calls OnSuccessStart.
 * OnSuccessStart blacks out the camera, removes this screen and boots UIScreenStoryEzTimeline as
 * story playback of the mission's movies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenStorySelectTop : UIScreen
{
	[SerializeField]
	private UICanvasWidgetBase canvasBg;

	[SerializeField]
	private UITexture npcTexture;

	private int npcId;

	private int stageId;

	private int missionId;

	private bool isFadeOut;

	protected override IEnumerator Init()
	{
		// The barrier stays up through loading and the fade-in and is lowered when the fade-in
		// ends, so input is accepted only once the card is visible.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryNpcSelectTop(UIStory.GetAssetSymbol(npcId), UIStory.GetStagePriority(stageId), delegate(Material x)
		{
			npcTexture.material = x;
		});
		canvasBg.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, FadeIn());
	}

	private IEnumerator FadeIn()
	{
		SoundManager.SePlay(SoundManager.SE_ID._se_panel_in);
		yield return RsUtil.StartCoroutineSafe(this, canvasBg.FadeIn(false));
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		yield return new WaitForSeconds(1.5f);
		if (!isFadeOut)
		{
			RsUtil.StartCoroutineSafe(this, FadeOut());
		}
	}

	private IEnumerator FadeOut()
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		// This flag stops the automatic fade-out from starting a second time after a tap has
		// already begun one.
		isFadeOut = true;
		yield return RsUtil.StartCoroutineSafe(this, canvasBg.FadeOut(false, false));
		OnSuccessStart();
	}

	public void Boot(int npcId, int missionId, int stageId)
	{
		this.npcId = npcId;
		this.missionId = missionId;
		this.stageId = stageId;
	}

	private void OnClick_Ok()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private void OnSuccessStart()
	{
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		uStoryQuestMissionStart ss = masterDataManager.Instance.StoryQuestMissionStart;
		RsGUIManager.CameraFadeBlackOut(UIStory.FADE_OUT_TIME, delegate
		{
			RsGUIManager.RemoveScreen();
			Action<UIScreenStoryEzTimeline> openScreenAction = delegate(UIScreenStoryEzTimeline screen)
			{
				List<int> movieList = UIStory.GetMovieList(missionId);
				if (movieList == null || movieList.Count <= 0)
				{
					LogHelper.LogError("illigal response, because storyQuestMovieIdList is null @ SQ0003");
				}
				List<int> playList = UIStory.ConvertPlayList(movieList);
				screen.BootAsStory(playList, missionId, stageId, npcId);
			};
			RsGUIManager.ReqScreen("Story/UIScreenStoryEzTimeline", true, false, false, openScreenAction);
		});
	}
}
