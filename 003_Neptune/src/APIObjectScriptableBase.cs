/*
 * Holds data received from the server and fills its public fields or properties by name from
 * loosely typed values such as lists, string-keyed dictionaries and scalars. SetField and
 * SetProperty look up the member for a key and build typed List<T> values element by element
 * through reflection. Scalars and dictionaries are converted through CovertType and
 * CovertTypeDictionary. DumpLogStr walks public fields recursively to build an indented text dump,
 * going into lists through DumpLogStrList and into APIResponseBase-derived values. Clone gives a
 * shallow copy, and the implicit bool operator lets an instance be tested for non-null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// APIのScriptableBase.
/// サーバから受け取ったデータをこのクラスが持つ.
/// クラス名はObjectと定義してありますが厳密にはobjectではありません.
/// 厳密にはList系とDictionary系.
/// </summary>
public class APIObjectScriptableBase : System.ICloneable
{
	/// <summary>
	/// パイプキーをチェンジリターンに変換するか.
	/// </summary>
	protected virtual bool ReplacePipeToLineFeed
	{
		// Returning true sends every string converted by CovertType through
		// Misc.AdjustReturnKeyWord. Subclasses override this with false to keep the raw string.
		get { return true; }
	}

	/// <summary>
	/// UpdateInstance.
	/// 初回データセットを行った時にコールする.
	/// </summary>
	protected virtual void UpdateInstance()
	{
	}

	/// <summary>
	/// Dumps the log.
	/// </summary>
	public virtual void DumpLog()
	{
	}

	/// <summary>
	/// Dumps the log store.
	/// </summary>
	/// <returns>The log store.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="deep">Deep.</param>
	private string DumpLogStr(object obj, int deep = 1)
	{
		string logStr = string.Empty;

		// Only public instance fields are dumped, so values set through SetProperty do not appear.
		// An object with no public fields, such as a string or int list element, is printed by its
		// ToString at the current indent.
		FieldInfo[] infos = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
		if (infos.Length <= 0)
		{
			logStr += GetIndent(deep) + " " + obj + "\n";
			return logStr;
		}

		foreach (var info in infos)
		{
			// Fields whose names RsReflection.IsIgnoreString flags are left out of the dump.
			if (this.IsIgnoreField(info))
			{
				continue;
			}
			object value = info.GetValue(obj);
			if (value == null)
			{
				// A null field adds no text; a warning is logged only while access logging is on,
				// and never for a field named "request".
				if (info.Name != "request")
				{
					if (APIAgent.Instance.IsAccessLog)
					{
						LogHelper.LogWarning("FieldInfo = " + info.Name + " is null, obj = " + obj);
					}
				}
			}
			else if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				// List fields print their element count, then each element dumped one and two
				// levels deeper.
				string header = GetIndent(deep) + " " + info.Name;
				logStr += DumpLogStrList(value, deep, header);
			}
			else if (value.GetType().IsSubclassOf(typeof(APIResponseBase)))
			{
				// APIResponseBase-derived values are dumped recursively inside braces; every other
				// value, dictionaries included, falls to ToString below.
				logStr += GetIndent(deep) + " " + info.Name + " = {\n";
				logStr += DumpLogStr(value, deep + 1);
				logStr += GetIndent(deep) + " }\n";
			}
			else
			{
				logStr += GetIndent(deep) + " " + info.Name + " = " + value + "\n";
			}
		}
		return logStr;
	}

	/// <summary>
	/// 対象のフィールドが無視すべきかどうか
	/// </summary>
	/// <returns><c>true</c>, if ignore field was ised, <c>false</c> otherwise.</returns>
	/// <param name="info">Info.</param>
	protected bool IsIgnoreField(FieldInfo info)
	{
		return RsReflection.IsIgnoreString (info.Name);
	}

	/// <summary>
	/// Ises the ignore property.
	/// </summary>
	/// <returns><c>true</c>, if ignore property was ised, <c>false</c> otherwise.</returns>
	/// <param name="info">Info.</param>
	protected bool IsIgnoreProperty(PropertyInfo info)
	{
		return RsReflection.IsIgnoreString (info.Name);
	}

	/// <summary>
	/// Dumps the log store.
	/// </summary>
	/// <returns>The log store.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="deep">Deep.</param>
	/// <param name="header">Header.</param>
	private string DumpLogStrList(object obj, int deep, string header)
	{
		string logStr = string.Empty;
		// The list is read through its reflected Count and indexer properties, using only the
		// first generic argument.
		Type generics = obj.GetType().GetGenericArguments()[0];
		Type type = typeof(List<>).MakeGenericType(generics);
		object newData = Convert.ChangeType(obj, type);
		PropertyInfo itemInfo = type.GetProperty ("Item");
		PropertyInfo countInfo = type.GetProperty ("Count");
		object countData = countInfo.GetValue(newData, new object[0]);
		int count = Convert.ToInt32 (countData);
		// For a field "items" with two elements at deep 1 this gives "items = 2 : [", then "[0] =
		// [" one tab in, and the element's fields two tabs in.
		logStr += header + " = " + count + " : [ \n";
		for (int i = 0; i < count; i++)
		{
			logStr += GetIndent(deep + 1) + " [" + i + "] = [\n";
			object val = itemInfo.GetValue(newData, new object[] { i });
			logStr += DumpLogStr(val, deep + 2);
			logStr += GetIndent(deep + 1) + " ]\n";
		}
		logStr += GetIndent(deep) + " ]\n";
		return logStr;
	}

	private string GetIndent(int deep)
	{
		string indent = string.Empty;
		// GetIndent(deep) yields deep - 1 tabs, so deep 1 gives "" and deep 3 gives two tabs.
		for (int i = 0; i < deep - 1; i++)
		{
			indent += "\t";
		}
		return indent;
	}

	/// <summary>
	/// Sets the property.
	/// </summary>
	/// <returns><c>true</c>, if property was set, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="data">Data.</param>
	protected bool SetProperty(string key, object data)
	{
		// The lookup ignores case, so the key "userid" matches a property UserId. A missing
		// property returns false and sets nothing.
		PropertyInfo info = this.GetType().GetProperty(key, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
		if (info == null)
		{
			return false;
		}
		// A fresh list always replaces the property value. A List<object> source converts each
		// element, and null elements are also passed to CovertType. A dictionary source adds its
		// values in enumeration order and drops the keys. Null or any other data leaves an empty
		// list.
		if (info.PropertyType.IsGenericType && info.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
		{
			List<object> data_list = data as List<object>;
			Type generics = info.PropertyType.GetGenericArguments()[0];
			Type type = typeof(List<>).MakeGenericType(generics);
			object newData = Activator.CreateInstance(type);
			MethodInfo addMethodInfo = type.GetMethod("Add");
			if (data_list != null)
			{
				foreach (object element in data_list)
				{
					object newListValue = CovertType(element, generics, key);
					addMethodInfo.Invoke(newData, new object[] { newListValue });
				}
			}
			else if (data != null && data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				// This branch needs data to be Dictionary<string, object>; other dictionary type
				// arguments fail at this cast.
				Dictionary<string, object> dictData = (Dictionary<string, object>)data;
				foreach (object dict in dictData)
				{
					KeyValuePair<string, object> pair = (KeyValuePair<string, object>)dict;
					object newDictValue = CovertType(pair.Value, generics, key);
					addMethodInfo.Invoke(newData, new object[] { newDictValue });
				}
			}
			info.SetValue(this, newData, null);
		}
		else
		{
			info.SetValue(this, CovertType(data, info.PropertyType, key), null);
		}

		return true;
	}

	/// <summary>
	/// Sets the field.
	/// </summary>
	/// <returns><c>true</c>, if field was set, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="data">Data.</param>
	protected bool SetField(string key, object data)
	{
		// The field of that exact name comes first, as the first declared match does in Unity's runtime
		// (uGuildbattleEntryInfo has selectionBattleHistory and SelectionBattleHistory).
		FieldInfo info = this.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public) ?? this.GetType().GetField(key, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
		// An unknown key returns false so the caller can tell that nothing was assigned.
		if (info == null)
		{
			return false;
		}
		if (info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(List<>))
		{
			if (data == null)
			{
				// Unlike SetProperty, null data for a list field stores null rather than an empty
				// list.
				info.SetValue (this, null);
				return true;
			}
			List<object> data_list = data as List<object>;
			Type generics = info.FieldType.GetGenericArguments()[0];
			Type type = typeof(List<>).MakeGenericType(generics);
			object newData = Activator.CreateInstance(type);
			MethodInfo addMethodInfo = type.GetMethod("Add");
			if (data_list != null)
			{
				foreach (object element in data_list)
				{
					if (element == null)
					{
						// Null elements are added as null without conversion, so element positions
						// match the source list.
						addMethodInfo.Invoke(newData, new object[]{null});
						continue;
					}
					object newListValue = CovertType(element, generics, key);
					addMethodInfo.Invoke(newData, new object[] { newListValue });
				}
			}
			else if (data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Dictionary<string, object> dictData = (Dictionary<string, object>)data;
				foreach (object dict in dictData)
				{
					KeyValuePair<string, object> pair = (KeyValuePair<string, object>)dict;
					object newDictValue = CovertType(pair.Value, generics, key);
					addMethodInfo.Invoke(newData, new object[] { newDictValue });
				}
			}
			// Dictionary input contributes only its values; the keys are lost.
			info.SetValue(this, newData);
		}
		else
		{
			// Types that CovertType does not recognize receive null here.
			info.SetValue(this, CovertType(data, info.FieldType, key));
		}
		return true;
	}

	/// <summary>
	/// Covers the type.
	/// </summary>
	/// <returns>The type.</returns>
	/// <param name="data">Data.</param>
	/// <param name="type">Type.</param>
	/// <param name="key">Key.</param>
	protected virtual object CovertType (object data, Type type, string key)
	{
		// Responseデータ
		if (type == typeof(uint))
		{
			if (data == null)
			{
				// Null becomes 0u.
				return 0u;
			}
			uint ret;
			if (uint.TryParse(Convert.ToString(data), out ret))
			{
				// The string form only decides whether the value parses; the value itself comes
				// from Convert.ToUInt32 on the original data, so "42" gives 42.
				return Convert.ToUInt32(data);
			}
			else
			{
				string tmpStr = Convert.ToString(data);
				// A boxed bool stringifies as "True" or "False", so true maps to 1u and false to
				// 0u. Any other text, such as "-1" or "abc", logs a warning and yields 0u.
				if (tmpStr == "False")
				{
					return 0u;
				}
				if (tmpStr == "True")
				{
					return 1u;
				}
				LogHelper.LogWarning("illigal type = " + type + ", key = " + key + ", data = " + data + ", tmpStr = " + tmpStr);
				return 0u;
			}
		}
		
		// Enum targets take this path too and get a boxed int rather than an enum value.
		if (type == typeof(int) || type.IsEnum)
		{
			if (data == null)
			{
				return 0;
			}
			int ret;
			if (int.TryParse(Convert.ToString(data), out ret))
			{
				return Convert.ToInt32(data);
			}
			else
			{
				string tmpStr = Convert.ToString(data);
				if (tmpStr == "False")
				{
					return 0;
				}
				if (tmpStr == "True")
				{
					return 1;
				}
				LogHelper.LogWarning("illigal type = " + type + ", key = " + key + ", data = " + data + ", tmpStr = " + tmpStr);
				return 0;
			}
		}
		
		if (type == typeof(long))
		{
			if (data == null)
			{
				return 0;
			}
			long ret;
			// Unlike the uint and int branches, there is no True/False mapping here; unparsable
			// text logs an error and yields 0.
			if (long.TryParse(Convert.ToString(data), out ret))
			{
				return Convert.ToInt64(data);
			}
			else
			{
				LogHelper.LogError("illigal type = " + type + ", key = " + key + ", data = " + data);
				return 0;
			}
		}
		
		if (type == typeof(string))
		{
			// Null becomes an empty string, so string members never receive null from this method.
			return data != null ? (this.ReplacePipeToLineFeed ? Misc.AdjustReturnKeyWord(Convert.ToString(data)) : Convert.ToString(data)) : string.Empty;
		}
		
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
		{
			// Dictionaries are built separately, because the source may be a string, a list or a
			// dictionary of another shape.
			return this.CovertTypeDictionary(data, type);
		}
		
		// Double targets also get a float, parsed with float.TryParse; null gives 0f.
		if (type == typeof(float) || type == typeof(double))
		{
			if (data == null)
			{
				return 0f;
			}
			float ret;
			if (float.TryParse(Convert.ToString(data), out ret))
			{
				return Convert.ToSingle(data);
			}
			else
			{
				LogHelper.LogError("illigal type = " + type + ", key = " + key + ", data = " + data);
				return 0f;
			}
		}
		
		if (type == typeof(bool))
		{
			if (data == null)
			{
				return false;
			}
			int ret;
			if (int.TryParse(Convert.ToString(data), out ret))
			{
				// Numeric text is true only when greater than zero: "2" gives true, while "0" and
				// "-1" give false.
				return Convert.ToInt32(data) > 0 ? true : false;
			}
			else
			{
				string tmpStr = Convert.ToString(data);
				if (tmpStr == "False")
				{
					return false;
				}
				if (tmpStr == "True")
				{
					return true;
				}
				LogHelper.LogWarning("illigal type = " + type + ", key = " + key + ", data = " + data + ", tmpStr = " + tmpStr);
				return false;
			}
		}

		// Any other type, such as a nested class, gets null and is left to overriding subclasses.
		return null;
	}

	/// <summary>
	/// Covers the type dictionary.
	/// </summary>
	/// <returns>The type dictionary.</returns>
	/// <param name="data">Data.</param>
	/// <param name="type">Type.</param>
	private object CovertTypeDictionary(object data, Type type)
	{
		Type keyType = type.GetGenericArguments()[0];
		Type valueType = type.GetGenericArguments()[1];
		if (data == null)
		{
			// Null input gives an empty dictionary of the requested type rather than null.
			return Activator.CreateInstance(type);
		}
		// data is not null here, so GetType is safe.
		Type dataType = data.GetType();
		
		// A string can never be cast to a dictionary, so for <string,string> or <string,object>
		// targets this branch always returns a new empty dictionary.
		if (dataType == typeof(string))
		{
			if (keyType == typeof(string) && valueType == typeof(string))
			{
				return data as Dictionary<string, string> ?? new Dictionary<string, string>();
			}
			else if (keyType == typeof(string) && valueType == typeof(object))
			{
				return data as Dictionary<string, object> ?? new Dictionary<string, object>();
			}
		}
		else if (dataType.GetGenericTypeDefinition() == typeof(List<>))
		{
			List<object> dataList = data as List<object>;
			// An empty list, which the server may send in place of an empty object, maps to an
			// empty dictionary. A non-empty list also ends at the empty dictionary below.
			if (dataList.Count == 0)
			{
				Type newType = typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
				return Activator.CreateInstance(newType);
			}
		}
		else if (dataType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
		{
			Type inputKeyType = dataType.GetGenericArguments()[0];
			Type inputValueType = dataType.GetGenericArguments()[1];
			if (keyType == inputKeyType && valueType == inputValueType)
			{
				Type newType = typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
				// Key and value types must match exactly for the copy; any other combination falls
				// through to the empty dictionary of the requested types below.
				return Activator.CreateInstance(newType, data);
			}
		}
		else
		{
			// 何もしない
		}
		// Any input not handled above yields an empty dictionary of the requested type.
		return Activator.CreateInstance(type);
	}

	public virtual object Clone()
	{
		// MemberwiseClone is shallow, so lists and dictionaries are shared between the clone and
		// the original.
		APIObjectScriptableBase clone = (APIObjectScriptableBase)this.MemberwiseClone();
		return clone;
	}

	public static implicit operator bool(APIObjectScriptableBase _obj)
	{
		// Any non-null reference is true, so "if (obj)" works as a null check. ReferenceEquals
		// compares identity directly without going through this bool conversion.
		return (object.ReferenceEquals(_obj, null) == false);
	}
}
