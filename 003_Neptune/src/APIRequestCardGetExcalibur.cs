/*
 * Request for activity 011001 with no fields, answered as APIResponseCardGetExcalibur.
 */
using System;

/// <summary>精霊取得矯正エクスカリバー</summary>
public class APIRequestCardGetExcalibur : APIRequestBase {
	public override string activityId { get { return "011001";} }
	public override Type responseType { get { return typeof(APIResponseCardGetExcalibur); } }
};
