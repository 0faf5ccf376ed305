using UnityEngine;

/// <summary>
/// 対象のEnumにビットフラグ型を使用するよう指定するAttribute
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute { }
