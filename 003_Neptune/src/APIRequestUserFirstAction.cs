using UnityEngine;
using System;

/// <summary>
/// Reports a first-time action of the given type and maps the reply to uUserFirstAction.
/// </summary>
public class APIRequestUserFirstAction : APIRequestBase
{
	public int actionType;

	#region APIRequestBase 実装

	public override string activityId { get { return "021901"; } }
	public override Type responseType { get { return typeof(uUserFirstAction); } }

	#endregion

	/// <summary>
	/// actionType の値
	/// </summary>
	public static class ActionType
	{
		public const int GVG_INFO = 5;	// ギルドバトル (the guild top reads its first battle from type 5)
	}
}
