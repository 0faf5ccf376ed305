/*
 * Unity asset that stores the social dialog message rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SocialDialogMessageMasterData : ScriptableObject
{
	[SerializeField]
	public List<SocialDialogMessageData> list = new List<SocialDialogMessageData>();
}
