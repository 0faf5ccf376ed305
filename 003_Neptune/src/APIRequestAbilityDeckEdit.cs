/*
 * Ability-deck edit request under activityId "AB0102". It carries a list of ints plus a deck type
 * and deck number, and its null responseType names no response class.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================================================================================
//=======================================  APIRequestAbilityDeckEdit  ===============================================
//===================================================================================================================
public class APIRequestAbilityDeckEdit : APIRequestBase
{
	public List<int> deckList;
	public int deckType;
	public int deckNum;

	public APIRequestAbilityDeckEdit() {}

	public override string activityId	{ get { return "AB0102"; } }
	public override System.Type responseType		{ get { return null; } }
}
