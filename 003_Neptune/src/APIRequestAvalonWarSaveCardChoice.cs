/*
 * Avalon War card-choice save, fixed to activityId "AQ0023". Its one action data value is the only
 * field it adds to APIRequestQuestSaveBase.
 */
using UnityEngine;

//===================================================================================================================
//=========================================  APIRequestAvalonWarSaveCardChoice  =====================================
//===================================================================================================================
public class APIRequestAvalonWarSaveCardChoice : APIRequestQuestSaveBase
{
	public int actionData1;

	public APIRequestAvalonWarSaveCardChoice() {}

	public override string activityId	{ get { return "AQ0023"; } }
}
