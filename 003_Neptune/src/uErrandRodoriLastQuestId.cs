/// <summary>
/// A pair of last-episode quest ids, one normal and one extra.
/// </summary>
public class uErrandRodoriLastQuestId : APIResponseBase
{
	public int normalQuestId; //通常の最終話クエストID
	public int extraQuestId;  //エクストラの最終話クエストID
}
