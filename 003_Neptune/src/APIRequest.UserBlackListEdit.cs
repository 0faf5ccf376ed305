/*
 * Sends a block-list change for one user as activity 020802. PreProc stores targetUserId and
 * setFlg in a new shared Parameter before the request is sent.
 */
using System;
using Galvitia;

public class APIRequestUserBlackListEdit : APIRequestBase
{
	public override string activityId { get { return "020802"; } }
	public override Type responseType { get { return null; } }

	
	
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTargetUserId = targetUserId;
		masterDataManager.Parameter.m_nIsBlackList = setFlg;
	}
	
	public int targetUserId;
	public int setFlg;
}
