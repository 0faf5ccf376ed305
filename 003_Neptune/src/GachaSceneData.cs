/*
 * Serializable row describing one gacha scene: asset file names, several integer display types,
 * and a ResultBallType that selects result-ball prefab paths. The SCENE_ID_* constants give names
 * to SceneId values, and Timing names EffectTiming values. ResultBall1 and ResultBall10 index
 * parallel four-entry path arrays with the same ResultBallType, so entry n of one matches entry n
 * of the other.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GachaSceneData : response_BASE
{
	/// <summary>
	/// These are compile-time constants, so they can serve as switch case labels on SceneId. The
	/// ids run from 1 through 34 with no gaps.
	/// </summary>
	public const int SCENE_ID_RARE			= 1;
	public const int SCENE_ID_AVALON		= 2;
	public const int SCENE_ID_LIMIT_LIGHT_01= 3;
	public const int SCENE_ID_LIMIT_LIGHT_10= 4;
	public const int SCENE_ID_LIMIT_DARK_01	= 5;
	public const int SCENE_ID_LIMIT_DARK_10	= 6;
	public const int SCENE_ID_OMEGA72		= 7;
	public const int SCENE_ID_DREAM			= 8;
	public const int SCENE_ID_TYPESHOT_FIGHTER	= 9;
	public const int SCENE_ID_TYPESHOT_MAGICIAN	= 10;
	public const int SCENE_ID_TYPESHOT_GALE    	= 11;
	public const int SCENE_ID_TYPESHOT_MECHANIC	= 12;
	public const int SCENE_ID_STEP_UP		= 13;
	public const int SCENE_ID_SR			= 14;
	public const int SCENE_ID_SR10	    	= 15;
	public const int SCENE_ID_SSR_TICKET	= 16;
	public const int SCENE_ID_AVATAR		= 17;
	public const int SCENE_ID_MIXER	    	= 18;
	public const int SCENE_ID_RAID		    = 19;
	public const int SCENE_ID_TYPESHOT_SPECIAL	    	= 20;
	public const int SCENE_ID_SSR           = 21;
	public const int SCENE_ID_ATTRIBUTE_FIRE			= 22;
	public const int SCENE_ID_ATTRIBUTE_ICE		= 23;
	public const int SCENE_ID_ATTRIBUTE_THUNDER		= 24;
	public const int SCENE_ID_ATTRIBUTE_LIGHT		= 25;
	public const int SCENE_ID_ATTRIBUTE_DARK		= 26;
	public const int SCENE_ID_LIMIT_LIGHT_10_SPECIAL	= 27;
	public const int SCENE_ID_LIMIT_DARK_10_SPECIAL		= 28;
	public const int SCENE_ID_BONUS						= 29;
	public const int SCENE_ID_SHEET						= 30;
	public const int SCENE_ID_THOUSAND					= 31;
	public const int SCENE_ID_LIMIT_01	    = 32;
	public const int SCENE_ID_LIMIT_10	    = 33;
    public const int SCENE_ID_AVALON_WAR    = 34;

	public int SceneId;
	public string Filename;
	public string LowFilename;
	public string BonusFilename;
	public string BonusLowFilename;
	public int GuiltyType;
	public int PedestalType;
	public int BgType;
	public int SignboardType;
	public int EffectType;
	/// <summary>
	/// EffectTiming is a plain int, so compare it by casting: (Timing)EffectTiming ==
	/// Timing.GachaLever holds when it stores 1.
	/// </summary>
	public int EffectTiming;
	public enum Timing {
		Immediate	= 0,
		GachaLever	= 1,
	}
	/// <summary>
	/// Must be 0 to 3 because it indexes the four-entry arrays below. Any other value makes both
	/// properties throw IndexOutOfRangeException.
	/// </summary>
	public int ResultBallType;

	public string ResultBall1 {
		get{
			// A new array is built on every get. A ResultBallType of 2, for example, returns the
			// third path.
			string[] fname = new string[]{
				"Prefab/Gacha/UIGacha_ResultBall1",
				"Prefab/Gacha/UIGacha_ResultBall_Monster1",
				"Prefab/Gacha/UIGacha_ResultBall_Recipe1",
                "Prefab/Gacha/UIGacha_ResultBall_AvalonWar1",
			};
			return fname[ResultBallType];
		}
	}

	public string ResultBall10 {
		get{
			string[] fname = new string[]{
				"Prefab/Gacha/UIGacha_ResultBall10",
				"Prefab/Gacha/UIGacha_ResultBall_Monster10",
				"Prefab/Gacha/UIGacha_ResultBall_Recipe10",
				"Prefab/Gacha/UIGacha_ResultBall_AvalonWar10",
			};
			// Uses the same index as ResultBall1, so both properties agree on the ball type.
			return fname[ResultBallType];
		}
	}
}
