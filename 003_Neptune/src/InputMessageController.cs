/*
 * Checks whether text typed into an NGUI UIInput still fits its UILabel. It briefly assigns the
 * candidate text to the label, reads printedSize, then restores the label's previous state. Line
 * and character checks route through the four-argument IsEnableChange, which picks a path by the
 * label's overflow method. Newlines travel to the API as the [_n] token and come back through
 * CorrectStringForDisplay. NG words from master data are masked with asterisks, user input loses
 * emoji and BBCode, and single-line fields also lose all whitespace.
 */
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 入力メッセージ管理
/// </summary>
public class InputMessageController
{
    public static bool isDebug = false;

    /// <summary>
    /// 正規表現オブジェクト
    /// </summary>
    static Regex reg = new Regex(@"[\n\r\s　]", RegexOptions.Multiline);

    /// <summary>
    /// 入力して、改行して表示した文字が行数を超えているかどうか
    /// </summary>
    public static bool IsEnableChange(UIInput input, string after)
    {
        // Uses the label's own maxLineCount as the line limit and the input's characterLimit as
        // the character limit.
        return IsEnableChange(input.label, after, input.label.maxLineCount, input.characterLimit);
    }

    // こちらはNGUIの最終行と違って、行数指定可能にしたやつ
    public static bool IsEnableChange(UIInput input, string after, int maxLine)
    {
        return IsEnableChange(input.label, after, maxLine, input.characterLimit);
    }

