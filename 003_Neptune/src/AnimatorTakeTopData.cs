/*
 * Serializable holder for PlaybackFrequency, which InitializeStage increments on every call.
 */
using System;
using GameScene;

[Serializable]
public class AnimatorTakeTopData {
	public int PlaybackFrequency;				// 演出の再生回数
}
