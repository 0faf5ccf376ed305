/*
 * Avalon War execute request under activityId "AQ0011". It carries a single questId and names
 * uAvalonWarExecutionData as the type for its response data.
 */
using UnityEngine;

//===================================================================================================================
//===========================================  APIRequestAvalonWarExecute  ==========================================
//===================================================================================================================
public class APIRequestAvalonWarExecute : APIRequestBase
{
	public int questId;

	public APIRequestAvalonWarExecute() {}

	public override string activityId	{ get { return "AQ0011"; } }
	public override System.Type responseType		{ get { return typeof(uAvalonWarExecutionData); } }
}
