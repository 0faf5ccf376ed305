/// <summary>
/// Settings for playing a story scene: the scene id, the starting frame, the fades applied when
/// playback starts and ends, the skip mode, and an isCameraDisable flag that defaults to true.
/// </summary>
public class AnimationStory {
	public enum FadeType {
		Non,

		BlackFadeIn,
		BlackFadeOut,
		ImmediateBlackFadeIn,
		ImmediateBlackFadeOut,

		WhiteFadeIn,
		WhiteFadeOut,
		ImmediateWhiteFadeIn,
		ImmediateWhiteFadeOut
	}
	
	public enum STSkipType {
		Non,
        Always,
        TimeLine,
	}

	public int SceneId = 0;
	
	public int StartFrame = 0;

	public FadeType PlayStartFadeType = FadeType.ImmediateBlackFadeIn;

	public FadeType PlayEndFadeType = FadeType.ImmediateBlackFadeOut;

	public STSkipType SkipType = STSkipType.Non;
	
	// カメラで操作するか
	public bool isCameraDisable = true;
}
