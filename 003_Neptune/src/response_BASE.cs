/*
 * Fills response objects from JSON-decoded dictionaries by reflection. CreateInstanceMethod
 * creates the type with Activator and passes the dictionary to GetResponse. For each key,
 * GetResponse sets the field of that name or, failing that, the property, after CovertType
 * converts the value to the member's type. Nested response_BASE types are filled the same way
 * recursively, lists element by element, and dictionaries through CovertTypeDictionary. Keys with
 * no matching member are skipped, and subclasses can override UpdateInstance to finish the object
 * once all keys are set.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Serializable]
public class response_BASE : ICloneable
{
	public string name;

	public static T CreateInstance<T>(Dictionary<string, object> dic = null) where T : response_BASE
	{
		return CreateInstanceMethod(typeof(T), dic) as T;
	}

	public static response_BASE CreateInstance(Type _type, Dictionary<string, object> dic = null)
	{
		return CreateInstanceMethod(_type, dic);
	}

	/// <summary>
	/// A key that names both a field and a property sets only the field. UpdateInstance runs even
	/// when dic is null.
	/// </summary>
	public void GetResponse(Dictionary<string, object> dic)
	{
		if (dic != null)
		{
			using (Dictionary<string, object>.KeyCollection.Enumerator enumerator = dic.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					if (!this.SetField(current, dic[current]))
					{
						this.SetProperty(current, dic[current]);
					}
				}
			}
		}
		this.UpdateInstance();
	}

	public static T CreateInstanceMethod<T>(Dictionary<string, object> dic = null) where T : response_BASE
	{
		return CreateInstanceMethod(typeof(T), dic) as T;
	}

	public static response_BASE CreateInstanceMethod(Type _type, Dictionary<string, object> dic = null)
	{
		// _type must derive from response_BASE and have a public parameterless constructor.
		response_BASE response = Activator.CreateInstance(_type) as response_BASE;
		if (dic != null)
		{
			response.GetResponse(dic);
		}
		return response;
	}

	protected virtual void UpdateInstance()
	{
	}

	public override string ToString()
	{
		// Lists only public readable properties, joined by "@"; the public fields that the
		// subclasses use do not appear. A string or value-type property gives "Name : value", and
		// other properties give a "### Name ###" tag with their kind.
		return string.Join("@", (from c in base.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
		where c.CanRead
		select (c.PropertyType == typeof(string) || !c.PropertyType.IsClass) ? string.Format("{0} : {1}", c.Name, c.GetValue(this, null)) : ((!c.PropertyType.IsGenericType || c.PropertyType.GetGenericTypeDefinition() != typeof(List<>)) ? ((!(c.PropertyType == typeof(Dictionary<string, object>))) ? string.Format("### {0} ### class " + c.PropertyType + "@{1}", c.Name, c.GetValue(this, null)) : string.Format("### {0} ### dictionary@{1}", c.Name, c.GetValue(this, null))) : string.Format("### {0} ### list@{1}", c.Name, c.GetValue(this, null)))).ToArray<string>());
	}

	public virtual void DumpLog()
	{
	}

	private bool SetProperty(string key, object data)
	{
		PropertyInfo property = base.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (property == null)
		{
			return false;
		}
		// A JSON array fills a new List<T> element by element. A dictionary contributes its values
		// in enumeration order, with the keys dropped. Any other data, null included, leaves an
		// empty list.
		if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
		{
			List<object> items = data as List<object>;
			Type type = property.PropertyType.GetGenericArguments()[0];
			Type listType = typeof(List<>).MakeGenericType(new Type[]
			{
				type
			});
			object newList = Activator.CreateInstance(listType);
			MethodInfo method = listType.GetMethod("Add");
			if (items != null)
			{
				foreach (object current in items)
				{
					object parameter = this.CovertType(current, type, key);
					method.Invoke(newList, new object[]
					{
						parameter
					});
				}
			}
			else if (data != null && data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(Dictionary<, >))
			{
				Dictionary<string, object> entries = (Dictionary<string, object>)data;
				using (Dictionary<string, object>.Enumerator enumerator = entries.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<string, object> pair = enumerator.Current;
						object parameter = this.CovertType(pair.Value, type, key);
						method.Invoke(newList, new object[]
						{
							parameter
						});
					}
				}
			}
			property.SetValue(this, newList, null);
		}
		else
		{
			property.SetValue(this, this.CovertType(data, property.PropertyType, key), null);
		}
		return true;
	}

	private bool SetField(string key, object data)
	{
		FieldInfo field = base.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (field == null)
		{
			return false;
		}
		if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
		{
			// Unlike SetProperty, a null value leaves a list field null rather than empty.
			if (data == null)
			{
				field.SetValue(this, null);
				return true;
			}
			List<object> items = data as List<object>;
			Type type = field.FieldType.GetGenericArguments()[0];
			Type listType = typeof(List<>).MakeGenericType(new Type[]
			{
				type
			});
			object newList = Activator.CreateInstance(listType);
			MethodInfo method = listType.GetMethod("Add");
			if (items != null)
			{
				foreach (object current in items)
				{
					object parameter = this.CovertType(current, type, key);
					method.Invoke(newList, new object[]
					{
						parameter
					});
				}
			}
			else if (data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(Dictionary<, >))
			{
				Dictionary<string, object> entries = (Dictionary<string, object>)data;
				using (Dictionary<string, object>.Enumerator enumerator = entries.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<string, object> pair = enumerator.Current;
						object parameter = this.CovertType(pair.Value, type, key);
						method.Invoke(newList, new object[]
						{
							parameter
						});
					}
				}
			}
			field.SetValue(this, newList);
		}
		else
		{
			field.SetValue(this, this.CovertType(data, field.FieldType, key));
		}
		return true;
	}

	/// <summary>
	/// The checks run in this order because string and Dictionary are classes and would otherwise
	/// reach the IsClass branch. uint is tested before int.
	/// </summary>
	private object CovertType(object data, Type type, string key)
	{
		if (type == typeof(uint))
		{
			if (data == null)
			{
				return 0u;
			}
			uint uintValue;
			// Parses the text form but converts the original value. Booleans arrive as "True" or
			// "False" and become 1 or 0. Anything else, such as "-1", logs a warning and gives 0.
			if (uint.TryParse(Convert.ToString(data), out uintValue))
			{
				return Convert.ToUInt32(data);
			}
			string dataString = Convert.ToString(data);
			if (dataString == "False")
			{
				return 0u;
			}
			if (dataString == "True")
			{
				return 1u;
			}
			LogHelper.LogWarning(string.Concat(new object[]
			{
				"illigal type = ",
				type,
				", key = ",
				key,
				", data = ",
				data,
				", tmpStr = ",
				dataString
			}));
			return 0u;
		}
		else if (type == typeof(int) || type.IsEnum)
		{
			if (data == null)
			{
				return 0;
			}
			int intValue;
			if (int.TryParse(Convert.ToString(data), out intValue))
			{
				return Convert.ToInt32(data);
			}
			string dataString = Convert.ToString(data);
			if (dataString == "False")
			{
				return 0;
			}
			if (dataString == "True")
			{
				return 1;
			}
			LogHelper.LogWarning(string.Concat(new object[]
			{
				"illigal type = ",
				type,
				", key = ",
				key,
				", data = ",
				data,
				", tmpStr = ",
				dataString
			}));
			return 0;
		}
		else if (type == typeof(long))
		{
			if (data == null)
			{
				return 0L;
			}
			long longValue;
			// There is no boolean form here: "2.5" fails to parse, logs an error and gives 0.
			if (long.TryParse(Convert.ToString(data), out longValue))
			{
				return Convert.ToInt64(data);
			}
			LogHelper.LogError(string.Concat(new object[]
			{
				"illigal type = ",
				type,
				", key = ",
				key,
				", data = ",
				data
			}));
			return 0L;
		}
		else if (type == typeof(string))
		{
			return (data == null) ? string.Empty : Misc.AdjustReturnKeyWord(Convert.ToString(data));
		}
		else
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<, >))
			{
				return this.CovertTypeDictionary(data, type);
			}
			if (type == typeof(float) || type == typeof(double))
			{
				if (data == null)
				{
					return 0f;
				}
				float floatValue;
				if (float.TryParse(Convert.ToString(data), out floatValue))
				{
					return Convert.ToSingle(data);
				}
				LogHelper.LogError(string.Concat(new object[]
				{
					"illigal type = ",
					type,
					", key = ",
					key,
					", data = ",
					data
				}));
				return 0f;
			}
			else
			{
				if (type.IsSubclassOf(typeof(response_BASE)))
				{
					// A nested response is created empty and filled through GetResponse. Data that
					// is not a dictionary reaches GetResponse as null, so only UpdateInstance
					// runs.
					if (data == null)
					{
						return null;
					}
					object instance = response_BASE.CreateInstanceMethod(type, null);
					MethodInfo method = typeof(response_BASE).GetMethod("GetResponse");
					method.Invoke(instance, new object[]
					{
						data as Dictionary<string, object>
					});
					return instance;
				}
				else if (type.IsClass)
				{
					// Other classes get a new instance from their parameterless constructor, and
					// the data is dropped.
					return type.InvokeMember(null, BindingFlags.CreateInstance, null, null, new object[0]);
				}
				else if (type == typeof(bool))
				{
					if (data == null)
					{
						return false;
					}
					int boolNumber;
					// Integers count as true when above 0, so 2 gives true and 0 gives false.
					// "True" and "False" also work; anything else warns and gives false.
					if (int.TryParse(Convert.ToString(data), out boolNumber))
					{
						return Convert.ToInt32(data) > 0;
					}
					string dataString = Convert.ToString(data);
					if (dataString == "False")
					{
						return false;
					}
					if (dataString == "True")
					{
						return true;
					}
					LogHelper.LogWarning(string.Concat(new object[]
					{
						"illigal type = ",
						type,
						", key = ",
						key,
						", data = ",
						data,
						", tmpStr = ",
						dataString
					}));
					return false;
				}
				else
				{
					// Remaining value types get the decoded value unchanged.
					return data;
				}
			}
		}
	}

	private object CovertTypeDictionary(object data, Type type)
	{
		// Every path returns a dictionary, and it is empty unless the data can be copied.
		Type keyType = type.GetGenericArguments()[0];
		Type valueType = type.GetGenericArguments()[1];
		if (data == null)
		{
			return Activator.CreateInstance(type);
		}
		Type dataType = data.GetType();
		// A string cannot be read as a map, so an empty dictionary is returned for the two
		// supported type pairs. Other type pairs reach the empty default at the end.
		if (dataType == typeof(string))
		{
			if (keyType == typeof(string) && valueType == typeof(string))
			{
				return new Dictionary<string, string>();
			}
			if (keyType == typeof(string) && valueType == typeof(object))
			{
				return new Dictionary<string, object>();
			}
		}
		else if (dataType.GetGenericTypeDefinition() == typeof(List<>))
		{
			List<object> items = data as List<object>;
			// An empty JSON array stands for an empty map; a non-empty array falls through to an
			// empty dictionary of the requested types.
			if (items.Count == 0)
			{
				Type dictionaryType = typeof(Dictionary<, >).MakeGenericType(new Type[]
				{
					keyType,
					valueType
				});
				return Activator.CreateInstance(dictionaryType);
			}
		}
		else if (dataType.GetGenericTypeDefinition() == typeof(Dictionary<, >))
		{
			Type dataKeyType = dataType.GetGenericArguments()[0];
			Type dataValueType = dataType.GetGenericArguments()[1];
			// Only data with exactly matching key and value types is copied, into a new
			// dictionary, so later changes to the decoded data do not reach the response.
			// Mismatched types fall through to an empty dictionary.
			if (keyType == dataKeyType && valueType == dataValueType)
			{
				Type dictionaryType = typeof(Dictionary<, >).MakeGenericType(new Type[]
				{
					keyType,
					valueType
				});
				return Activator.CreateInstance(dictionaryType, new object[]
				{
					data
				});
			}
		}
		return Activator.CreateInstance(type);
	}

	public virtual object Clone()
	{
		// Makes a shallow copy: lists, dictionaries and nested responses stay shared with the
		// original.
		return (response_BASE)base.MemberwiseClone();
	}

	/// <summary>
	/// Lets code test a response with if (response) as a null check.
	/// </summary>
	public static implicit operator bool(response_BASE _obj)
	{
		return !object.ReferenceEquals(_obj, null);
	}
}
