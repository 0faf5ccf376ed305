/*
 * Shows a "coming soon" story dialog. Init brings the canvas in, reports a story count-stop detect
 * to the API and fills the header and body labels from simple messages. SetDialogMaterial loads
 * the picture of the character whose mission follows the latest saved one. Closing fades the
 * canvas out first, then runs the base close and the stored callback.
 */
using UnityEngine;
using System.Collections;

public class UIDialogStoryCommingSoon : UIDialog
{
	[SerializeField] UICanvasWidgetBase canvas;
	[SerializeField] UILabel headerLabel;
	[SerializeField] UILabel bodyLabel;
	[SerializeField] UITexture commingSoonCharaTexture;
	System.Action callback;

	private static readonly string KEY_HEADER = "STORY_MODE_COMMING_SOON_HEADER";
	private static readonly string KEY_BODY = "STORY_MODE_COMMING_SOON_BODY";

	protected override IEnumerator Init ()
	{

		canvas.CanvasIn ();

		// The detect report uses empty success and error handlers, so neither result changes the
		// dialog.
		APIAgent.Instance.AccessSystemDetectAdd(
			APIDetect.CATEGORY.STORY,
			APIDetectBit.Story.COUNTSTOP,
			res => {},
			e => { });

		// This local constant hides the static field of the same name and has the same value.
		const string KEY_HEADER = "STORY_MODE_COMMING_SOON_HEADER";
		{//ヘッダー
			SimpleMessageData simpleMessageData = masterDataManager.Instance.GetSimpleMessageForKey(KEY_HEADER);
			// A label keeps its current text when no message exists for the key.
			if (simpleMessageData != null) {
				headerLabel.text = simpleMessageData.Message;
			}
		}

		const string KEY_BODY = "STORY_MODE_COMMING_SOON_BODY";
		{//本文
			SimpleMessageData simpleMessageData = masterDataManager.Instance.GetSimpleMessageForKey(KEY_BODY);
			if (simpleMessageData != null) {
				bodyLabel.text = simpleMessageData.Message;
			}
		}

		yield break;
	}

	protected override void OnShown ()
	{
		base.OnShown ();
		RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));
	}

	/// <summary>
	/// The base close is deferred until the fade-out coroutine below has finished.
	/// </summary>
	public override void OnClick_BackButton ()
	{

		RsUtil.StartCoroutineSafe(this, FadeOut ());
	}

	private IEnumerator FadeOut ()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		base.OnClick_BackButton ();
		if (callback != null) {
			callback ();
		}
	}

	public IEnumerator SetDialogMaterial ()
	{
		// The next mission is the one whose prerequisite is the latest mission id in the save
		// data. Its stage's area id gives the asset symbol, and the stage's priority selects the
		// texture.
		var nextMissionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find(x => x.PrerequisiteMissionId == RsSingleton<SaveDataManager>.Instance.GetLatestMissionId());
		var nextStageData = masterDataManager.Instance.MasterStoryQuestStageList.Find(x => x.StoryQuestStageId == nextMissionData.StoryQuestStageId);
		var npcName = UIStory.GetAssetSymbol(nextStageData.StoryQuestAreaId);

		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryNextTimeTexture(npcName, nextStageData.Priority, x => {
			commingSoonCharaTexture.material = x;
		});
	}

	/// <summary>
	/// Only plays the sound and stores the callback, which runs after the close fade-out.
	/// </summary>
	public void Boot(System.Action callback)
	{
		SoundManager.SeStagingPlay ("ui_green_click", 1f, false);

		this.callback = callback;
	}
}
