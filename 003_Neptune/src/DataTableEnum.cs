/// <summary>
/// マスターデータの区分値
/// </summary>
public static class DataTableEnum
{
	/// <summary>
	/// ジョブの表示条件 (JobData.ViewConditionType).
	/// </summary>
	public enum JobViewCondition
	{
		NONE = 0,
		ACQUIRED_IF_HELD_JOB_AVATAR,
		SHOW_AFTER_JOB_UNVEILED,
		SHOW_IF_UNVEILED_AT_AREA_CONQUEST,
		SHOW_IF_UNVEILED_AT_GUILD_BATTLE,
		ALWAYS_SHOW,
	}
}
