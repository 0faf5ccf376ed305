using UnityEngine;

/// <summary>
/// Request class with a fixed ID; actionData1 holds the drawn raid ID and actionData2 its level,
/// set through the two setters.
/// </summary>
public class APIRequestFullMoonQuestSaveRareRaidAppear : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0042"; } }
	public int actionData1;
    public int actionData2;
	
	/// <summary>
	/// 抽選されたレイドIDを設定
	/// </summary>
	/// <param name="raidId">Raid identifier.</param>
	public void SetRaidId(int raidId)
	{
		actionData1 = raidId;
	}

    /// <summary>
    /// 抽選されたレイドLvを設定
    /// </summary>
    /// <param name="raidLevel">Raid level.</param>
    public void SetRaidLevel(int raidLevel)
    {
        actionData2 = raidLevel;
    }
}
