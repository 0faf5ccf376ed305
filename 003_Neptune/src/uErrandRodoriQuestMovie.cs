/// <summary>
/// Holds one movie id and stores itself as masterDataManager.ErrandRodoriQuestMovie.
/// </summary>
public class uErrandRodoriQuestMovie : APIResponseBase
{
	public int worldMoiveId;    // ムービーID

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestMovie = this;
    }
}
