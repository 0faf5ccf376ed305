using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the settings for an opening or story take: the scene, its fades, how it may be skipped,
/// and the tutorial gacha's cards.
/// </summary>
public class AnimationOpening {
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

	/// <summary>
	/// Callers cast a flag to this type: 1 lets the take be skipped at any time, 2 only where the
	/// timeline turns skipping on.
	/// </summary>
	public enum OPSkipType {
		Non,
		Always,
		TimeLine,
		NotUse,
		SingleTap,
	}

	public enum CameraDisableType {
		Non,
		EnableAll,
		DisableFont,
		DisableAll,
	}

	public enum OPSkipDialogStringType {
		Movie,
		Scene,
	}

	/// <summary>
	/// The take's scene, which starts from StartFrame.
	/// </summary>
	public int SceneId = 0;

	public int StartFrame = 0;

	public FadeType PlayStartFadeType = FadeType.ImmediateBlackFadeIn;

	public FadeType PlayEndFadeType = FadeType.ImmediateBlackFadeOut;

	public OPSkipType SkipType = OPSkipType.Non;

	public OPSkipDialogStringType SkipDialogStringType = OPSkipDialogStringType.Movie;

	public CameraDisableType CameraDisable = CameraDisableType.Non;

	// 開始フレームへのスキップを止めるか
	public bool IsGuardFrameSkipOpen = false;

	/// <summary>
	/// チュートリアルガチャの候補カード
	/// </summary>
	public int[] InCard = new int[0];

	/// <summary>
	/// チュートリアルガチャで出たカード
	/// </summary>
	public int OutCard = 0;

	public Material OutCardMaterial;

	/// <summary>
	/// 装備中のカード (ten, one a job)
	/// </summary>
	public int[] EquipCard = new int[10];

	/// <summary>
	/// ガチャの引き直し回数
	/// </summary>
	public int GachaLoopCnt = 0;

	public void SetCardData(List<int> inCard, int outCard)
	{
		InCard = inCard.ToArray();
		OutCard = outCard;
	}
}
