/// <summary>
/// Api socket parameter guild chat.
/// </summary>
public class APISocketParameterGuildChat : APISocketParameterBase
{
	public int messageType;

	// 投稿内容
	public string comment;

	public override void SetRequest(APISocketMessage message)
	{
		// messageType is sent as a string like every int param.
		message.AddMessageParam("messageType", messageType);
		message.AddMessageParam("comment", comment);
	}
}
