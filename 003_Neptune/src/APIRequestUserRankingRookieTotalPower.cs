/*
 * Request for activity 020106 that pages with offset and limit, takes a nullable onTeam, and
 * parses the reply as uRankingRookieTotalPower.
 */
using UnityEngine;
using System;

public class APIRequestUserRankingRookieTotalPower : APIRequestBase
{
	public int offset;
	public int limit;
	public int? onTeam;


	#region APIRequestBase 実装

	public override string activityId { get { return "020106"; } }
	public override Type responseType { get { return typeof(uRankingRookieTotalPower); } }

	#endregion
}
