/*
 * Request for activity 010201 that sends a base card and a target skill level. PreProc stores both
 * in a new masterDataManager.Parameter, and APIResponseCardSkillFusion.PostProc uses them to
 * compute the costs and the new level.
 */
using System;

/// <summary>スキル強化</summary>
public class APIRequestCardSkillFusion : APIRequestBase {
	public override string activityId { get { return "010201";} }
	public override Type responseType { get { return typeof(APIResponseCardSkillFusion); } }
	public override void PreProc ()
	{
		masterDataManager.Parameter = new APIAccessParameter() ;
		masterDataManager.Parameter.m_nBaseCard = baseCard ;
		masterDataManager.Parameter.m_nSelectSkillLevel = selectSkillLevel;
	}

	/// <summary>スキル強化のベースカード</summary>
	public int baseCard;
	/// <summary>スキル強化先レベル</summary>
	public int selectSkillLevel;
};
