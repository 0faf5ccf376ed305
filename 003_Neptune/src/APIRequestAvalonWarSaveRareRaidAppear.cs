/// <summary>
/// ハンターミッション 希少種討伐開始
/// </summary>
public class APIRequestAvalonWarSaveRareRaidAppear : APIRequestQuestSaveBase {
	/// <summary>
	/// Activity code the server uses to route this save; it must match the server's table.
	/// </summary>
	public override string activityId { get { return "AQ0042";} }
	/// <summary>レイドID</summary>
	public int actionData1 ;
	/// <summary>レイドレベル</summary>
	public int actionData2 ;

	/// <summary>レイドID設定</summary>
	/// <param name="raidId">レイドID</param>
	public void SetRaidId(int raidId)
	{
		// Sent to the server as actionData1.
		actionData1 = raidId;
	}

	/// <summary>討伐対象のレイドのレベルを設定</summary>
	/// <param name="raidLevel">レイドのレベル</param>
	public void SetRaidLevel(int raidLevel)
	{
		// Sent to the server as actionData2, alongside the raid ID.
		actionData2 = raidLevel;
	}
};
