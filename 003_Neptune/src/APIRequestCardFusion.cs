/*
 * Request for activity 010101 that sends a base card and a target level. PreProc puts both into a
 * new masterDataManager.Parameter, and APIResponseCardFusion.PostProc reads them from there to
 * update the local card.
 */
using System;

/// <summary>強化</summary>
public class APIRequestCardFusion : APIRequestBase {
	public override string activityId { get { return "010101";} }
	public override Type responseType { get { return typeof(APIResponseCardFusion); } }
	public override void PreProc ()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nBaseCard = baseCard;
		masterDataManager.Parameter.m_nSelectLevel = selectLevel;
	}

	/// <summary>強化する精霊</summary>
	public int baseCard;
	/// <summary>強化父</summary>
	public int selectLevel ;
};
