/*
 * Request for activity 010302 that sends a base card and an evolution step, answered as
 * uCardItemEvolution. Before sending, PreProc copies both into a new masterDataManager.Parameter,
 * which replaces any earlier values.
 */
using System;

/// <summary>アイテムでの精霊進化</summary>
public class APIRequestCardItemEvolution : APIRequestBase {
	public override string activityId { get { return "010302";} }

	public override Type responseType { get { return typeof(uCardItemEvolution); } }
	public override void PreProc ()
	{
		masterDataManager.Parameter = new APIAccessParameter() ;
		masterDataManager.Parameter.m_nBaseCard = baseCard ;
		masterDataManager.Parameter.m_nSelectEvolutionStep = selectEvolutionStep;
	}

	/// <summary>進化させる精霊</summary>
	public int baseCard;
	/// <summary>進化段階</summary>
	public int selectEvolutionStep;
};
