/*
 * Base class for response objects. GetResponse and MakeReflection copy each dictionary entry into
 * a field with the same name, falling back to a property, and GetResponse then calls the
 * UpdateInstance hook. CovertType extends the base conversion so that nested response classes are
 * built and filled in turn. SetRequest runs the other way, writing public properties, or fields
 * when there are none, into an APIRequestParam. The static CreateInstance helpers build an
 * instance by type and fill it when given a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

///////////////////////////////////////////////////////////////////////////////////////////////////
///////////////////////////////////////////////////////////////////////////////////////////////////
public class APIResponseBase : APIObjectScriptableBase
{
	public APIRequestBase request;
	public string errorListKey;
	/// <summary>
	/// Starts true. The base GetResponseForReflection sets it false, and IsReflect reports its
	/// current value.
	/// </summary>
	protected bool isReflect=true;

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// virtual method
	////////////////////////////////////////////////////////////////////////////////////////////////
	protected virtual void UpdateInstance() {}

	/// <summary>
	/// Does the same copy as GetResponse but without calling UpdateInstance. SetField is tried
	/// first, and SetProperty only when SetField returns false. A null dictionary does nothing.
	/// </summary>
	public void MakeReflection(Dictionary<string, object> dic)
	{
		if( dic != null ) {
			foreach( string key in dic.Keys ) {
				if ( SetField(key, dic[key]) ) { continue; }
				SetProperty(key, dic[key]);
			}
		}
	}

	public void SetUpdateInstance()
	{
		UpdateInstance();
	}

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// method
	////////////////////////////////////////////////////////////////////////////////////////////////
	public void GetResponse(Dictionary<string, object> dic = null)
	{
		if( dic != null ) {
			foreach( string key in dic.Keys ) {
				if ( SetField(key, dic[key]) ) { continue; }
				SetProperty(key, dic[key]);
			}
		}
		// UpdateInstance runs even when dic is null.
		UpdateInstance();
	}

	public virtual void GetResponseForLocal()
	{
		// ローカルで使うAPIの場合はオーバーライドして下さい
	}

	public virtual void GetResponseForLocalParam(int id)
	{
		// ローカルで使うAPIの場合はオーバーライドして下さい
	}


	protected override object CovertType(object data, System.Type type, string key)
	{
		// Tries the base conversion first; the fallbacks run only when it gives null and data is
		// non-null. A response subclass is created and filled by invoking GetResponse with data as
		// a dictionary, which is null if data has another type. Any other class gets a fresh
		// parameterless instance and data is dropped. A value type stays null.
		object covered = base.CovertType(data, type, key);
		if( covered == null )
		{
			if( data == null ) 
			{
				return null;
			}
			else if( type.IsSubclassOf(typeof(APIResponseBase)) )
			{

				object inst = CreateInstance(type, null);
				System.Reflection.MethodInfo mInfo = typeof(APIResponseBase).GetMethod("GetResponse");
				mInfo.Invoke(inst, new object[]{data as Dictionary<string, object>});
				return inst;
			}
			else if( type.IsClass )
			{
				object inst = type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, new object[]{}); 
				return inst;
			}
		}
		return covered;
	}

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// リクエストクラス作成
	////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetRequest(APIRequestParam param)
	{
		// Properties come first. If any property passes IsIgnoreProperty, no fields are written at
		// all, so a class with both sends only its properties.
		System.Reflection.PropertyInfo[] propInfos =
			GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
		bool isProperty = false;
		foreach ( PropertyInfo propInfo in propInfos ) {
			if ( IsIgnoreProperty(propInfo) ) { continue; }
			isProperty = true;
			param.AddRequestParam(propInfo.Name, propInfo.GetValue(this, null));
		}
		if ( isProperty ) { return; }

		// Reached only when no property was written. Each non-ignored public field goes through
		// AddRequestParam, which drops null values.
		System.Reflection.FieldInfo[] fieldInfos =
            GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        foreach ( FieldInfo fieldInfo in fieldInfos ) {
			if ( IsIgnoreField(fieldInfo) ) { continue; }
			param.AddRequestParam(fieldInfo.Name, fieldInfo.GetValue(this));
		}
	}

	public static T CreateInstance<T>(Dictionary<string, object> dic = null) where T : APIResponseBase
	{
		return CreateInstanceMethod(typeof(T), dic) as T;
	}
	// Reflection専用
	public static APIResponseBase CreateInstance(System.Type _type, Dictionary<string, object> dic = null)
	{
		return CreateInstanceMethod(_type, dic);
	}

	public static T CreateInstanceMethod<T>(Dictionary<string, object> dic = null) where T : APIResponseBase
	{
		return CreateInstanceMethod(typeof(T), dic) as T;
	}

	public static APIResponseBase CreateInstanceMethod(System.Type _type, Dictionary<string, object> dic = null)
	{
		// Activator.CreateInstance needs a public parameterless constructor. With a dictionary the
		// new instance is filled by GetResponse; otherwise it is returned as constructed.
		APIResponseBase inst = System.Activator.CreateInstance(_type) as APIResponseBase;
		if( dic != null ) {
			inst.GetResponse(dic);
		}
		return inst;
	}

	public virtual void PostProc(string activityId)
	{

	}

	protected void SaveAPITemporary()
	{
		// Hands this response to APIAccessServer.UpdateResultForAPIAgent.
		APIAccessServer.UpdateResultForAPIAgent(this);
	}

	public bool IsReflect()
	{
		return isReflect;
	}

	public virtual void GetResponseForReflection(APIRequestBase paramBase)
	{
		isReflect = false;
	}
}
