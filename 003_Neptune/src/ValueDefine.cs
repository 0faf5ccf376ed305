/// <summary>
/// 数値の定義. A flag from the server is VALUE_01 when set.
/// </summary>
public static class ValueDefine
{
	public const int VALUE_01 = 1;
}
