/// <summary>
/// Keeps one pending string and one pending byte payload. Each Pop returns the stored value and
/// clears it, so a second Pop returns null.
/// </summary>
public class APISocketSendStash
{
	private string send;

	private byte[] sendByte;

	public void Stash(string _send)
	{
		this.send = _send;
	}

	public void Stash(byte[] _sendByte)
	{
		this.sendByte = _sendByte;
	}

	public string Pop()
	{
		string result = this.send;
		this.send = null;
		return result;
	}

	public byte[] PopByte()
	{
		byte[] result = this.sendByte;
		this.sendByte = null;
		return result;
	}
}
