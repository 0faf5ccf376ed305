/*
 * Request for activity 010601 that sends a list of card IDs to break down; its code can also be
 * read statically through ActivityId, without an instance.
 */
using System;
using System.Collections.Generic;

/// <summary>精霊分解</summary>
public class APIRequestCardDivide : APIRequestBase {
	public override string activityId { get { return ActivityId ; } }
	public override Type responseType { get { return typeof(uRewardList); } }

	public static string ActivityId {
		get { return "010601" ; }
	}

	/// <summary>分解する対象の精霊一覧</summary>
	public List<object> useCardIds;
};
