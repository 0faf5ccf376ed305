/*
 * Quest save request fixed to activity "FQ0021" that adds no fields.
 */
using UnityEngine;

public class APIRequestFullMoonQuestSaveBreak : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0021"; } }
}
