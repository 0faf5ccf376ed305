/*
 * Base for API access objects: it holds a success flag and an error callback that Reset clears,
 * declares the success and error callback delegates, and returns false from IsValid and IsBlockUI
 * until a subclass overrides them.
 */
using UnityEngine;

/// <summary>
/// Defines basic access class for request result
/// </summary>
public class APIAccessBase
{
	public bool						isSuccessCallBack;
	protected ErrorCallback			m_callbackForError;

	public APIAccessBase()
	{
	}

	public virtual void Reset()
	{
		m_callbackForError = null;
	}

	protected void SetCallbackForSuccess()
	{
		// Reset does not clear this flag; only these setters change it.
		isSuccessCallBack = true;
	}
	protected void SetCallbackForError()
	{
		isSuccessCallBack = false;
	}
	public bool IsSuccessCallBack()
	{
 		return isSuccessCallBack;
	}

	public virtual bool IsValid()
	{
		return false;
	}
	
	public virtual bool IsBlockUI()
	{
		return false;
	}

	public delegate void ErrorCallback(APIError error);
	public delegate void SuccessCallback<T>(T response);
}