    /// <summary>
    /// UIInputのタッチ時の制限文字数判定
    /// </summary>
    public static bool IsEnableChangeForResizeHeight(UILabel label, string text)
    {
        int cnt = GetLineCount(label, text);

        if (isDebug)
        {
            LogHelper.LogWarning("linecount = " + cnt + ", max = " + label.maxLineCount);
        }

        if (cnt <= label.maxLineCount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 入力して、改行して表示した文字が行数を超えているかどうか
    /// </summary>
    public static bool IsEnableChange(UILabel label, string after, int maxLine, int maxCount)
    {
        // ResizeHeight labels are judged by line count alone, so maxLine and maxCount are not used
        // on that path. Any overflow method other than ResizeHeight and ClampContent is rejected.
        if (label.overflowMethod == UILabel.Overflow.ResizeHeight)
        {
            return IsEnableChangeForResizeHeight(label, after);
        }
        else if (label.overflowMethod != UILabel.Overflow.ClampContent)
        {
            LogHelper.LogWarning("illigal overflowMethod = " + label.overflowMethod);
            return false;
        }

        string currentText = label.text;
        int maxWidth = label.width;
        // Line height is measured before the candidate text goes onto the label, because
        // GetLineHeight swaps the text itself and restores whatever it found.
        int lineHeight = GetLineHeight(label);

        label.text = after;
        if (isDebug)
        {
            LogHelper.LogWarning("maxWidth=" + maxWidth + ",lineHeight=" + lineHeight + ", text=" + after);
        }

        if (isDebug)
        {
            LogHelper.LogWarning("printedSize.y = " + label.printedSize.y + ", maxLine=" + maxLine + ", height=" + label.height);
        }

        // The label needs room for one line more than maxLine so that an extra line is still
        // printed and can be measured. With lineHeight 20 and maxLine 3, the height must be at
        // least 80.
        if (label.height < lineHeight * (maxLine + 1))
        {
            LogHelper.LogWarning("illigal config, you must label.height = " + label.height + " >= maxLine = " + lineHeight * maxLine);
            return false;
        }

        // With lineHeight 20 and maxLine 3, a printed height of 80 means a fourth line, and the
        // change is refused; a printed height of 60 passes.
        if (label.printedSize.y > lineHeight * maxLine)
        {
            label.text = currentText;
            if (isDebug)
            {
                LogHelper.LogWarning("return false : 1");
            }
            return false;
        }

        // Length counts UTF-16 code units of the text now on the label and compares them with the
        // input's character limit.
        int textCount = label.text.Length;
        if (textCount > maxCount)
        {
            label.text = currentText;
            if (isDebug)
            {
                LogHelper.LogWarning("return false : 2");
            }
            return false;
        }

        label.text = currentText;
        if (isDebug)
        {
            LogHelper.LogWarning("return true : 3");
        }
        return true;
    }

    /// <summary>
    /// 行間の高さを取得
    /// </summary>
    public static int GetLineHeight(UILabel label)
    {
        int lineHeight;
        string currentText = label.text;
        // The printed height with empty text is taken as the height of one line.
        label.text = string.Empty;
        lineHeight = (int)label.printedSize.y;
        label.text = currentText;
        return lineHeight;
    }

    public static int GetLineCount(UILabel label, string text)
    {
        UILabel.Overflow currentOverflow = label.overflowMethod;
        int currentMaxLine = label.maxLineCount;
        int currentHeight = label.height;
        string currentText = label.text;

        int lineHeight = GetLineHeight(label);

        // The limits are lifted so the text is never clipped and printedSize covers every wrapped
        // line. Overflow, line limit, height and text are all put back afterwards.
        label.overflowMethod = UILabel.Overflow.ClampContent;
        label.maxLineCount = 999;
        label.height = 9999;
        label.text = text;

        // Divides the printed height by one line's height and truncates: 61 / 20 gives 3 lines.
        int count = (int)(label.printedSize.y / lineHeight);
        label.text = currentText;
        label.height = currentHeight;
        label.overflowMethod = currentOverflow;
        label.maxLineCount = currentMaxLine;

        return count;
    }

    public static string CorrectStringForAPI(string src)
    {
        // Every line feed becomes the token [_n], so two lines a and b give a[_n]b.
        // CorrectStringForDisplay turns the token back into a line feed. A carriage return is left
        // untouched.
        string dst = src.Replace("\n", "[_n]");
        return dst;
    }

    public static string CorrectStringForDisplay(string src)
    {
        string dst = src.Replace("[_n]", "\n");
        return dst;
    }

    public static string CorrectStringForNgWord(string src, bool isTag = false)
    {
        string dst = src;
        // Each NG word is applied to the output of the previous one, and a new Regex is built for
        // each word on every call.
        foreach (var master in masterDataManager.Instance.MasterNgWordList)
        {
            string ngWord = master.Word;
            Regex reg = new Regex(GetRegexPattern(ngWord));

            int cnt = 0;
            // Each pass masks the first remaining match, then searches again from the start. The
            // 256-pass cap ends the loop when a masked result can still match, as it can for a
            // word made of asterisks.
            while (true)
            {
                Match match = reg.Match(dst);
                if (!match.Success)
                {
                    break;
                }

                // Every character of the match except spaces and line feeds becomes an asterisk,
                // so the text keeps its length and layout. For the NG word abc, a match of "a bc"
                // becomes "* **".
                string replacement = Regex.Replace(match.Value, "[^ \n]", "*");
                string result = match.Result(replacement);
                dst = dst.Remove(match.Index, match.Value.Length);

                if (isTag)
                {
                    // With isTag, the masked run is wrapped in the NGUI colour tags [ff0000] and
                    // [-] so it shows in red.
                    dst = dst.Insert(match.Index, "[ff0000]" + result + "[-]");
                }
                else
                {
                    dst = dst.Insert(match.Index, result);
                }

                cnt++;
                if (cnt > 256)
                {
                    LogHelper.LogError("infinity loop!!! ngWord=" + ngWord + ", dst=" + dst);
                    break;
                }
            }
        }
        return dst;
    }

    static string GetRegexPattern(string ngWord)
    {
        string result = string.Empty;
        for (int i = 0; i < ngWord.Length; i++)
        {
            string current = ngWord[i].ToString();

            // '*' and every other regex metacharacter are escaped so the word is matched literally.
            if (current == "*")
            {
                current = @"\*";
            }
            else
            {
                current = Regex.Escape(current);
            }
            result += current;

            if (i < ngWord.Length - 1)
            {
                // Between letters the pattern allows any run of line feeds, spaces or '|'
                // characters, since all three sit in the class. A word broken by spacing or a
                // wrapped line still matches: ng becomes n[\n| ]*g.
                result += "[\n| ]*";
            }
        }
        // Logged as a warning on every build, which is once per NG word per CorrectStringForNgWord
        // call.
        LogHelper.LogWarning("pattern = " + result);
        return result;
    }

    /// <summary>
    /// 絵文字をハテナに変換し、4byte文字を?（日本語では'？'）に変える
    /// </summary>
    public static string ReplaceEmoji2Hatena(string _input)
    {
        Mojiko _mojiko = new Mojiko(_input);
        return _mojiko.ReplaceEmojiAnd4Byte('?');
    }

    /// <summary>
    /// BBCode、絵文字を除去する
    /// </summary>
    public static string StripBBCode(string _input)
    {
        return NGUIText.StripSymbols(_input);
    }

    /// <summary>
    /// UserInputの共通文字修正処理
    /// </summary>
    public static string CorrectUserInput(string _input)
    {
        // Emoji are replaced before BBCode is stripped.
        _input = ReplaceEmoji2Hatena(_input); // 絵文字をハテナに変換し、4byte文字を?（日本語では'？'）に変える
        _input = StripBBCode(_input); // BBCode除去
        return _input;
    }

    /// <summary>
    /// UserInputの単一行文字修正処理
    /// </summary>
    public static string CorrectUserInputSingleLine(string _input)
    {
        // The shared pattern removes every space, full-width space, tab and line break, including
        // those between words, before the emoji and BBCode steps run.
        _input = reg.Replace(_input, string.Empty); // 単一行にしか使わないものは、スペースも削除
        _input = ReplaceEmoji2Hatena(_input); // 絵文字をハテナに変換し、4byte文字を?（日本語では'？'）に変える
        _input = StripBBCode(_input); // BBCode除去

        return _input;
    }
}
