/// <summary>
/// One user entry: total and challenging or challenged win, loss and draw counts, current and max
/// rank, point, listExcluded value, ranking number, profile, flgCpu value and leader equipment; the
/// fields largely match the entaku entry.
/// </summary>
public class uBattleTowerUserListData : APIResponseBase
{
	public int battleTowerUserStatusId { get; set; }

	public int userId { get; set; }

	public int win { get; set; }

	public int lose { get; set; }

	public int draw { get; set; }

	public int challengingWin { get; set; }

	public int challengingLose { get; set; }

	public int challengingDraw { get; set; }

	public int challengedWin { get; set; }

	public int challengedLose { get; set; }

	public int challengedDraw { get; set; }

	public int maxRank { get; set; }

	public int rank { get; set; }

	public int listExcluded { get; set; }

	public int point { get; set; }

	public uUserStatusData userData { get; set; }

	public int rankingNum { get; set; }

	public int flgCpu;
	public leaderEquipmentData leaderEquipment;
}
