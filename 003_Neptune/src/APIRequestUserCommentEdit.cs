/*
 * Request for activity 020004 whose PreProc stores description on a new shared APIAccessParameter;
 * APIResponseUserCommentEdit.PostProc later copies that value into the cached player info.
 */
using UnityEngine;
using System;

public class APIRequestUserCommentEdit : APIRequestBase
{
	public string description;

	#region APIRequestBase 实装

	public override string activityId { get { return "020004"; } }
	public override Type responseType { get { return typeof(APIResponseUserCommentEdit); } }

	public override void PreProc ()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nUserComment = description;
	}

	#endregion 
}
