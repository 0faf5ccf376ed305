using UnityEngine;

//===================================================================================================================
//=======================================  APIRequestUseAbilityDeckChangePvP  ====================================
//===================================================================================================================
public class APIRequestUseAbilityDeckChangePvP : APIRequestBase
{
	public int deckType;
	public int deckNum;

	public APIRequestUseAbilityDeckChangePvP() {}

	public override string activityId	{ get { return "AB0112"; } }
	public override System.Type responseType		{ get { return null; } }
}
