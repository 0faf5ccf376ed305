/*
 * Request for activity 010001 with no fields, answered as uUserCardList.
 */
using System;

/// <summary>精霊所持一覧</summary>
public class APIRequestCardList : APIRequestBase {
	public override string activityId { get { return "010001";} }
	public override Type responseType { get { return typeof(uUserCardList); } }
};
