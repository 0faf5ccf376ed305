/// <summary>
/// Api socket parameter guild chat del.
/// </summary>
public class APISocketParameterGuildChatDel : APISocketParameterBase
{
	/// <summary>
	/// ギルドのチームBBSId。0指定でギルドチャット削除
	/// </summary>
	public int teamBbsId;

	public override void SetRequest(APISocketMessage message)
	{
		// Sending 0 deletes the guild chat itself rather than a single post.
		message.AddMessageParam("teamBbsId", teamBbsId);
	}
}
