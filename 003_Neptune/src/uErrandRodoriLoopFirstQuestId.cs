/// <summary>
/// A single quest id where a loop starts; plain data, no behavior.
/// </summary>
public class uErrandRodoriLoopFirstQuestId: APIResponseBase
{
	public int firstQuestId;																			//周回する際の１番最初に回るべきクエストのID
}
