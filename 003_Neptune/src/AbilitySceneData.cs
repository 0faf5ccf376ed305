/*
 * Links an ability and a job avatar to a scene file of type normal, trump or dice.
 */
using UnityEngine;
using System;

/// <summary>
/// アビリティシーンマスター
/// </summary>
[Serializable]
public class AbilitySceneData : response_BASE
{
	public enum eSceneType
	{
		Normal,
		Trump,
		Dice,
	}

	public int AbilityId;
	public int JobAvatarId;
	public eSceneType SceneType;
	public string Filename;
}
