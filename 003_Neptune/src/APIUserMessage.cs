/// <summary>
/// Values of the user message list request (APIRequestUserMessageList).
/// </summary>
public class APIUserMessage
{
	/// <summary>
	/// Bits of the request's type; a type of 0 asks for all of them.
	/// </summary>
	public enum CATEGORY
	{
		FRIEND = 1 << 0,
		BBS = 1 << 1,
		GUILD = 1 << 2,
		TEAM = 1 << 3,
	}
}
