using System;
using System.Collections.Generic;

/// <summary>
/// 通信エラーダイアログの管理. errorCount counts the network errors since the last success; the
/// answer of the open error dialog also goes to each callback added while it was open.
/// </summary>
public class CommunicationErrorManager : RsSingleton<CommunicationErrorManager>
{
	public enum APIERROR_TYPE
	{
		SEVER_ERROR,
		NETWORK_ERROR_1ST,
		NETWORK_ERROR_2ND,
		SOCKET_ERROR,
	}

	public int errorCount;

	private List<Action<int>> addedCallbacks = new List<Action<int>>();

	public void ResetErrorCount()
	{
		errorCount = 0;
	}

	public void APIError(UIDialog.CommandType type, string title, string body, Action<int> callback, APIERROR_TYPE errorType, bool isRetry = false)
	{
		Action<int> answer = delegate(int value)
		{
			var added = new List<Action<int>>(addedCallbacks);
			addedCallbacks.Clear();
			if (callback != null)
			{
				callback(value);
			}
			foreach (Action<int> act in added)
			{
				act(value);
			}
		};
		switch (errorType)
		{
			case APIERROR_TYPE.NETWORK_ERROR_1ST:
				errorCount++;
				UIDialogMsg.ShowDialogNetworkError1st(answer);
				break;
			case APIERROR_TYPE.NETWORK_ERROR_2ND:
				errorCount++;
				UIDialogMsg.ShowDialogNetworkError2nd(answer);
				break;
			case APIERROR_TYPE.SEVER_ERROR:
				UIDialogMsg.ShowDialogServerError(title, body, answer);
				break;
			default:
				UIDialogMsg.ShowDialog(title, body, type, answer);
				break;
		}
	}

	/// <summary>
	/// callback gets the answer of the error dialog that is open now.
	/// </summary>
	public void APIErrorAdd(Action<int> callback)
	{
		addedCallbacks.Add(callback);
	}
}
