/*
 * Serialized asset that holds the avatar skeleton rows as one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AvatarSkeletonMasterData : ScriptableObject
{
	[SerializeField]
	public List<AvatarSkeletonData>	list = new List<AvatarSkeletonData>();
}
