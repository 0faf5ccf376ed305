/*
 * Dialog that switches between a chapter list and a story page for one NPC. BootAsChapter or
 * BootAsStory sets npcId, stageId and mode, which Init then reads. Init loads the header, hides
 * both canvases and boots the one for the mode. It then shows that canvas and runs the base Init.
 * OnShown fades in the root canvas and then the mode canvas. BootStory and BootChapter move
 * between the two pages: each fades the current page out, switches mode, boots and shows the new
 * page, then fades it in.
 */
using UnityEngine;
using System.Collections;

public class UIDialogStoryBackNumber : UIDialog
{
	[SerializeField] UICanvasWidgetBase canvasRoot;
	[SerializeField] UICanvasStorySelectChapter canvasChapter;
	[SerializeField] UICanvasStorySelectStory canvasStory;
	[SerializeField] UITexture headerTexture;
	[SerializeField] GameObject buttonObject;

	public int npcId;
	public int stageId;

	private enum MODE
	{
		CHAPTER,
		STORY,
	}

	MODE mode;

	#region Canvas
	/// <summary>
	/// Set once the chapter canvas has finished booting, so later visits to the chapter list reuse
	/// the list already built.
	/// </summary>
	bool isBootChapter;

	/// <summary>
	/// The leaving canvas is taken out before the other is brought in.
	/// </summary>
	void SetupCanvas(MODE mode) {
		switch(mode) {
		case MODE.CHAPTER:
			canvasStory.CanvasOut();
			canvasChapter.CanvasIn();
			break;
		case MODE.STORY:
			canvasChapter.CanvasOut();
			canvasStory.CanvasIn();
			break;
		}
	}

	IEnumerator Boot (MODE mode)
	{
		bool isFinish = false;

		switch (mode) {
		case MODE.CHAPTER:
			if (!isBootChapter) {
				canvasChapter.Boot(npcId, () => {
					isBootChapter = true;
					isFinish = true;
				});
			} else {
				isFinish = true;
			}
			break;
		case MODE.STORY:
			// isFinish is set before canvasStory.Boot is called, so the wait loop below does not
			// wait for the story callback.
			isFinish = true;
			canvasStory.Boot(npcId, stageId, ()=>{
				isFinish = true;
			});
			break;
		}

		// Polls once per frame until the chapter callback has set the flag.
		while (!isFinish) {
			yield return null;
		}
	}

	IEnumerator FadeIn (MODE mode, bool toRight = false)
	{
		switch (mode) {
		case MODE.CHAPTER:
			yield return RsUtil.StartCoroutineSafe (this, canvasChapter.FadeIn(toRight));
			break;
		case MODE.STORY:
			yield return RsUtil.StartCoroutineSafe (this, canvasStory.FadeIn(toRight));
			break;
		}
	}

	IEnumerator FadeOut (MODE mode, bool toRight = false)
	{
		switch (mode) {
		case MODE.CHAPTER:
			yield return RsUtil.StartCoroutineSafe (this, canvasChapter.FadeOut(toRight));
			break;
		case MODE.STORY:
			yield return RsUtil.StartCoroutineSafe (this, canvasStory.FadeOut(toRight));
			break;
		}
	}
	#endregion


	protected override IEnumerator Init ()
	{
		SoundManager.BgmCrossFade (SoundManager.BGM_ID._BGM034, 1.0f, true);

		string symbol = UIStory.GetAssetSymbol (npcId);

		LogHelper.LogWarning ("@@@ symbol = " + symbol);

		// The header is chosen by the NPC's asset symbol and the priority of the current stageId.
		yield return RsSingleton<RsAssetManager>.Instance.LoadStorySelectHeader (symbol, UIStory.GetStagePriority(stageId), x => {
			headerTexture.material = x;
		});

		// Only the root canvas is brought in here; both page canvases start hidden until Boot
		// finishes and SetupCanvas shows the one for the mode.
		canvasRoot.CanvasIn ();
		canvasStory.CanvasOut ();
		canvasChapter.CanvasOut ();

		yield return RsUtil.StartCoroutineSafe (this, Boot (mode));
		SetupCanvas (mode);

		yield return RsUtil.StartCoroutineSafe(this, base.Init ());
	}

	protected override void OnShown ()
	{
		base.OnShown ();

		RsUtil.StartCoroutineSafe (this, OnShownFadeIn());
	}

	IEnumerator OnShownFadeIn ()
	{
		// The root canvas fades in fully before the page for the current mode starts its fade.
		yield return RsUtil.StartCoroutineSafe (this, canvasRoot.FadeIn (false));
		yield return RsUtil.StartCoroutineSafe (this, FadeIn (mode, false));
	}

	public void BootAsChapter(int npcId)
	{
		UIStory.prevBootType = UIStory.BACKNUMBER_BOOT.NPC;

		this.npcId = npcId;
		mode = MODE.CHAPTER;

		buttonObject.SetActive(true);
	}

	public void BootAsStory(int npcId, int stageId, bool isOnlyStory = false)
	{
		// When opened for a single story, the previous boot type is QUEST and the chapter button
		// is hidden.
		UIStory.prevBootType = isOnlyStory? UIStory.BACKNUMBER_BOOT.QUEST : UIStory.BACKNUMBER_BOOT.NPC;

		this.npcId = npcId;
		this.stageId = stageId;

		mode = MODE.STORY;
		buttonObject.SetActive (!isOnlyStory);

	}
	#region ButtonCallback
	void OnClick_StoryTop() {
		RsGUIManager.ReqScreen<UIScreenStoryTop> ("Story/UIScreenStoryTop");
	}


	#endregion

	public IEnumerator BootStory(int stageId)
	{
		// The page is faded out under its old mode before the mode is switched to STORY.
		yield return RsUtil.StartCoroutineSafe (this, FadeOut (mode));

		mode = MODE.STORY;

		this.stageId = stageId;
		yield return RsUtil.StartCoroutineSafe (this, Boot (mode));
		SetupCanvas (mode);
		yield return RsUtil.StartCoroutineSafe (this, FadeIn (mode));
	}

	public IEnumerator BootChapter()
	{
		// Fades out toward the right, and the chapter list fades in toward the right below.
		yield return RsUtil.StartCoroutineSafe (this, FadeOut (mode, true));

		mode = MODE.CHAPTER;

		yield return RsUtil.StartCoroutineSafe (this, Boot (mode));
		SetupCanvas (mode);

		// Runs after the chapter canvas is shown, so the story page's quest targets are removed
		// before the fade-in.
		canvasStory.ClearCustomTarget ();

		yield return RsUtil.StartCoroutineSafe (this, FadeIn (mode,true));
	}
	void OnClick_Help()
	{
		UIStory.OnClick_Help ();
	}
}
