/*
 * Represents one finished guild battle and its teams. It picks out the user's team and the
 * opposing team by comparing teamId with UserTeamInfo's team in the master data.
 */
using System.Collections.Generic;

/// <summary>
/// ギルドバトル終了一覧時間データ
/// </summary>
public class uGuildbattleHistory : APIResponseBase
{
	public List<uGuildbattleHistoryTeamData> teamList = new List<uGuildbattleHistoryTeamData>();
	public int guildbattleId;					// int ギルドバトルID
	public eResult guildbattleResult;           // int 結果
	public string guildbattleStart;           // DateTime 開始日時
	public string guildbattleEnd;             // DateTime 終了日時

	/// <summary>
	/// Zero means not yet numbered. uGuildbattleHistoryList.PostProc fills in the battle's 1-based
	/// order within its day.
	/// </summary>
	public int BattleNo;						// 補正：戦数

	/// <summary>
	/// 自分のチーム情報
	/// </summary>
	public uGuildbattleHistoryTeamData MyTeamData
	{
		get
		{
			foreach (uGuildbattleHistoryTeamData data in teamList)
			{
				// If team data is missing, both team properties return null.
				if (masterDataManager.Instance.UserTeamInfo.teamData != null
					&& data.teamId == masterDataManager.Instance.UserTeamInfo.teamData.teamId)
				{
					return data;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// 相手チーム情報
	/// </summary>
	public uGuildbattleHistoryTeamData VsTeamData
	{
		get
		{
			// Returns the first team whose id differs from the user's, so with more than two teams
			// only the first other one is found.
			foreach (uGuildbattleHistoryTeamData data in teamList)
			{
				if (masterDataManager.Instance.UserTeamInfo.teamData != null
					&& data.teamId != masterDataManager.Instance.UserTeamInfo.teamData.teamId)
				{
					return data;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// 結果
	/// </summary>
	public enum eResult
	{
		Win = 1,
		Lose,
		Draw,
	}
}
