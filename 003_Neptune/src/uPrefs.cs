/*
 * Keeps server-stored preferences in a static key/value map. After an IN0201 list call,
 * APIResponsePrefsList fills the map through APIPrefs.Save, and the getters read from it. Saving a
 * value with IN0202 does not change the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIPrefs
{
	public const string GVG_GPX_OPENING = "GVG_GPX_OPENING";
	public const string GVG_GPX_HELP = "GVG_GPX_HELP";

	/// <summary>
	/// Shared by the whole process and never cleared. Save adds new keys and overwrites existing
	/// ones, so when one list holds the same key twice, the later entry wins.
	/// </summary>
	private static Dictionary<string, string> PrefsList = new Dictionary<string, string>();
	public static void Save
	(
		List<uPrefsData> _list
	)
	{
		if ( _list == null ) return;

		foreach ( var data in _list )
		{
			if ( PrefsList.ContainsKey( data.prefsKey ) )
			{
				PrefsList[data.prefsKey] = data.prefsValue;
			}
			else
			{
				PrefsList.Add( data.prefsKey, data.prefsValue );
			}
		}
	}

	public static string GetStringValue( string key )
	{
		// Returns null both for a missing key and for a key stored with a null value.
		if ( !PrefsList.ContainsKey( key ) ) return null;
		return PrefsList[key];
	}

	public static int GetIntValue( string key )
	{
		// Missing keys, null values and text that does not parse all give 0; "12" gives 12.
		if ( !PrefsList.ContainsKey( key ) ) return 0;
		if ( PrefsList[key] == null ) return 0;
		int tmp = 0;
		int.TryParse( PrefsList[key], out tmp );
		return tmp;
	}
}
//--------------------------------------------------------------------------------
//一覧取得
public class APIRequestPrefsList : APIRequestBase
{
	public List<string> keyList = new List<string>();

	public override string activityId { get { return "IN0201"; } }
	public override System.Type responseType { get { return typeof( APIResponsePrefsList ); } }
}
//--------------------------------------------------------------------------------
//保存
public class APIRequestPrefsSave : APIRequestBase
{
	public string key;
	public string value;

	public override string activityId { get { return "IN0202"; } }
	public override System.Type responseType { get { return typeof( APIResponsePrefsSave ); } }
}
//--------------------------------------------------------------------------------
//取得
public class APIResponsePrefsList : APIResponseBase
{
	public List<uPrefsData> prefsList;
	public override void PostProc( string activityId )
	{
		// Fills the static map before this response is published to masterDataManager and logged.
		APIPrefs.Save( this.prefsList );
		masterDataManager.Instance.PrefsList = this;
		masterDataManager.Instance.PrefsList.DumpLog();
	}
}

public class uPrefsData : APIResponseBase
{
	public string prefsKey;
	public string prefsValue;
}

public class APIResponsePrefsSave : APIResponseBase
{
	public int result;
	public override void PostProc( string activityId )
	{

	}
}
