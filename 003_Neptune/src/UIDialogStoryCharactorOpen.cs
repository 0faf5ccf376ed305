/*
 * Shows a dialog that a character's chapter has opened. Boot keeps the callback and starts
 * BootCoroutine. BootCoroutine fills the header from the area and stage names, then waits for the
 * chapter image. It fades the canvas in behind a forefront barrier. Pressing OK fades the canvas
 * out behind the same barrier, closes the dialog and then runs the callback.
 */
using UnityEngine;
using System.Collections;

public class UIDialogStoryCharactorOpen : UIDialog
{
	[SerializeField] UILabel headerLabel;
	[SerializeField] UITexture npcTexture;
	[SerializeField] UICanvasWidgetBase canvas;

	System.Action callback;


	public void Boot(int areaId, int stageId, System.Action callback) {
		this.callback = callback;
		RsUtil.StartCoroutineSafe (this, BootCoroutine (areaId,stageId));

	}

	IEnumerator BootCoroutine (int areaId, int stageId)
	{
		// Both names stay empty when the master data lacks the area or the stage.
		string npcName = string.Empty;
		string chapterName = string.Empty;

		// キャラ名の取得処理を追加
		var masterArea = masterDataManager.Instance.GetStoryQuestAreaData (areaId);
		if (masterArea != null) {
			npcName = masterArea.Name;
		}

		// チャプター名の取得処理を追加
		var masterStage = masterDataManager.Instance.GetStoryQuestStageData (stageId);
		if (masterStage != null) {
			chapterName = masterStage.Name;
		}

		headerLabel.text = npcName + " " + chapterName + "が";

		// Waits for the image before the fade-in, so the canvas does not appear without it.
		yield return RsUtil.StartCoroutineSafe(this, ReadTexture (areaId,stageId));

		// The forefront barrier covers the fade-in and is hidden once it finishes.
		RsGUIManager.ShowBarrier (false, UIBarrier.BarrierType.Forefront);

		canvas.CanvasIn ();
		SoundManager.SeStagingPlay ("ui_green_click", 1f, false);
		yield return RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));
		RsGUIManager.HideBarrier (false, UIBarrier.BarrierType.Forefront);
	}

	IEnumerator ReadTexture (int areaId, int stageId)
	{
		bool isRead = false;
		RsSingleton<RsAssetManager>.Instance.LoadStoryOpenImageAsync(UIStory.GetAssetSymbol(areaId),UIStory.GetStagePriority(stageId), x => {
			npcTexture.mainTexture = x;
			isRead = true;
		},false);


		// Real time since startup is used, so the 10-second limit does not depend on
		// Time.timeScale. After 10 seconds the dialog continues without the image.
		float time = Time.realtimeSinceStartup;

		while (!isRead) {
			if (Time.realtimeSinceStartup - time > 10f) {
				break;
			}

			yield return null;
		}
	}

	void OnClick_Ok() {
		RsUtil.StartCoroutineSafe (this, Finish());
	}

	IEnumerator Finish() {

		RsGUIManager.ShowBarrier (false, UIBarrier.BarrierType.Forefront);
		yield return RsUtil.StartCoroutineSafe (this, canvas.FadeOut (false, false));
		RsGUIManager.HideBarrier (false, UIBarrier.BarrierType.Forefront);
		// The dialog is closed before the callback runs.
		OnClick_BackButton ();
		if (callback != null) {
			callback ();
		}
	}
}
