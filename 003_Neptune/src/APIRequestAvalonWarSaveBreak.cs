/*
 * Avalon War break save. It adds no data to APIRequestQuestSaveBase and only fixes activityId at
 * "AQ0021", the id the general save picks for AP_EMPTY and EXIT.
 */
using UnityEngine;

//===================================================================================================================
//===========================================  APIRequestAvalonWarSaveBreak  ========================================
//===================================================================================================================
public class APIRequestAvalonWarSaveBreak : APIRequestQuestSaveBase
{
	public APIRequestAvalonWarSaveBreak() {}
	public override string activityId	{ get { return "AQ0021"; } }
}
