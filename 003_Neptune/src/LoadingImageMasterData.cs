/*
 * Unity asset keeping loading image rows in a list created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LoadingImageMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<LoadingImageData>	list = new List<LoadingImageData>();
}
