/*
 * Request for activity 011002 with no fields, answered as APIResponseCardGetDamocles.
 */
using System;

/// <summary>精霊取得矯正ダモクレス</summary>
public class APIRequestCardGetDamocles : APIRequestBase {
	public override string activityId { get { return "011002";} }
	public override Type responseType { get { return typeof(APIResponseCardGetDamocles); } }
};
