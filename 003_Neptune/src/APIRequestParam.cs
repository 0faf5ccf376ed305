/*
 * Builds a request's parameters as a map from key to ready-made JSON value text.
 * AddRequestParam(string, object) sorts a value by its runtime type and forwards it to a typed
 * overload. Nested requests and responses get their own parameter sets, serialized with MiniJSON.
 * GetString then joins the entries into the body of a JSON object without its braces. A key can be
 * added once until Clear, because AddToParam uses Dictionary.Add.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIRequestParam
{
	/// <summary>
	/// Values are stored already encoded: an int 5 is stored as the text 5, and a string is stored
	/// as its encoded form inside double quotes.
	/// </summary>
	public Dictionary<string, string> m_Param;

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// method
	////////////////////////////////////////////////////////////////////////////////////////////////
	public APIRequestParam(){ m_Param = new Dictionary<string, string>(); }

	public void Clear()
	{
		m_Param.Clear();
	}

	public void AddRequestParam(string key, object data)
	{
		// Null values and the four reserved keys are dropped. So activityId, responseType,
		// isForceRetry and isAlwaysSuccess never reach the payload, even when a reflection walk
		// hands them in.
		if ( data == null ) { return; }
		if ( key == "responseType" || key == "activityId" ) { return; }
		if ( key == "isForceRetry" ) { return; }
		if ( key == "isAlwaysSuccess" ) { return; }

		// Types are compared exactly, so a subclass of List<object> or Dictionary<string, object>
		// misses those branches and falls to the later checks. A bool becomes 1 or 0. Float and
		// double go through the float overload with precision 0, so MiniJSON formats them.
		System.Type type = data.GetType();
		if ( type == typeof(uint)) {
			uint w = System.Convert.ToUInt32(data);
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(int) ) {
			int w = System.Convert.ToInt32(data);
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(bool) ) {
			bool w = (bool)data;
			AddRequestParam(key, w ? 1 : 0);
		}
		else
		if ( type == typeof(System.String) ) {
			System.String w = data as System.String;
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(float) || type == typeof(double) ) {
			float w = System.Convert.ToSingle(data);
			AddRequestParam(key, w, 0);
		}
		else
		if ( type == typeof(int[]) ) {
			int[] w = data as int[];
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(int[][]) ) {
			int[][] w = data as int[][];
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(List<object>) ) {
			List<object> w = data as List<object>;
			AddRequestParam(key, w);
		}
		else
		if ( type == typeof(Dictionary<string, object>) ) {
			if ( data != null ) {
				Dictionary<string, object> w = data as Dictionary<string, object>;
				AddRequestParam(key, w);
			}
		}
		else
		if ( RsReflection.IsTypeList(type) ) {
			System.Type elementType = RsReflection.GetTypeListElement(type);
			if ( elementType == typeof(int) ) {
				int[] w = RsReflection.ToListIntArray(data);
				AddRequestParam(key, w);
			}
			else
			if ( elementType == typeof(System.String) ) {
				string[] w = RsReflection.ToListStringArray(data);
				AddRequestParam(key, w);
			}
			else
			if ( elementType.IsSubclassOf(typeof(APIRequestBase)) ) {
				List<APIRequestBase> w = RsReflection.ToListClass<APIRequestBase>(data);
				AddRequestParam(key, w);
			}
			else
			if ( elementType.IsSubclassOf(typeof(APIResponseBase)) ) {
				List<APIResponseBase> w = RsReflection.ToListClass<APIResponseBase>(data);
				AddRequestParam(key, w);
			}
			else
			{
				LogHelper.LogError("illigal Type = " + elementType + ", key = " + key);
			}
		}
		else
		if ( type.IsSubclassOf(typeof(APIRequestBase)) ) {
			AddRequestParam(key, data as APIRequestBase);
		}
		else
		if ( type.IsSubclassOf(typeof(APIResponseBase)) ) {
			AddRequestParam(key, data as APIResponseBase);
		}
		else
		if ( type.IsValueType ) {
				int w = System.Convert.ToInt32(data);
				AddRequestParam(key, w);
		} else {
			// A reference type that matches none of the branches is only logged and leaves no
			// entry.
			LogHelper.LogWarning("not found = " + key + ", data = " + data);
		}
	}

	public void AddRequestParam(string key, APIRequestBase request)
	{
		// The nested request fills a separate parameter set, which is serialized with every
		// backslash-quote pair then stripped. Inner quoted values lose their quotes and inner
		// numbers become strings: an inner string ab and int 5 end up as {"name":"ab","n":"5"}.
		APIRequestParam param = new APIRequestParam();
		request.SetRequest(param);
		//
		string w = MiniJSON.Json.Serialize(param.m_Param);
		w = w.Replace("\\\"", string.Empty);
		AddToParam(key, w);
	}
	public void AddRequestParam(string key, APIResponseBase response)
	{
        // RsReflection.ToDict turns the response into a dictionary, which is serialized and
        // stripped of backslash-quote pairs in the same way.
        Dictionary<string, object> dict = RsReflection.ToDict(response);
		string nest = MiniJSON.Json.Serialize(dict);
		nest = nest.Replace("\\\"", string.Empty);
		//
		AddToParam(key, nest);
	}
	public void AddRequestParam(string key, List<APIResponseBase> requests)
	{
		// Each element fills its own set through APIResponseBase.SetRequest. That writes public
		// properties, or public fields when none apply. The result is a JSON array of objects.
		List<Dictionary<string, string>> paramList = new List<Dictionary<string, string>>();
		foreach ( APIResponseBase request in requests ) {
			APIRequestParam param = new APIRequestParam();
			request.SetRequest(param);
			paramList.Add(param.m_Param);
		}
		//
		string w = MiniJSON.Json.Serialize(paramList);
		w = w.Replace("\\\"", string.Empty);
		//
		AddToParam(key, w);
	}

	public void AddRequestParam(string key, List<APIRequestBase> requests)
	{
		List<Dictionary<string, string>> paramList = new List<Dictionary<string, string>>();
		foreach ( APIRequestBase request in requests ) {
			APIRequestParam param = new APIRequestParam();
			request.SetRequest(param);
			paramList.Add(param.m_Param);
		}

		string w = MiniJSON.Json.Serialize(paramList);
		w = w.Replace("\\\"", string.Empty);
		//
		AddToParam(key, w);
	}
	public void AddRequestParam(string key, string strValue)
	{
		// A null string adds nothing. Otherwise the encoded text is wrapped in double quotes, so
		// it sits in the map as a JSON string.
		if ( strValue == null ) { return; }
		strValue = StringConversion.EncodeForJsonString(strValue);
		//
		AddToParam(key, "\"" + strValue + "\"");
	}
	public void AddRequestParam(string key, uint? val)
	{
		// The nullable overloads add nothing when the value is absent. An int goes through the
		// int? overload and a uint through the uint? one.
		if ( !val.HasValue ) { return; }
		//
		AddToParam(key, MiniJSON.Json.Serialize(val));
	}
	public void AddRequestParam(string key, int? val)
	{
		if ( !val.HasValue ) { return; }
		//
		AddToParam(key, MiniJSON.Json.Serialize(val));
	}

	/// <summary>
	/// With prec 2, 1.5f is written as 1.50; string.Format uses the invariant culture, so the decimal
	/// separator is always a period.
	/// </summary>
	public void AddRequestParam(string key, float val, int prec)
	{
		// A positive precision fixes the number of decimal places. Zero or a negative value leaves
		// the formatting to MiniJSON.
		if ( 0 < prec ) {
			string csFormat = "{0:F" + prec + "}";
			AddToParam(key, string.Format(System.Globalization.CultureInfo.InvariantCulture, csFormat, val));
		} else {
			AddToParam(key, MiniJSON.Json.Serialize(val));
		}
	}

	public void AddRequestParam(string key, int[] aVal)
	{
		AddToParam(key, MiniJSON.Json.Serialize(aVal));
	}
	
	public void AddRequestParam(string key, string[] aVal)
	{
		AddToParam(key, MiniJSON.Json.Serialize(aVal));
	}

	public void AddRequestParam(string key, int[][] aaVal)
	{
		AddToParam(key, MiniJSON.Json.Serialize(aaVal));
	}
	public void AddRequestParam(string key, List<object> val)
	{
		AddToParam(key, MiniJSON.Json.Serialize(val));
	}

	public void AddRequestParam(string key, Dictionary<string, object> val)
	{
		if ( val == null ) { return; }
		AddToParam(key, MiniJSON.Json.Serialize(val));
	}

	private void AddToParam(string key, string value)
	{
		// Dictionary.Add throws ArgumentException for a key already present, so adding the same
		// key twice needs a Clear in between.
		m_Param.Add(key, value);
	}

	public string GetString()
	{
		return GetString(m_Param);
	}
	public static string GetString(Dictionary<string, string> dict)
	{
		// Writes each entry as "key":value followed by a comma, then drops the final comma. For
		// {a: "1", b: "\"x\""} the result is "a":1,"b":"x". Keys are not escaped, and an empty map
		// gives an empty string.
		string result = string.Empty;

		foreach( KeyValuePair<string, string> set in dict ){
			string param = "\"" + set.Key + "\":" + set.Value + ",";
			result += param;
		}

		if ( 0 < result.Length ) {
			result = result.Substring(0, result.Length -1);
		}
		
		return result;
	}
}
