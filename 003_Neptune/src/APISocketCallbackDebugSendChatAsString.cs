using System.Text;
using Rising;

/// <summary>
/// Api socket callback debug send chat as string.
/// </summary>
public class APISocketCallbackDebugSendChatAsString : APISocketCallbackBase
{
	private const string KEY_TEXT = "TEXT";

	private string m_text;


	public APISocketCallbackDebugSendChatAsString()
	{
		// Empty until a reply is read.
		m_text = string.Empty;
	}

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

	/// <summary>
	/// ログ内容をだんぷ
	/// </summary>
	public void DumpLog()
	{
		LogHelper.Log("## APISocketCallbackDebugSendChatAsString");
		LogHelper.Log("# text = " + m_text);
	}

	public override void GetResponse(Rising.JSONObject json)
	{
		// Reads the same TEXT key the parameter class writes.
		m_text = json.GetString(KEY_TEXT);
	}
}
