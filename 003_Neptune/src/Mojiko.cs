using System.Text;

/// <summary>
/// 入力文字列の文字チェック
/// </summary>
public class Mojiko
{
	private string text;

	public Mojiko(string text)
	{
		this.text = text;
	}

	/// <summary>
	/// Each character that takes four bytes in UTF-8 (a surrogate pair) and each emoji of the
	/// symbol blocks U+2600-U+27BF becomes replacement.
	/// </summary>
	public string ReplaceEmojiAnd4Byte(char replacement)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		var builder = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
			{
				builder.Append(replacement);
				i++;
			}
			else if (c >= '\u2600' && c <= '\u27BF')
			{
				builder.Append(replacement);
			}
			else
			{
				builder.Append(c);
			}
		}
		return builder.ToString();
	}
}
