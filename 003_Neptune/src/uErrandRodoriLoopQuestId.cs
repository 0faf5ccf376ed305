/// <summary>
/// First and last quest ids of the loop; plain data only.
/// </summary>
public class uErrandRodoriLoopQuestId : APIResponseBase
{
	public int firstQuestId;																			//周回する際の１番最初に回るべきクエストのID
	public int lastQuestId;																				//周回する際の１番最後に回るべきクエストのID
}
