/// <summary>
/// Text helpers called on a string.
/// </summary>
public static class StringExtension
{
	/// <summary>
	/// Misc.AdjustReturnKeyWord: the line-break keywords become line breaks; null becomes empty.
	/// </summary>
	public static string AdjustReturnKeyWord(this string str)
	{
		return Misc.AdjustReturnKeyWord(str);
	}
}
