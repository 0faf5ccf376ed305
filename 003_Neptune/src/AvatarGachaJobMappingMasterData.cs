/*
 * Serialized asset that holds the avatar gacha job mapping rows as one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AvatarGachaJobMappingMasterData : ScriptableObject
{
	[SerializeField]
	public List<AvatarGachaJobMappingData>	list = new List<AvatarGachaJobMappingData>();
}
