/// <summary>
/// Talk event ids and statuses of masterDataManager.Get/SetTalkEventStatus.
/// </summary>
public class TstTalkEventData
{
	/// <summary>
	/// The talk event id; UIScreenRaidTop reads the raid boss one as 1.
	/// </summary>
	public enum TYPE
	{
		RAIDBOSS = 1,
	}

	/// <summary>
	/// The status set; 1 makes UIScreenRaidTop load the event talk.
	/// </summary>
	public enum EVENT
	{
		RAIDBOSS_CPU_BATTLE_FIRST_ATTACK = 1,
	}
}
