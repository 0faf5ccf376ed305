/// <summary>
/// One timeline entry: who acted and when, the message, action type and greet flag.
/// </summary>
public class uBattleTowerTimeLineData : APIResponseBase
{
	public int userId;
	public string createTime;
	public string nickname;
	public string message;
	public int battleTowerActionHistoryId;
	public int actionType;
	public bool isGreet;
}
