/// <summary>
/// Api socket parameter debug send chat as int.
/// </summary>
public class APISocketParameterDebugSendChatAsInt : APISocketParameterBase
{
	public int number;

	private string KEY_NUMBER = "NUMBER";

	public override void SetRequest(APISocketMessage message)
	{
		// The key must match the one the Int callback reads back.
		message.AddMessageParam(KEY_NUMBER, number);
	}
}
