using System.Collections.Generic;

/// <summary>
/// 端末に文字列で保存するデータの基底. Values are pushed into one tab-separated string and popped
/// back in the same order.
/// </summary>
public abstract class LocalBaseData
{
	private const char kSeparator = '\t';

	protected string m_oStrData = string.Empty;
	private Queue<string> m_oWork = new Queue<string>();
	private List<string> m_oPushed = new List<string>();

	public abstract bool LoadDataString(string strData);

	public abstract string GetDataString();

	protected void ResetWork()
	{
		m_oStrData = string.Empty;
		m_oWork.Clear();
		m_oPushed.Clear();
	}

	protected void SetStringData(string strData)
	{
		ResetWork();
		m_oStrData = strData;
		if (!string.IsNullOrEmpty(strData))
		{
			foreach (string value in strData.Split(kSeparator))
			{
				m_oWork.Enqueue(value);
			}
		}
	}

	protected void PushData(string value)
	{
		m_oPushed.Add(value);
		m_oStrData = string.Join(kSeparator.ToString(), m_oPushed);
	}

	protected void PushData(int value)
	{
		PushData(value.ToString());
	}

	/// <summary>
	/// An empty string once every value has been read.
	/// </summary>
	protected string PopString()
	{
		return m_oWork.Count > 0 ? m_oWork.Dequeue() : string.Empty;
	}

	protected int PopInt()
	{
		int value;
		int.TryParse(PopString(), out value);
		return value;
	}
}
