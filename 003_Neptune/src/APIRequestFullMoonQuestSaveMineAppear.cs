/*
 * Quest save request for "FQ0071" carrying one extra integer, actionData1.
 */
using UnityEngine;

public class APIRequestFullMoonQuestSaveMineAppear : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0071"; } }
	public int	actionData1;
}
