/*
 * Crystal recovery response. PostProc stores it, then reads m_nRecoveryType from
 * masterDataManager.Parameter. Type 1 copies afterCrystalNum into the player's crystal count and
 * refills stamina to staminaMax. Type 2 copies afterCrystalNum and sets BpRecoveryTime to
 * DateTime.Now. Each type updates player info only when crystalNum is nonzero and staminaFull is
 * false.
 */
using UnityEngine;
using System;
using JsonFx.Json;

#region 実際にDLするデータ構造
public class uUserCrystalRecovery : APIResponseBase
{
	
	public int crystalNum;
	public int afterCrystalNum;
    public bool staminaFull;

	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserCrystalRecovery = this;
		APIAccessParameter param = masterDataManager.Parameter;

        if (param.m_nRecoveryType == 1) // スタミナ
        {
            if (masterDataManager.Instance.UserCrystalRecovery.crystalNum != 0 && !masterDataManager.Instance.UserCrystalRecovery.staminaFull)
            {
                masterDataManager.Instance.UserStatus.playerInfo.crystal = masterDataManager.Instance.UserCrystalRecovery.afterCrystalNum;
                masterDataManager.Instance.UserStatus.playerInfo.stamina = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
            }
        }
        else if(param.m_nRecoveryType == 2) // BP
        {
            if (masterDataManager.Instance.UserCrystalRecovery.crystalNum != 0 && !masterDataManager.Instance.UserCrystalRecovery.staminaFull)
            {
				masterDataManager.Instance.UserStatus.playerInfo.crystal = masterDataManager.Instance.UserCrystalRecovery.afterCrystalNum;
				masterDataManager.Instance.UserStatus.playerInfo.BpRecoveryTime = DateTime.Now;
			}
        }
	}
}
#endregion
