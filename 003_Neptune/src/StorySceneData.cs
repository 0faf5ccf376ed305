using UnityEngine;
using System;

/// <summary>
/// フルムーンストーリー/演出情報
/// </summary>
[System.Serializable]
public class StorySceneData : response_BASE
{
	/// <summary>
	/// This is a bit index within SceneType, not a SceneType value.
	/// </summary>
	public static readonly int SCENE_TYPE_BIT_NO_SKIP = 0;			// 演出タイプ - 0:スキップ不可能演出

	public int StoryId;								// フルムーン/ストーリー/演出情報ID [参照ID:フルムーン/ストーリー/演出情報]
	public string _Filename;							// 演出パス
	public string LowFilename;							// 演出パス - 低スペック端末向け
	public int SceneType;							// 演出タイプ [トラベル]

	/// <summary>
	/// On a low-performance device this returns LowFilename, even when that field is empty.
	/// </summary>
	public string Filename
	{
		get {
			if ( PerformanceManager.isLowPerformance ) {
				return LowFilename;
			}
			return _Filename;
		}
		// The setter writes only _Filename, so on a low-performance device reading the property
		// back can return a different value.
		set {
			this._Filename = value;
		}
	}
}
