/*
 * Unity asset holding login bonus reward rows in loginBonusM, declared with no initialiser.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
* @brief 報酬報酬のマスターデータ
*/
[Serializable]
public class LoginBonusRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<LoginBonusRewardData> loginBonusM;
}
