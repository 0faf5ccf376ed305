using UnityEngine;

/// <summary>
/// アニメーションタイムライン：アニメーションのスキップ
/// </summary>
public class TimelinePlayFromFrame : MonoBehaviour {
	/// <summary>
	/// タイムラインシーケンスのToogle名
	/// TimelinePlayFromFrame
	/// 変更できるようにしている。
	/// </summary>
	[SerializeField]
	string SkipTakeName = "START";		//START　から始める

	/// <summary>
	/// スキップするフレーム
	/// </summary>
	[SerializeField] int SkipFrame = 1;	//１フレーム飛ばして始める

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()  
	{
		// Runs in Awake, so the jump to the frame happens as soon as this object is created,
		// before any Start on the scene runs.
		AnimatorTimeline.PlayFromFrame( SkipTakeName , SkipFrame);
	}

}
