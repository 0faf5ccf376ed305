/*
 * Request for activity 020105 whose filter and paging fields are all nullable, so any of them may
 * be left unset. Its reply is parsed as uUserSearch, the same type APIRequestUserSearchRecomend
 * uses.
 */
using UnityEngine;
using System;

public class APIRequestUserSearchRecomendEdit : APIRequestBase
{
	public int? levelRangeId;
	public int? totalStatusRangeId;
	public int? rank;
	public int? assistRank;
	public int? friendLimit;

	public int? offset;
	public int? limit;

	#region APIRequestBase 実装

	public override string activityId { get { return "020105"; } }
	public override Type responseType { get { return typeof(uUserSearch); } }

	#endregion
}
