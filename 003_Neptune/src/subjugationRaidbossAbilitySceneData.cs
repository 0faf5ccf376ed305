/*
 * Holds the scene file names for one subjugation raidboss ability: a regular one and one for
 * low-spec devices.
 */
using UnityEngine;
using System;


/// <summary>
/// レイドイベント/討伐レイドボス/アビリティシーン情報
/// </summary>
[System.Serializable]
public class SubjugationRaidbossAbilitySceneData : response_BASE
{
	public int SubjugationRaidbossAbilityId;				// （レイドイベント/討伐レイドボス/アビリティ情報）SubjugationRaidbossAbilityIdの値
	public string _Filename;								// アビリティシーンアップロード時に値が入る

	// アビリティシーン低スペック端末用
	public string LowFilename;								// アビリティシーンアップロード(低スペック端末) 時に値が入る

	/// <summary>
	/// The getter returns LowFilename when PerformanceManager.isLowPerformance is true and
	/// _Filename otherwise, while the setter writes only _Filename.
	/// </summary>
	public string Filename {
		get {
			if( PerformanceManager.isLowPerformance ) {
				return LowFilename;
			}
			return _Filename;
		}
		set {
			this._Filename = value;
		}
	}
}
