/*
 * Static string and array helpers for display text. They deep-copy int arrays and turn "|" and "｜"
 * markers into line breaks. They also collapse doubled newlines, wrap text by a width score, and
 * turn "{" and "}" into NGUI or TextMesh color tags. Others pull a leading "[n]" icon number off a
 * description and add thousands commas to digit runs. The last pair swaps quotes and backslashes
 * with full-width lookalikes for JSON and back. The only shared state is the private static marker
 * strings and the encode table, which the methods read but do not change, so calls can come in any
 * order.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class Misc
{
    // ================================================
    //     Field
    // ================================================
    // ----------------------
    //     const
    // ----------------------
    private const int TEXT_TYPE_NGUI = 0;
    /// <summary>
    /// Selects the tag style in AdjustKeywardColor. Any other type value leaves both tag strings
    /// empty, so "{" and "}" are simply removed.
    /// </summary>
    private const int TEXT_TYPE_TEXT_MESH = 1;

    // ----------------------
    //     private
    // ----------------------
    // カラー変更用文字列
    private static string s_oStrColorChangeStart = "{";
    /// <summary>
    /// Every "{" becomes the opening tag and every "}" the closing tag, with no check that they
    /// pair up.
    /// </summary>
    private static string s_oStrColorChangeEnd = "}";
    // スキルアイコンドロー用文字列
    private static string s_oStrSkillIconStart = "[";
    /// <summary>
    /// "[" and "]" count as an icon tag only when "[" is the very first character of the string.
    /// </summary>
    private static string s_oStrSkillIconEnd = "]";

    // 改行記号
    private static string s_oStrReturnCode = "\n";
    // 改行記号（代替文字）
    private static string s_oStrReturnKeyWord = "|";
    /// <summary>
    /// The full-width bar is treated exactly like "|" by both the line-break and the delete
    /// methods.
    /// </summary>
    private static string s_oStrReturnkeyWordW = "｜";
    // 重複してる改行記号
    private static string s_oStrDuplicatedReturnCode = "\n\n";

    // エンコード用のリスト
    private static Dictionary<string, string> s_oDictEncodeList = new Dictionary<string, string>
    {
			{"\"", "”"},
			{"\\", "＼"},
    };


    /// <summary>
    /// 配列の複製
    /// </summary>
    /// <param name="aData"> 複製する配列データ </param>
    /// <returns> 複製した配列データ </returns>
    public static int[] DuplicateData( int[] aData )
    {
        // Copies element by element into a new array, so writes to the copy leave aData untouched.
        // A null aData throws at Length.
        int nLength = aData.Length;
        int[] aNewData = new int[nLength];
        for ( int k = 0; k < nLength; k++ )
        {
            aNewData[k] = aData[k];
        }
        return aNewData;
    }

    /// <summary>
    /// 配列の複製 ver2
    /// </summary>
    /// <param name="aaData"> 複製したい配列データ </param>
    /// <returns> 複製された配列データ </returns>
    public static int[][] DuplicateData( int[][] aaData )
    {
        int nLength = aaData.Length;
        int[][] aaNewData = new int[nLength][];
        for ( int k = 0; k < nLength; k++ )
        {
            // Each row gets its own copy through the one-dimensional overload, making the result a
            // deep copy. A null row throws inside that call.
            aaNewData[k] = Misc.DuplicateData( aaData[k] );
        }
        return aaNewData;
    }

    /// <summary>
    /// 重複してる改行を一個に減らしてやる
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    /// <returns> 重複を無くした文字列 </returns>
    public static string AdjustDuplicatedReturnCode( string str )
    {
        // A single Replace pass does not rescan, so a run of n newlines shrinks to ceil(n/2):
        // "\n\n\n" becomes "\n\n", not "\n".
        return str.Replace( s_oStrDuplicatedReturnCode, s_oStrReturnCode);
    }

    /// <summary>
    /// 改行用のキーワードを改行文字に変更してやる
    /// </summary>
    /// <param name="str"> 対象文字列 </param>
    /// <returns> 変更した文字列 </returns>
    public static string AdjustReturnKeyWord(string str)
    {
        // Null and empty input both return string.Empty, so callers never get null back.
        if ( str == null || str == string.Empty )
        {
            return string.Empty;
        }
        str = str.Replace(s_oStrReturnKeyWord, s_oStrReturnCode);
        str = str.Replace(s_oStrReturnkeyWordW, s_oStrReturnCode);
        return str;
    }
    /// <summary>
    /// Wraps text by a width score. Each character whose UTF-8 form takes two or more bytes adds 2,
    /// any other adds 1.5, and a newline goes in before a character once the score reaches
    /// _lineChar * 2. With the default 20 the limit is 40, so 20 wide characters fit, or 27 ASCII
    /// ones: after 26 the score is 39, the 27th raises it to 40.5, and the break comes before the
    /// 28th.
    /// </summary>
    public static string AdjustReturnLineFeed(string _str,int _lineChar = 20,int _maxChar = -1)
    {
        float nowLineChar = 0;
        string retStr = string.Empty;
        Encoding enc = Encoding.GetEncoding("utf-8");
        //１文字ずつ取り出し内容を確認 
        for ( int i = 0; i < _str.Length; i++ )
        {
            // 途中で打ち切る指定が合った場合→そこで終了
            if( 0 < _maxChar && _maxChar <= i )
            {
                // _maxChar counts input characters, newlines included. Only a positive value cuts,
                // so the default -1 keeps the whole string.
                break;
            }
            if(_str[i] == '\n')
            {
                // An existing newline is copied and resets the score, so a manual break starts a
                // fresh line count.
                nowLineChar = 0;
                retStr += s_oStrReturnCode;
                continue;
            }

            // The check runs before appending, so a line may pass the limit by one character's
            // score, and no newline is ever added after the last character.
            if( nowLineChar >= _lineChar * 2 )
            {
                nowLineChar = 0;
                retStr += s_oStrReturnCode;
            }
            retStr += _str[i];

            string s = "" + _str[i]; 
            // ASCII encodes to one byte and scores 1.5; kana and kanji take three bytes and score
            // 2.
            if( enc.GetByteCount(s) >= 2 )
            {
                nowLineChar += 2;
            }
            else
            {
                nowLineChar += 1.5f;
            }

        }

        return retStr;
    }

    /// <summary>
    /// 改行文字を削除してやる
    /// </summary>
    /// <param name="str"> 改行を削除したい文字列 </param>
    /// <returns> 改行を削除した文字列 </returns>
    public static string AdjustDeleteReturnKeyWord(string str)
    {
        if ( str == null || str == string.Empty )
        {
            return string.Empty;
        }
        // Removes real newlines and both bar markers without putting a space in their place, so
        // the lines are joined directly.
        str = str.Replace(s_oStrReturnCode, string.Empty);
        str = str.Replace(s_oStrReturnKeyWord, string.Empty);
        str = str.Replace(s_oStrReturnkeyWordW, string.Empty);
        return str;
    }
		
    /// <summary>
    /// Unicode文字列をデコードする
    /// </summary>
    /// <param name="str"> デコードする文字列 </param>
    /// <returns> デコードされた文字列 </returns>
    public static string DecodeUnicode(string str)
    {
        // Regex.Unescape turns escapes such as "\n" or "\t" into characters and throws
        // ArgumentException on an escape it cannot read.
        return System.Text.RegularExpressions.Regex.Unescape(str);
    }
    /// <summary>
    /// キーワードにカラーを付ける(typeによってNGUIかTextMesh用かに別れる)
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    /// <param name="color"> 付けたいカラー </param>
    /// <param name="type"> どちら用に変更するのか(ngui or textmesh) </param>
    public static string AdjustKeywardColor(string str, int type, string color)
    {
        string changeStrStart = string.Empty;
        string changeStrEnd = string.Empty;
        // With the default red and NGUI, "{Fire} up" becomes "[FF0000]Fire[-] up". With TextMesh
        // it becomes "<color=#FF0000>Fire</color> up".
        switch (type)
        {
        case TEXT_TYPE_NGUI:
            {
                changeStrStart = "[" + color + "]";
                changeStrEnd = "[-]";
            }
            break;
        case TEXT_TYPE_TEXT_MESH:
            {
                changeStrStart = "<color=#" + color + ">";
                changeStrEnd = "</color>";
            }
            break;
        }
        // Neither tag pair contains braces for a plain hex color, so replacing the start marker
        // first cannot feed the end-marker pass.
        str = str.Replace(s_oStrColorChangeStart, changeStrStart);
        str = str.Replace(s_oStrColorChangeEnd, changeStrEnd);

        return str;
    }
    /// <summary>
    /// キーワードにカラーを付ける(NGUI用)
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    /// <param name="color"> 付けたいカラー </param>
    public static string AdjustKeywardColorForNgui(string str, string color = "FF0000")
    {
        // The color is a hex string without "#". The TextMesh wrapper adds "#" itself, while NGUI
        // puts it inside square brackets as is.
        return AdjustKeywardColor(str, TEXT_TYPE_NGUI, color);
    }
    /// <summary>
    /// キーワードにカラーを付ける(TextMesh用)
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    /// <param name="color"> 付けたいカラー </param>
    public static string AdjustKeywardColorForTextMesh(string str, string color = "FF0000")
    {
        return AdjustKeywardColor(str, TEXT_TYPE_TEXT_MESH, color);
    }
    /// <summary>
    /// スキルアイコンを表示できるように改行文字なり文字列を変更する
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    /// <param name="iconId"> スキルアイコンID </param>
    /// <returns> 変更した文字列 </returns>
    public static string AdjusDescriptionForSkillIcon(string str, out int iconId)
    {
        // IndexOf finds the first "[" and the first "]". For "[12]Attack up", start is 0 and end
        // is 3, so Substring(1, 2) gives "12", iconId becomes 12 and the tag is replaced by the
        // padding.
        int start = str.IndexOf(s_oStrSkillIconStart);
        int end = str.IndexOf(s_oStrSkillIconEnd);
        // iconId stays 0 and str comes back unchanged when there is no leading tag or its inside
        // is not an integer, as in "[ab]".
        iconId = 0;	// 0番目のアイコンは存在しない

        if (start == 0 && end >= 2)
        {
            string iconStr = str.Substring(1, end - 1);
            int iconValue = 0;
            if (int.TryParse(iconStr, out iconValue))
            {
                // Full-width spaces plus one ASCII space stand in for the tag, keeping blank room
                // at the start of the text.
                str = "　　　　　 " + str.Substring(end + 1);
                iconId = iconValue;
            }
        }

        return str;
    }
    /// <summary>
    /// Parses the same way as AdjusDescriptionForSkillIcon, but logs both positions and strips the
    /// tag with no padding: "[3]Fire" gives "Fire" with iconId 3.
    /// </summary>
    public static string AdjusDescriptionForMonsterAttribute(string str, out int iconId)
    {
        int start = str.IndexOf(s_oStrSkillIconStart);
        int end = str.IndexOf(s_oStrSkillIconEnd);
        
        LogHelper.Log("AdjusDescriptionForMonsterAttribute - posStart : " + start);
        LogHelper.Log("AdjusDescriptionForMonsterAttribute - posEnd : " + end);
        
        iconId = 0;	// 0番目のアイコンは存在しない

        if (start == 0 && end >= 2)
        {
            string iconStr = str.Substring(1, end - 1);
            int iconValue = 0;
            if (int.TryParse(iconStr, out iconValue))
            {
                str = string.Empty + str.Substring(end + 1);
                iconId = iconValue;
            }
        }

        return str;
    }
    /// <summary>
    /// 数値文字列に対して3桁事にカンマを入れる処理
    /// </summary>
    /// <param name="str"> 対象の文字列 </param>
    public static string AdjustCommaForNumberString(string str)
    {
        string retStr = string.Empty;
        int commaCount = 0;

        char[] charList = str.ToCharArray();
        // Builds the result right to left. commaCount holds the digits seen since the last comma
        // or non-digit, so each digit run is grouped on its own. "Lv1000/2000" becomes
        // "Lv1,000/2,000" and "1234567" becomes "1,234,567".
        for (int i = charList.Length - 1; i >= 0; i--)
        {
            // 数値の時には３桁ごとにカンマを
            if(charList[i] >= '0' && charList[i] <= '9')
            {
                if(commaCount >= 3)
                {
                    retStr = ',' + retStr;
                    // Reset to 1, not 0, because the digit being added is the first of the next
                    // group.
                    commaCount = 1;
                }
                else
                {
                    commaCount++;
                }
            }
            else	// 数値じゃない時にはカンマ数をリセット
            {
                // Any non-digit, such as "-" or "/", ends the group, so "-1000" becomes "-1,000".
                commaCount = 0;
            }
                
            retStr = charList[i] + retStr;
        }

        return retStr;
    }

    /// <summary>
    /// Jsonで出力する時に、Jsonを壊す可能性のある文字列をエンコードする
    /// </summary>
    /// <param name="str"> エンコードしたい文字列 </param>
    /// <returns> エンコードされた文字列 </returns>
    public static string EncodeForJsonString(string str)
    {
        // The replacement characters contain neither key, so the two replacements do not interfere
        // whatever order the dictionary gives.
        foreach (KeyValuePair<string, string> pair in s_oDictEncodeList)
        {
            str = str.Replace(pair.Key, pair.Value);
        }
        return str;
    }
    /// <summary>
    /// EncodeForJsonStringしたものをデコードする
    /// </summary>
    /// <param name="str"> デコードする文字列 </param>
    /// <returns> デコードされた文字列 </returns>
    public static string DecodeForJsonString(string str)
    {
        foreach (KeyValuePair<string, string> pair in s_oDictEncodeList)
        {
            // Turns every full-width quote and backslash into ASCII, including any that were in
            // the text before encoding, so the round trip is exact only for text without them.
            str = str.Replace(pair.Value, pair.Key);
        }
        return str;
    }



    /// <summary>
    /// 文章を改行させる
    /// </summary>
    public static void AutoLineFeed(string pIn, out string pOut, int sCHECKLINE, int sLIMIT = 50)
    {
        // Uses the same width scoring as AdjustReturnLineFeed but returns through pOut and always
        // cuts at sLIMIT input characters. With sCHECKLINE 10 the limit is 20: ten wide characters
        // fit, or 14 ASCII ones, since 13 score 19.5 and the 14th reaches 21.
        float CheckChara = 0;
        string RetStr = string.Empty;

        for (int i = 0; i < pIn.Length; i++)
        {
            // 最大文字数を越えていたらブレーク
            if (i >= sLIMIT)
            {
                // Characters from index sLIMIT on are dropped, and newlines count toward that
                // index.
                LogHelper.Log("--[TORTADOR] Max Character 50 is reached!!!");
                break;
            }

            if (pIn[i] == '\n')
            {
                CheckChara = 0;
                RetStr += "\n";
            }

            // The three checks on '\n' stand in for the continue used in AdjustReturnLineFeed, so
            // a newline is copied once and never scored.
            if (pIn[i] != '\n' && CheckChara >= sCHECKLINE * 2)
            {
                CheckChara = 0;
                RetStr += "\n";
            }

            if (pIn[i] != '\n')
            {
                Encoding enc = Encoding.GetEncoding("utf-8");
                string s = "" + pIn[i];
                if( enc.GetByteCount(s) >= 2 )
                {
                    CheckChara += 2;
                }
                else
                {
                    CheckChara += 1.5f;
                }
                RetStr += pIn[i];
            }
        }
        pOut = RetStr;
    }
}
