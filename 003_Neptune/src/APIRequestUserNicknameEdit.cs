/*
 * Request for activity 020003 that sends a nickname; its reply's PostProc sets
 * IsChangedFaceHeader.
 */
using UnityEngine;
using System;

public class APIRequestUserNicknameEdit : APIRequestBase
{
	public string nickname;

	#region APIRequestBase 実装

	public override string activityId { get { return "020003"; } }
	public override Type responseType { get { return typeof(APIResponseUserNicknameEdit); } }

	#endregion
}
