/*
 * Notice with no labels: Boot plays controllerStart and Finish plays controllerEnd, each passed
 * with its callback to UISupporter.PlayAnimationTransformControllerForClick in a coroutine on this
 * object.
 */
using UnityEngine;
using System;

public class UIPartsNoticeNoLeagueInfo : MonoBehaviour {
	[SerializeField]	private AnimationTransformController	controllerStart;
	[SerializeField]	private AnimationTransformController	controllerEnd;
	
	public void Boot(System.Action callback) {
		controllerStart.AnimationSequence();

		RsUtil.StartCoroutineSafe(this, UISupporter.PlayAnimationTransformControllerForClick(controllerStart, callback));
	}

	public void Finish(System.Action callback) {
		controllerEnd.AnimationSequence();
		RsUtil.StartCoroutineSafe(this, UISupporter.PlayAnimationTransformControllerForClick(controllerEnd, callback));
	}
}
