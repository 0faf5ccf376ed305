/*
 * Lets enum fields carry an alias, either a string or an int, and reads it back by reflection on
 * the field named by the value. GetAlias falls back to the enum name, and GetAlias2 falls back to
 * 0.
 */
using System;
using System.Reflection;

/// <summary>
/// Enumの名前変更用
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class RsEnumAlias : Attribute
{
    public RsEnumAlias(string alias)
    {
        this.Alias = alias;
    }

    public RsEnumAlias(int alias)
    {
        this.AliasNum = alias;
    }
    /// <summary>
    /// Each constructor sets only one of the two; the other keeps its default, null or 0.
    /// </summary>
    public string Alias { get; private set; }
    public int AliasNum { get; private set; }
}

/// <summary>
/// Enum拡張メソッド
/// </summary>
public static class RsEnumAliasExt
{
    /// <summary>
    /// Enumの別名を取得
    /// </summary>
    public static string GetAlias(this System.Enum value)
    {
        // ToString gives a member name only for a value equal to one declared field; an undefined
        // number such as 99 finds no field, so the result is an empty string.
        FieldInfo fi = value.GetType().GetField(value.ToString());
        if (fi == null)
        {
            return string.Empty;
        }

        var attribute = (RsEnumAlias[])fi.GetCustomAttributes(typeof(RsEnumAlias), false);
        if (attribute != null && attribute.Length > 0)
        {
            return attribute[0].Alias;
        }
        else
        {
            return value.ToString();
        }
    }
    /// <summary>
    /// Enumの別名を取得
    /// </summary>
    public static int GetAlias2(this System.Enum value)
    {
        FieldInfo fi = value.GetType().GetField(value.ToString());
        var attribute = (RsEnumAlias[])fi.GetCustomAttributes(typeof(RsEnumAlias), false);
        if (attribute != null && attribute.Length > 0)
        {
            return attribute[0].AliasNum;
        }
        return 0;
    }
}
