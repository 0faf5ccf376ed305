/*
 * Ability-deck list request under activityId "AB0101". It has no fields of its own and gives
 * typeof(uAbilityDeck) as the type expected for its response.
 */
using UnityEngine;

//===================================================================================================================
//============================================  APIRequestAbilityDeckList  ==========================================
//===================================================================================================================
public class APIRequestAbilityDeckList : APIRequestBase
{
	public APIRequestAbilityDeckList() {}

	public override string activityId	{ get { return "AB0101"; } }
	public override System.Type responseType		{ get { return typeof(uAbilityDeck); } }
}
