/*
 * Request for activity 010901 with no fields, answered as uSpecialCardInfo.
 */
using System;

/// <summary>特殊精霊情報取得</summary>
public class APIRequestCardSpecialInfo : APIRequestBase {
	public override string activityId { get { return "010901";} }
	public override Type responseType { get { return typeof(uSpecialCardInfo); } }
};
