/*
 * Unity asset holding the serialized list of FullmoonMovieData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonMovieMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonMovieData> list = new List<FullmoonMovieData>();
}
