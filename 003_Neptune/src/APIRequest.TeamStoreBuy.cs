/*
 * Buys an item from the team store as activity TM0028 and applies the purchase to the cached store
 * and to team funds. PreProc saves type and id into a new shared masterDataManager.Parameter.
 * PostProc switches on that saved type, marks the matching item, and subtracts its master-data
 * price from teamMoney. Parameter must stay unchanged between the request and the response.
 */
using System;
using Galvitia;
using UnityEngine;

/// <summary>
/// API要求 [ギルド上陸指揮官購入]
/// </summary>
public class APIRequestTeamStoreBuy : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0028"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseRequestTeamStoreBuy); } }

    /// <summary>
    /// This value picks the PostProc branch: 1, 2 or 3. Any other value leaves the cache unchanged.
    /// </summary>
    public int type;  // type - 購入区分
    public int id;  // id - ID
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTeamStoreType = type;
		masterDataManager.Parameter.m_nTeamStoreRoleId = id;
	}

}

/// <summary>
/// API応答 [ギルド上陸指揮官購入]
/// </summary>
public class APIResponseRequestTeamStoreBuy : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
        switch(masterDataManager.Parameter.m_nTeamStoreType)
        {
        case 1:
            // The saved id must be in purchasableRoleList, because the Find result is used
            // directly.
            masterDataManager.Instance.UserTeamStore.purchasableRoleList.Find(x => x.id == masterDataManager.Parameter.m_nTeamStoreRoleId).isHaveFlg = true;
            TeamRoleData teamRoleData = masterDataManager.Instance.GetTeamRoleData(masterDataManager.Parameter.m_nTeamStoreRoleId);
            masterDataManager.Instance.UserTeamInfo.teamData.teamMoney -= teamRoleData.Price;
            break;
        case 2:
            // Type 2 ignores the id when choosing an entry and takes the first unlocked member
            // slot. If no slot is left, only the price is charged.
            uTeamStorePurchasableMemberData purchasableMemberData = masterDataManager.Instance.UserTeamStore.purchasableMemberList.Find(x => x.lockFlg == false);
            if (purchasableMemberData != null)
            {
                purchasableMemberData.isHaveFlg = true;
                purchasableMemberData.lockFlg = true;
            }
            TeamAdditionalMemberData TeamAdditionalMemberData = masterDataManager.Instance.GetTeamAdditionalMemberData(masterDataManager.Parameter.m_nTeamStoreRoleId);
            // The price is looked up by the saved id. For example, a teamMoney of 1000 and a price
            // of 300 leave 700.
            masterDataManager.Instance.UserTeamInfo.teamData.teamMoney -= TeamAdditionalMemberData.Price;
            break;
        case 3:
            // Type 3 sets only lockFlg on the matching effect and leaves isHaveFlg untouched.
            masterDataManager.Instance.UserTeamStore.purchasableEffectList.Find(x => x.id == masterDataManager.Parameter.m_nTeamStoreRoleId).lockFlg = true;
            TeamEffectData teamEffectData = masterDataManager.Instance.GetTeamEffectData(masterDataManager.Parameter.m_nTeamStoreRoleId);
            masterDataManager.Instance.UserTeamInfo.teamData.teamMoney -= teamEffectData.Price;
            break;
        }
	}

}
