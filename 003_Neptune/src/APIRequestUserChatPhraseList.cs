/*
 * Parameterless request for activity 021402 whose reply is parsed as uUserChatPhraseList.
 */
using UnityEngine;
using System;

public class APIRequestUserChatPhraseList : APIRequestBase
{
	#region APIRequestBase 实装

	public override string activityId { get { return "021402"; } }
	public override Type responseType { get { return typeof(uUserChatPhraseList); } }

	#endregion
}
