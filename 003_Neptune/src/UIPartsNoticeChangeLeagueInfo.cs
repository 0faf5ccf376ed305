/*
 * League change notice: fills the title with the user name and both league labels with a leading
 * colon, then plays controllerStart and hands it with the callback to
 * UISupporter.PlayAnimationTransformControllerForClick; Finish does the same with controllerEnd.
 */
using UnityEngine;
using System;

public class UIPartsNoticeChangeLeagueInfo : MonoBehaviour {
	[SerializeField]	private UILabel						labelTitle;
	[SerializeField]	private UILabel						labelBeforeLeague;
	[SerializeField]	private UILabel						labelAfterLeague;
	[SerializeField]	private AnimationTransformController	controllerStart;
	[SerializeField]	private AnimationTransformController	controllerEnd;
	
	private void SetTitle(string userName){
		labelTitle.text = "定員数の変更により" + userName + "さんの";
	}

	private void SetBeforeLeague(string beforeLeagueName){
		labelBeforeLeague.text = "：" + beforeLeagueName;
	}

	private void SetAfterLeague(string afterLeagueName){
		labelAfterLeague.text = "：" + afterLeagueName;
	}
	public void Boot(string userName, string beforeLeagueName, string afterLeagueName, System.Action callback) {
		SetTitle(userName);
		SetBeforeLeague(beforeLeagueName);
		SetAfterLeague(afterLeagueName);
		// The sequence is started here before the helper coroutine receives the controller.
		controllerStart.AnimationSequence();

		RsUtil.StartCoroutineSafe(this, UISupporter.PlayAnimationTransformControllerForClick(controllerStart, callback));
	}

	public void Finish(System.Action callback) {
		controllerEnd.AnimationSequence();
		// Finish changes no labels; only the end controller plays.
		RsUtil.StartCoroutineSafe(this, UISupporter.PlayAnimationTransformControllerForClick(controllerEnd, callback));
	}
}
