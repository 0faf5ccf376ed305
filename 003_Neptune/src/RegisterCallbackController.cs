using UnityEngine;

/// <summary>
/// Handlers that hear every log message. Initialize drops all that were added before.
/// </summary>
public static class RegisterCallbackController
{
	private static Application.LogCallback callbacks;

	private static bool isHooked;

	public static void Initialize()
	{
		callbacks = null;
		if (!isHooked)
		{
			Application.logMessageReceived += OnLogMessage;
			isHooked = true;
		}
	}

	public static void Add(Application.LogCallback callback)
	{
		callbacks += callback;
	}

	private static void OnLogMessage(string condition, string stackTrace, LogType type)
	{
		if (callbacks != null)
		{
			callbacks(condition, stackTrace, type);
		}
	}
}
