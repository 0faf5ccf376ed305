/// <summary>
/// Holds the delegates registered for one request id: a completion delegate plus either a close or
/// an error delegate, depending on the constructor. CallBack invokes the completion delegate
/// without a null check. The close and error calls do nothing when their delegate is unset.
/// </summary>
public class APISocketCallBack
{
	private APISocket.APISocketCallbackComplete m_callback;

	private APISocket.APISocketCallbackClose m_callback_close;

	private APISocket.APISocketCallbackError m_callback_error;

	public APISocketCallBack(APISocket.APISocketCallbackComplete callback, APISocket.APISocketCallbackClose callback_close)
	{
		this.m_callback = callback;
		this.m_callback_close = callback_close;
	}

	public APISocketCallBack(APISocket.APISocketCallbackComplete callback, APISocket.APISocketCallbackError callback_error)
	{
		this.m_callback = callback;
		this.m_callback_error = callback_error;
	}

	public void CallBack(object obj = null)
	{
		this.m_callback(obj);
	}

	public void CallBackClose()
	{
		if (this.m_callback_close != null)
		{
			this.m_callback_close();
		}
	}

	public void CallBackError(APISocketErrorParam error)
	{
		if (this.m_callback_error != null)
		{
			this.m_callback_error(error);
		}
	}
}
