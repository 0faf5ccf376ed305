/// <summary>
/// Api socket parameter debug send chat as string.
/// </summary>
public class APISocketParameterDebugSendChatAsString : APISocketParameterBase
{
	private const string KEY_TEXT = "TEXT";

	private string m_text;
	public string text;

	public string Text
	{
		get
		{
			return m_text;
		}

		set
		{
			m_text = value;
		}
	}

	public override void SetRequest(APISocketMessage message)
	{
		// Sends Text, not the public text field, so only values set through Text go out.
		message.AddMessageParam(KEY_TEXT, m_text);
	}
}
