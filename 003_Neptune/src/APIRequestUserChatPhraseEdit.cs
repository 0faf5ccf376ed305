/*
 * Request for activity 021403 that carries a setPhrasesList of untyped items and reports no
 * response type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserChatPhraseEdit : APIRequestBase
{
	#region APIRequestBase 实装

	public override string activityId { get { return "021403"; } }
	public override Type responseType { get { return null; } }

	#endregion

	public List<object> setPhrasesList;
}
