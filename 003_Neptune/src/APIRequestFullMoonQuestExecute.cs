/*
 * Request for activity "FQ0011" naming one quest by ID; the reply type is
 * uFullMoonQuestExecutionData.
 */
using System;
using UnityEngine;

public class APIRequestFullMoonQuestExecute : APIRequestBase 
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0011"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonQuestExecutionData); } }

	public int	questId;
}
