using UnityEngine;

//===================================================================================================================
//=======================================  APIRequestUseAbilityDeckChangeNormal  ====================================
//===================================================================================================================
public class APIRequestUseAbilityDeckChangeNormal : APIRequestBase
{
	public int deckType;
	public int deckNum;

	public APIRequestUseAbilityDeckChangeNormal() {}

	public override string activityId	{ get { return "AB0111"; } }
	public override System.Type responseType		{ get { return null; } }
}
