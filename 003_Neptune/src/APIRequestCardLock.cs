/*
 * Request for activity 010701 that sets a card's lock flag. PreProc stores the card ID and the
 * flag in a new masterDataManager.Parameter, and APIResponseCardLock.PostProc applies them to the
 * local data.
 */
using System;

/// <summary>精霊お気に入り</summary>
public class APIRequestCardLock : APIRequestBase {
	public override string activityId { get { return "010701";} }

	public override Type responseType { get { return typeof(APIResponseCardLock); } }
	public override void PreProc ()
	{
		masterDataManager.Parameter = new APIAccessParameter() ;
		masterDataManager.Parameter.m_nBaseCard = userCardId;
		masterDataManager.Parameter.m_nCardLockFlg = lockFlg ;
	}

	/// <summary>強化用精霊</summary>
	public int userCardId;
	/// <summary>0:ロック解除 1:お気に入り 2:リーダー</summary>
	public int lockFlg ;
};
