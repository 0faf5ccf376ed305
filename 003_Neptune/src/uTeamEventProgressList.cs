/*
 * Reuses the guild member progress list shape, but PostProc stores it as TeamEventProgressList.
 */
using Network;
using GameDataEnums;

/// <summary>
/// チームイベント用クエスト進捗リスト
/// </summary>
public class uTeamEventProgressList : uEventGuildMemberProgressList
{
	///	アプリ内データを更新（上書き）
	override public void PostProc (string activityId)
	{
		masterDataManager.Instance.TeamEventProgressList = this;
	}
}
