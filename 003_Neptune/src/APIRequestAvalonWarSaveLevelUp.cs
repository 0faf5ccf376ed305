/*
 * Avalon War level-up save. It adds nothing to APIRequestQuestSaveBase and only fixes activityId
 * at "AQ0022", the same id the general save picks for LEVEL_UP.
 */
using UnityEngine;

//===================================================================================================================
//=========================================  APIRequestAvalonWarSaveLevelUp  ========================================
//===================================================================================================================
public class APIRequestAvalonWarSaveLevelUp : APIRequestQuestSaveBase
{
	public APIRequestAvalonWarSaveLevelUp() {}

	public override string activityId	{ get { return "AQ0022"; } }
}
