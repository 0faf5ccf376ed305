using Rising;

/// <summary>
/// Api socket callback debug send chat as int.
/// </summary>
public class APISocketCallbackDebugSendChatAsInt : APISocketCallbackBase
{
	int m_num;

	private string KEY_NUMBER = "NUMBER";

	/// <summary>
	/// Starts at 0 until a reply is read.
	/// </summary>
	public APISocketCallbackDebugSendChatAsInt()
	{
		m_num = 0;
	}

	public int Num
	{
		get
		{
			return m_num;
		}

		set
		{
			m_num = value;
		}
	}

	/// <summary>
	/// ログ内容をだんぷ
	/// </summary>
	public void DumpLog()
	{
		LogHelper.Log("## APISocketCallbackDebugSendChatAsInt");
		LogHelper.Log("# num = " + m_num);
	}

	public override void GetResponse(Rising.JSONObject json)
	{
		// Reads the same NUMBER key the parameter class writes.
		m_num = json.GetInt(KEY_NUMBER);
	}
}
