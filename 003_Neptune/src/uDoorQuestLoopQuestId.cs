/// <summary>
/// A pair of quest ids bounding a loop, filled as plain data with no logic.
/// </summary>
public class uDoorQuestLoopQuestId : APIResponseBase
{
	public int firstQuestId;																			//周回する際の１番最初に回るべきクエストのID
	public int lastQuestId;																				//周回する際の１番最後に回るべきクエストのID
}
