/*
 * An exception carrying only a message; APISocket.SendWithTimeOut builds one to log a request
 * timeout.
 */
using System;

public class SocketTimeoutException : Exception
{
	public SocketTimeoutException(string _mess) : base(_mess)
	{
	}
}
