using UnityEngine;

/// <summary>
/// Its fixed ID differs from the one the generic save sends for MINE_APPEAR.
/// </summary>
public class APIRequestFullMoonQuestSaveMineAppear : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0071"; } }
	public int	actionData1;
}
