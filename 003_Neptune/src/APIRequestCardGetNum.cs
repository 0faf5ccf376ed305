/*
 * Request for activity 010002 with no fields, answered as APIResponseCardGetNum.
 */
using System;

/// <summary>精霊取得数取得</summary>
public class APIRequestCardGetNum : APIRequestBase {
	public override string activityId { get { return "010002";} }
	public override Type responseType { get { return typeof(APIResponseCardGetNum); } }
};
