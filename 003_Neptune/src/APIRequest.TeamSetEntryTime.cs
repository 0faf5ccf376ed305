/*
 * Sends the team's two preferred entry times as activity TM0024 and, once the server reports
 * success, writes them into the cached team info. PreProc copies entryTime1 and entryTime2 into a
 * new shared masterDataManager.Parameter before the request, and PostProc reads them back from
 * that same Parameter. Because both calls share it, no other request may replace Parameter between
 * them.
 */
using System;
using Galvitia;

/// <summary>
/// APIリクエスト【ギルド対戦・ギルド遠征】地方COL希望時間設定
/// </summary>
public class APIRequestTeamSetEntryTime: APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0024"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTeamSetEntryTime); } }

    public int teamId;  // teamId - ギルドID
    public int entryTime1;  // entryTime1 - 希望出発時間
    public int entryTime2;  // entryTime2 - 希望出発時間
    public int check;  // check - 編成確認フラグ
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTeamEntryTime1 = entryTime1;
		masterDataManager.Parameter.m_nTeamEntryTime2 = entryTime2;
	}

}

/// <summary>
/// APIレスポンス【ギルド対戦・ギルド遠征】地方COL希望時間設定
/// </summary>
public class APIResponseTeamSetEntryTime: APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.TeamSetEntryTime = this;
        // Only a true result updates the cache, and the times written come from Parameter rather
        // than from this response's fields.
        if (masterDataManager.Instance.TeamSetEntryTime.result)
        {
            LogHelper.Log("dev_log >>>>> APIResponseTeamSetEntryTime True");
            // Slot 0 gets entryTime1 and slot 1 gets entryTime2, so battleHopeEntryList must
            // already hold at least two entries.
            masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime = masterDataManager.Parameter.m_nTeamEntryTime1;
            masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime = masterDataManager.Parameter.m_nTeamEntryTime2;
            // This is raised only after both slots are set, so listeners see both new times
            // together.
            GuildEventManager.ExecuteGuildDataChange ();
        }
	}

    public int entryTimeMatch1;  // entryTimeMatch1 - Match1参加希望時間
    public int entryTimeMatch2;  // entryTimeMatch2 - Match2参加希望時間
    public bool result;  // result - 処理結果

}
