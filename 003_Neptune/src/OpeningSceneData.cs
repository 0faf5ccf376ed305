/*
 * Row type for opening scenes, holding an id, two file names, an opening type and a skip type.
 * OpeningSceneMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OpeningSceneData : response_BASE
{
    public enum SKIP_TYPE
    {
        MOVIE = 0,
        SCENE,
    }

	/// <summary>
	/// 演出系の種類
	/// </summary>
	public enum eOpeningType
	{
		/// <summary>
		/// The members carry no explicit numbers, so they run from Normal at 0 to TutorialEquip at
		/// 6 in order. Serialized values depend on that order.
		/// </summary>
		Normal,
		Gacha,
		JobAvatar,
        GvGStart,
        AreaOp,
        FirstSakura,
        TutorialEquip,	// シーン一つに対しオープニングが1つのため暫定的に
	}

    public int OpeningId;
    public string _Filename;
    public string LowFilename;
    public OpeningSceneData.eOpeningType OpeningType;
    public OpeningSceneData.SKIP_TYPE SkipType;

    /// <summary>
    /// The getter returns LowFilename whenever PerformanceManager.isLowPerformance is true, and
    /// _Filename otherwise. The setter writes only _Filename, so on a low-performance device a
    /// value just set is not the value read back.
    /// </summary>
    public string Filename
    {
        get
        {
            if ( PerformanceManager.isLowPerformance )
            {
                return LowFilename;
            }

            return _Filename;
        }
        set
        {
            _Filename = value;
        }
    }
}

[Serializable]
public class OpeningSceneMasterData : ScriptableObject
{
    [SerializeField]
    public List<OpeningSceneData> list = new List<OpeningSceneData>();

}
