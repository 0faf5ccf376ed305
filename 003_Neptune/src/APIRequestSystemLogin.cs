/*
 * Login request carrying OS type, model name, OS version and app version, with the reply read as
 * uLogin.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

public class APIRequestSystemLogin : APIRequestBase
{
	/// <summary>
	/// Static so the id is readable without an instance; the activityId override returns this same
	/// value.
	/// </summary>
	public static string ActivityId { get { return "000001"; } }

	public override string  activityId { get { return ActivityId; } }
    public override Type responseType { get { return typeof(uLogin); } }

	public int osType;					// 対象デバイスOS
	public string modelName;			// 端末名
	public string osVersion;			// OSバージョン
	public string appVersion;			// アプリバージョン
}
