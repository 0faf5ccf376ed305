/*
 * Defines two parameterless requests. Activity 000008 reads uUserLoginBonus, and activity 000010
 * reads uUserReceivedLoginBonus, a reply type declared alongside them that holds only a private
 * integer result.
 */
using System;
using UnityEngine;

public class APIRequestUserLoginBonus : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "000008"; } }
	public override Type responseType { get { return typeof(uUserLoginBonus); } }

	#endregion 
}

public class APIRequestUserReceivedLoginBonus : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "000010"; } }
	public override Type responseType { get { return typeof(uUserReceivedLoginBonus); } }

	#endregion 
}

public class uUserReceivedLoginBonus : APIResponseBase
{
	private int result;
}
