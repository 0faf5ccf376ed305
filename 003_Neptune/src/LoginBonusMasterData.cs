/*
 * Unity asset holding login bonus rows in loginBonusM, a list declared with no initialiser.
 */
using UnityEngine;
using System.Collections.Generic;

/**
* @brief ログインボーナスのマスターデータ
*/
public class LoginBonusMasterData : ScriptableObject
{
	[SerializeField]
	public List<LoginBonusData> loginBonusM;
}
