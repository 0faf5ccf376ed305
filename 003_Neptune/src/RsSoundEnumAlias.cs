/*
 * Adds a pooling flag to the enum alias attribute and reads it back by reflection; enum members
 * without this attribute report false.
 */
using System;
using System.Reflection;
/// <summary>
/// Enumの名前変更用
/// </summary>
/// <remarks>
/// プールするかどうかの引数でインスタンス化する
/// </remarks>
[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class RsSoundEnumAlias : RsEnumAlias
{
    /// <summary>
    /// As a subclass, this attribute is also found by GetAlias, which returns its alias text.
    /// </summary>
    public RsSoundEnumAlias(string alias, bool isPool)
        : base(alias)
    {
        this.IsPool = isPool;
    }
    public bool IsPool { get; private set; }
}

/// <summary>
/// Enum拡張メソッド
/// </summary>
public static class RsSoundEnumAliasExt
{
    /// <summary>
    /// サウンドプールするかどうかを取得
    /// </summary>
    public static bool GetIsPool(this System.Enum value)
    {
        FieldInfo fi = value.GetType().GetField(value.ToString());
        var attribute = (RsSoundEnumAlias[])fi.GetCustomAttributes(typeof(RsSoundEnumAlias), false);
        if (attribute != null && attribute.Length > 0)
        {
            return attribute[0].IsPool;
        }
        return false;
    }
}
