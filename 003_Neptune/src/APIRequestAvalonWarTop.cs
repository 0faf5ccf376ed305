/*
 * Request for activity AQ0001 with no fields, answered as APIResponseAvalonWarTop.
 */
using System;

/// <summary>
/// アバロンウォーのトップ取得
/// </summary>
public class APIRequestAvalonWarTop : APIRequestBase {
	public override string activityId { get { return "AQ0001";} }
	public override Type responseType { get { return typeof(APIResponseAvalonWarTop); } }
};
