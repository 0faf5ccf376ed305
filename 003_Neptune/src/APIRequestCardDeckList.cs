/*
 * Request for activity 010401 with no fields, answered as uUserCardDeckInfo.
 */
using System;

/// <summary>デッキ編集一覧</summary>
public class APIRequestCardDeckList : APIRequestBase {
	public override string activityId { get { return "010401"; } }
	public override Type responseType { get { return typeof(uUserCardDeckInfo); } }
};
