/// <summary>
/// Api socket parameter guild chat list.
/// </summary>
public class APISocketParameterGuildChatList : APISocketParameterBase
{
	// 取る一番後ろのteamBbsId
	public int teamBbsId;

	// 上限
	public int limit;

	// 1:新規ユーザー+指定ID以降 2:指定ID以降
	public int type;

	public override void SetRequest(APISocketMessage message)
	{
		// teamBbsId and type steer which posts come back; see the type values above.
		message.AddMessageParam("teamBbsId", teamBbsId);
		message.AddMessageParam("limit", limit);
		message.AddMessageParam("type", type);
	}
}
