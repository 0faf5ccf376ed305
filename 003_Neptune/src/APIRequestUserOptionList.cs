/*
 * Request for activity 020501 that sends optionList, a string-keyed map of untyped values, and
 * reports no response type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserOptionList : APIRequestBase
{
	public Dictionary<string, object> optionList;

	#region APIRequestBase 実装

	public override string activityId { get { return "020501"; } }
	public override Type responseType { get { return null; } }

	#endregion
}
