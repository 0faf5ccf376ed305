/*
 * Deck-name edit request under activityId "AB0121". It carries a deck type, a deck number and a
 * name string, and its responseType is null, so no response class is named for it.
 */
using UnityEngine;

//===================================================================================================================
//=================================  APIRequestAbilityDeckNameEdit  =================================================
//===================================================================================================================
public class APIRequestAbilityDeckNameEdit : APIRequestBase
{
	public int deckType;
	public int deckNum;
	public string deckName;

	public APIRequestAbilityDeckNameEdit() {}

	public override string activityId	{ get { return "AB0121"; } }
	public override System.Type responseType		{ get { return null; } }
}
