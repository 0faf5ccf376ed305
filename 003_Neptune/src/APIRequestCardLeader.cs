/*
 * Request for activity 010804 that sends one user card ID; its PreProc sets no shared parameters.
 */
using System;

/// <summary>リーダー精霊</summary>
public class APIRequestCardLeader : APIRequestBase {
	public override string activityId { get { return "010804";} }
	public override Type responseType { get { return typeof(APIResponseCardLeader); } }
	public override void PreProc ()
	{
	}
	public int userCardId ;
};
