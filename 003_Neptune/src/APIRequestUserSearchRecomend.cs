/*
 * Request for activity 020104 that sends displayNum and parses the reply as uUserSearch.
 */
using UnityEngine;
using System;

public class APIRequestUserSearchRecomend : APIRequestBase
{
	public int displayNum;

	#region APIRequestBase 実装

	public override string activityId { get { return "020104"; } }
	public override Type responseType { get { return typeof(uUserSearch); } }

	#endregion
}
