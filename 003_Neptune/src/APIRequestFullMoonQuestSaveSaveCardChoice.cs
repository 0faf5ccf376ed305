/*
 * Quest save request for "FQ0023" carrying one extra integer, actionData1.
 */
using UnityEngine;

public class APIRequestFullMoonQuestSaveSaveCardChoice : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0023"; } }
	public int actionData1;
}
