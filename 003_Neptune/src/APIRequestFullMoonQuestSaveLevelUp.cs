/*
 * Quest save request fixed to activity "FQ0022" that adds no fields.
 */
using UnityEngine;

public class APIRequestFullMoonQuestSaveLevelUp : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0022"; } }
}
