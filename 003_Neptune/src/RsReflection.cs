/*
 * Turns objects into string-keyed dictionaries and JSON by reflection, and sorts types into the
 * TYPE categories. ToJson and ToDict go through SetDict. SetDict reads an object's public instance
 * fields, or its public properties when no usable field exists. It skips null values and the names
 * in IsIgnoreString, and recurses through SetDictList for lists of objects and through itself for
 * nested APIObjectScriptableBase values. ToListClass and SetDictList both walk a list through its
 * Item indexer and Count property, found by reflection.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using System.Reflection;

public class RsReflection
{
    public enum TYPE
    {
        INVALID,
        INT,
        STRING,
        FLOAT,
        BOOL,
        DICTIONARY,
        LIST,
        ENUM,
        API_PARAMETER_BASE,
        API_RESPONSE_BASE,
    };


    public static bool IsTypeList(Type type)
    {
        return (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)); 
    }

    public static Type GetTypeListElement(Type type)
    {
        //List<>の型を取得
        return type.GetGenericArguments()[0];
    }

    /// <summary>
    /// Checks run in order and the first match wins, so a List or Dictionary is classified before
    /// the value-type test. Any other value type that reaches that test, such as long or a struct,
    /// is reported as ENUM. For example, typeof(double) gives FLOAT and typeof(List&lt;int&gt;)
    /// gives LIST.
    /// </summary>
    public static TYPE GetObjectType(Type type)
    {
        if (type == typeof(Int32))
        {
            return TYPE.INT;
        }
        else
        if (type == typeof(string))
        {
            return TYPE.STRING;
        }
        else
        if (type == typeof(float) || type == typeof(double))
        {
            return TYPE.FLOAT;
        }
        else
        if (type == typeof(bool))
        {
            return TYPE.BOOL;
        }
        else
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            return TYPE.DICTIONARY;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return TYPE.LIST;
        }
        else
        if (type.IsValueType)
        {
            return TYPE.ENUM;
        }
        else
        if (type.IsSubclassOf(typeof(APIRequestBase)))
        {
            return TYPE.API_PARAMETER_BASE;
        }
        else
        if (type.IsSubclassOf(typeof(APIResponseBase)))
        {
            return TYPE.API_RESPONSE_BASE;
        }
        else
        {
            return TYPE.INVALID;
        }
    }

    /// <summary>
    /// Only API_RESPONSE_BASE counts as scriptable; every other category, INVALID included, gives
    /// false.
    /// </summary>
    public static bool IsScriptableObject(TYPE type)
    {
        if (type == TYPE.API_RESPONSE_BASE)
        {
            return true;
        }
        return false;
    }
    public static bool IsScriptableObject(Type type)
    {
        TYPE t = GetObjectType(type);
        return IsScriptableObject(t);
    }


    /// <summary>
    /// Expects data to be a List&lt;int&gt;; the as-cast yields null for any other type.
    /// </summary>
    public static int[] ToListIntArray(object data)
    {
        List<int> l = data as List<int>;
        return l.ToArray();
    }

    public static string[] ToListStringArray(object data)
    {
        List<string> l = data as List<string>;
        return l.ToArray();
    }

    /// <summary>
    /// Builds a new List&lt;T&gt; by reading each element through the Item indexer up to Count. An
    /// element whose type fails the IsSubclassOf(T) test only logs a warning and is still added.
    /// </summary>
    public static List<T> ToListClass<T>(object data)
    {
        //object から List<> を作る
        var type = GetTypeListElement(data.GetType());
        Type genericListType = typeof(List<>).MakeGenericType(type);
        // data already has this exact list type, so the conversion returns it as that type for the
        // reflected Count and Item calls.
        object l = Convert.ChangeType(data, genericListType);

        PropertyInfo indexer = genericListType.GetProperty("Item");
        PropertyInfo countInfo = genericListType.GetProperty("Count");
        object c = countInfo.GetValue(l, null);
        int count = Convert.ToInt32(c);

        var returnList = new List<T>();
        var addMethodInfo = returnList.GetType().GetMethod("Add");
        for(int i=0; i<count; ++i)
        {
            var value = indexer.GetValue(l, new object[] { i });
            if (!value.GetType().IsSubclassOf(typeof(T)))
            {
                LogHelper.LogWarning("is not subclass of " + typeof(T).Name + "!!! " + value.GetType());
            }
            addMethodInfo.Invoke(returnList, new object[] { value });
        }
        return returnList;
    }

    /// <summary>
    /// Uses the default isConvertBool of false, so bool members stay true or false in the JSON.
    /// </summary>
    public static string ToJson(object obj)
    {
        //書き出し
        var dict = ToDict(obj);
        return Json.Serialize(dict);
    }

    //リクエストのパラメーターに使用
    public static Dictionary<string, object> ToDict(object obj, bool isConvertBool = false)
    {
        var dict = SetDict(obj, isConvertBool);
        return dict;
    }

    /// <summary>
    /// Members with these names are left out of every dictionary SetDict builds, whether they are
    /// fields or properties.
    /// </summary>
    public static bool IsIgnoreString(string str)
    {
        string[] info = {
            "hideFlags",
            "name",

        };
        foreach(string s in info)
        {
            if (str == s)
            {
                return true;
            }
        }
        return false;
    }
    private static bool IsIgnoreMember(System.Reflection.MemberInfo info)
    {
        return IsIgnoreString(info.Name);
    }
    /// <summary>
    /// Returns true as soon as one member has a name outside the ignore list; an empty array gives
    /// false.
    /// </summary>
    private static bool IsExistEnableMember(System.Reflection.MemberInfo[] infoList)
    {
        foreach (System.Reflection.MemberInfo info in infoList)
        {
            if (!IsIgnoreMember(info))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Only properties and fields can be read, properties with no index arguments; any other member
    /// kind gives null, which SetDict then skips.
    /// </summary>
    private static object GetValue(System.Reflection.MemberInfo info, object obj)
    {
        if (info is PropertyInfo)
        {
            var pInfo = (PropertyInfo)info;
            return pInfo.GetValue(obj, null);
        }
        else
        if (info is FieldInfo)
        {
            var fInfo = (FieldInfo)info;
            return fInfo.GetValue(obj);
        }
        return null;
    }
    private static Type GetType(System.Reflection.MemberInfo info)
    {
        if (info is PropertyInfo)
        {
            var pInfo = (PropertyInfo)info;
            return pInfo.PropertyType;
        }
        else
        if (info is FieldInfo)
        {
            var fInfo = (FieldInfo)info;
            return fInfo.FieldType;
        }
        return null;
    }
    /// <summary>
    /// Keys are the member names. Properties are read only when no public instance field survives
    /// the ignore list, so an object with one usable field never has its properties written.
    /// </summary>
    private static Dictionary<string, object> SetDict(object obj, bool isConvertBool = false)
    {
        var dict = new Dictionary<string, object>();

        //リクエストパラメーターを取得
        System.Reflection.MemberInfo[] infoList = obj.GetType().GetFields(                
                BindingFlags.Instance |
                BindingFlags.Public
            );
        
                
        //パブリックフィールドを取得
        if(!IsExistEnableMember(infoList))
        {
            //パブリックプロパティを取得
            infoList = obj.GetType().GetProperties(                
                BindingFlags.Instance |
                BindingFlags.Public
            );
        }

        foreach (System.Reflection.MemberInfo info in infoList)
        {
            if(IsIgnoreMember(info))
            {
                continue;
            }

            object data = GetValue(info, obj);
            // Null members are omitted rather than written as null.
            if(data == null)
            {
                continue;
            }
            // Each object list element is turned into its own map; lists of strings or primitive
            // values are stored as they are.
            if(data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                //リストだった！
                Type elementType = GetTypeListElement(data.GetType());
                // A list of a primitive type or of strings is stored as the same list object; any
                // other element type becomes a list of dictionaries.
                if(elementType.IsPrimitive || elementType == typeof(string))
                {
                    dict[info.Name] = data;
                    continue;
                }
                dict[info.Name] = SetDictList(data);
                continue;
            }
            else
            if(data.GetType().IsSubclassOf(typeof(APIObjectScriptableBase)))
            {
                // Nested objects are converted with the default isConvertBool of false, whatever
                // the caller passed.
                dict[info.Name] = SetDict(data);
                continue;
            }
            else
            if(data.GetType().IsEnum)
            {
                // Enums are written as their numeric value; for example, the third member of an
                // enum with default numbering becomes 2.
                dict[info.Name] = ((int)data);
                continue;
            }
            else
            {
                // GetType here is the member-type helper above, not object.GetType. With
                // isConvertBool set, true becomes 1 and false becomes 0.
                if(isConvertBool && GetType(info) == typeof(bool))
                {
                    bool b = (bool)data;
                    data = b == true ? 1 : 0;   //値渡しにすれば、本体の精査には影響しない
                }
                dict[info.Name] = data;
                continue;
            }
        }
        return dict;
    }
    /// <summary>
    /// Runs SetDict on each element, so the result holds one dictionary per element in the same
    /// order, and an empty list gives an empty list. Each element must be non-null, since SetDict
    /// reads its type.
    /// </summary>
    public static List<Dictionary<string, object>> SetDictList(object obj, bool isConvertBool = false)
    {
        var dict2 = new List<Dictionary<string, object>>();

        var type = obj.GetType().GetGenericArguments()[0];
        Type genericListType = typeof(List<>).MakeGenericType(type);
        object l = Convert.ChangeType(obj, genericListType);
        PropertyInfo indexer = genericListType.GetProperty("Item");
        PropertyInfo countInfo = genericListType.GetProperty("Count");

        object c = countInfo.GetValue(l, null);
        int count = Convert.ToInt32(c);

        for (int i = 0; i < count; ++i)
        {
            object value = indexer.GetValue(l, new object[] { i });
            var dict = SetDict(value, isConvertBool);
            dict2.Add(dict);
        }
        return dict2;
    }
}
