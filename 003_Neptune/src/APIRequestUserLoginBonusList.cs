/*
 * Parameterless request for activity 021201 whose reply is parsed as uLoginBonusList.
 */
using UnityEngine;
using System;

public class APIRequestUserLoginBonusList : APIRequestBase
{

	#region APIRequestBase 実装

	public override string activityId { get { return "021201"; } }
	public override Type responseType { get { return typeof(uLoginBonusList); } }

	#endregion 
}
