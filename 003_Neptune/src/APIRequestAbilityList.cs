/*
 * Ability-list request under activityId "AB0001", answered as uAbilityList. When targetUserId is
 * null it boxes to null, and APIRequestParam.AddRequestParam(string, object) returns on that
 * without writing a key.
 */
using UnityEngine;

//===================================================================================================================
//===============================================  APIRequestAbilityList  ==========================================
//===================================================================================================================
public class APIRequestAbilityList : APIRequestBase
{
	public int? targetUserId;

	public APIRequestAbilityList() {}

	public override string activityId	{ get { return "AB0001"; } }
	public override System.Type responseType		{ get { return typeof(uAbilityList); } }
}
