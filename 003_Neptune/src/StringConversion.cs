/*
 * Static text helpers for the UI: array copying, newline handling, colour markup for NGUI-style
 * and TextMesh labels, a leading icon tag parser, digit grouping, and a reversible swap of
 * JSON-sensitive marks. All methods are static and share the private marker strings below; each
 * returns a new string, since .NET strings are immutable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class StringConversion {
	/// <summary>
	/// Selectors for AdjustKeywardColor; any other value leaves both codes empty, so the braces are
	/// simply removed.
	/// </summary>
	const int TEXT_TYPE_NGUI = 0;		// 文字タグ タイプ NGUI
	const int TEXT_TYPE_TEXT_MESH = 1;	// 文字タグ タイプ TextMesh

	private static string s_oStrColorChangeStart = "{";		// 色変更開始
	private static string s_oStrColorChangeEnd = "}";		// 色変更終了
	private static string s_oStrSkillIconStart = "[";		// スキルアイコン指定開始
	private static string s_oStrSkillIconEnd = "]";			// スキルアイコン指定終了
	private static string s_oStrReturnCode = "\n";			// 改行コード
	private static string s_oStrReturnKeyWord = "|";		// 改行キーワード
	private static string s_oStrReturnkeyWordW = "｜";		// 改行キーワード 全角

	private static string s_oStrDuplicatedReturnCode = "\n\n";	// 無効な連続改行

	// JSON文字列に置き換え可能な記号
	private static Dictionary<string, string> s_oDictEncodeList = new Dictionary<string, string>{	
		{ "\"", "”" }, 		// ダブルクォート
		{ "\\", "＼" }, 	// バックスラッシュ
	};

	//! 配列をディープコピーする
	public static int[] DuplicateData( int[] aData ){
		// Copies element by element into a new array, so later writes to either array do not
		// affect the other; a null array throws at aData.Length.
		int[] oNewData = new int[aData.Length];
		for( int i = 0; i < aData.Length; i++ ){
			oNewData[i] = aData[i];
		}

		return( oNewData );
	}

	//! ２次元配列をディープコピーする
	public static int[][] DuplicateData(int[][] aaData){
		int[][] oNewData = new int[aaData.Length][];
		for (int i = 0; i < aaData.Length; i++) {
			// Each row goes through the one-dimensional overload, so rows are new arrays too; a
			// null row throws there.
			oNewData[i] = DuplicateData(aaData[i]);
		}

		return (oNewData);
	}


	//! <summary>
	//! 連続する無効な改行の削減
	//! </summary>
	public static string AdjustDuplicatedReturnCode( string str ){
		// One Replace pass merges pairs left to right, so three or four newlines in a row become
		// two, not one.
		return str.Replace(s_oStrDuplicatedReturnCode, s_oStrReturnCode);
	}

	//! <summary>
	//! 改行に関する特殊な記号の調整
	//! </summary>
	public static string AdjustReturnKeyWord( string str ){
		// Existing newlines are removed first; doing it after the conversions would also delete
		// the newlines just made from bar marks. E.g. a\nb|c becomes ab\nc.
		str = str.Replace(s_oStrReturnCode, string.Empty);
		str = str.Replace(s_oStrReturnKeyWord, s_oStrReturnCode);
		str = str.Replace(s_oStrReturnkeyWordW, s_oStrReturnCode);
		
		return( str );
	}

	// 指定文字数での改行調整
	public static string AdjustReturnLineFeed( string _str, int _lineChar = 20, int _maxChar = -1) {
		// width counts half-columns: a character of two or more UTF-8 bytes adds 2, a one-byte
		// character adds 1.5, and a line breaks once width reaches _lineChar * 2.
		float width = 0;
		string output = string.Empty;

		System.Text.Encoding utf8Encoding = System.Text.Encoding.GetEncoding("utf-8");
		
		for (int i = 0; i < _str.Length; i++) {
			// _maxChar counts source characters, newlines included; 0 or less, like the default
			// -1, means no limit.
			if (0 < _maxChar && _maxChar <= i) { 
				break;
			}


			// An existing newline is kept and restarts the width count.
			if (_str[i] == '\n') {
				width = 0;
				output += s_oStrReturnCode;
			} else {
				// Checked before appending, so the break goes ahead of the overflowing character.
				// With the default 20, twenty two-unit characters reach 40 and the 21st starts a
				// new line; one-byte characters reach 40.5 after 27, so the 28th does.
				if (width >= _lineChar * 2)
				{
					width = 0;
					output += s_oStrReturnCode;
				}

				output += _str [i];
				if (utf8Encoding.GetByteCount( string.Empty + _str [i]) >= 2) {
					width += 2;
				} else {
					width += 1.5f;
				}
			}
		}

		return output;
	}

	//! <summary>
	//! 改行キーワードの削除
	//! </summary>
	public static string AdjustDeleteReturnKeyWord( string str ){
		// Unlike AdjustReturnKeyWord, bar marks are dropped rather than turned into newlines, so
		// a|b\nc becomes abc.
		str = str.Replace(s_oStrReturnCode, string.Empty);
		str = str.Replace(s_oStrReturnKeyWord, string.Empty);
		str = str.Replace(s_oStrReturnkeyWordW, string.Empty);

		return str;
	}

	//! <summary>
	//! Unicodeをデコード
	//! </summary>
	public static string DecodeUnicode( string str ){
		return Regex.Unescape( str );
	}

	//! <summary>
	//! 指定文字列の色調整
	//! </summary>
	public static string AdjustKeywardColor( string str, int type, string color ){
		string startCode = string.Empty;
		string endCode = string.Empty;

		// 表示環境に従って、色変更用の文字列を作る
		switch( type ){
		// With the default colour FF0000, a{b}c becomes a[FF0000]b[-]c.
		case TEXT_TYPE_NGUI	:{
			startCode = "[" + color + "]";
			endCode   = "[-]";
		}break;
		// The same input becomes a<color=#FF0000>b</color>c; the colour is inserted after the #,
		// so it must be given without one.
		case TEXT_TYPE_TEXT_MESH	:{
			startCode = "<color=#" + color + ">";
			endCode   = "</color>";
		}break;
		}

		// 指定文字列を色指定のテキストに置き換える
		str = str.Replace( s_oStrColorChangeStart, startCode );
		// Every brace is replaced whether matched or not, so a lone { or } still yields an opening
		// or closing code by itself.
		str = str.Replace( s_oStrColorChangeEnd, endCode );

		return( str );
	}
	// NGUIのフォント用に指定文字列の色調整
	public static string AdjustKeywardColorForNgui( string str, string color = "FF0000" ){
		return( AdjustKeywardColor( str, TEXT_TYPE_NGUI, color ) );
	}

	// TextMeshのフォント用に指定文字列の色調整
	public static string AdjustKeywardColorForTextMesh( string str, string color = "FF0000" ){
		return( AdjustKeywardColor( str, TEXT_TYPE_TEXT_MESH, color ) );
	}

	/// <summary>
	/// uGUIで表示する文字列に色をつける
	/// </summary>
	public static string SetStringColor(string BodyText, Color Param)
	{
		// Wraps the text in the GetStringColor tag and [-], the same bracket form the NGUI branch
		// above produces.
		return GetStringColor(Param) + BodyText + "[-]";
	}

	/// <summary>
	/// uGUIで表示する文字列に色をつけるテキストを返す
	/// </summary>
	public static string GetStringColor(Color Param)
	{
		// Each channel, 0 to 1, is scaled by 255, truncated and written as two lowercase hex
		// digits: Color(1, 0.5f, 0) gives [ff7f00].
		return "[" + ((int)(255 * Param.r)).ToString("x2") + ((int)(255 * Param.g)).ToString("x2") + ((int)(255 * Param.b)).ToString("x2") + "]";
	}

	//! <summary>
	//! 説明文にスキルアイコンかどうかの判定を加える
	//! </summary>
	public static string AdjusDescriptionForSkillIcon( string str, out int iconId ){
		int posStart = str.IndexOf( s_oStrSkillIconStart );
		int posEnd   = str.IndexOf( s_oStrSkillIconEnd );

		iconId = 0;

		// The tag must open the string and the first ] must be at index 2 or later, so [ ]x with
		// nothing inside, []x and x[3] are all left unchanged.
		if( posStart == 0 && posEnd >= 2 ){
			// For [12]Fire, posEnd is 3, so the length is 2 and the text is 12.
			string idText = str.Substring( 1, posEnd - 1 );
			int id = 0;
			if( int.TryParse( idText, out id ) ){
				// IDが有効ならラベルを置き換え
				str = "　　　　　 " + str.Substring( posEnd + 1 );
				iconId = id;
			}
		}

		return( str );
	}
	/// <summary>
	/// Same tag parsing as the skill icon version, but the tag is removed with nothing in its
	/// place, and both positions are logged on every call.
	/// </summary>
	public static string AdjusDescriptionForMonsterAttribute( string str, out int iconId ){
		int posStart = str.IndexOf( s_oStrSkillIconStart );
		int posEnd   = str.IndexOf( s_oStrSkillIconEnd );

		LogHelper.Log( "AdjusDescriptionForMonsterAttribute - posStart : " + posStart );
		LogHelper.Log( "AdjusDescriptionForMonsterAttribute - posEnd : " + posEnd );

		iconId = 0;

		if( posStart == 0 && posEnd >= 2 ){
			string idText = str.Substring( 1, posEnd - 1 );
			int id = 0;
			if( int.TryParse( idText, out id ) ){
				// IDが有効ならラベルを置き換え
				str = string.Empty + str.Substring( posEnd + 1 );
				iconId = id;
			}
		}

		return( str );
	}

	//! <summary>
	//! 数値の文字列にカンマを付与
	//! </summary>
	public static string AdjustCommaForNumberString( string str ){
		string strOut = string.Empty;
		int digitCount = 0;

		char[] chars = str.ToCharArray();

		// Walks from the last character back, prepending a comma before every fourth digit of a
		// run; a non-digit resets the count. E.g. 1234567 gives 1,234,567 and 1234 5678 gives
		// 1,234 5,678.
		for( int i = chars.Length - 1; i >= 0; i-- ){
			
			// 数値かどうかを確認
			if( chars[ i ] >= '0' && chars[ i ] <= '9' ){
				if( digitCount >= 3 )	{
					strOut = "," + strOut;
					// Reset to 1, not 0, because the digit added now is the first of the next
					// group.
					digitCount = 1;
				} else { 
					digitCount++;
				}
			} else { 
				digitCount = 0;
			}

			strOut = chars[ i ] + strOut;
		}

		return strOut;
	}



	//! <summary>
	//! 指定の記号を別の記号に変換
	//! </summary>
	public static string EncodeForJsonString( string str ){
		// 想定する記号を全部チェック
		foreach( KeyValuePair<string, string> v in s_oDictEncodeList ){
			// No replacement value contains a key, so enumeration order does not matter: a"b\c
			// becomes a”b＼c.
			str = str.Replace( v.Key, v.Value );
		}

		return( str );
	}

	//! <summary>
	//! 指定の記号に戻す
	//! </summary>
	public static string DecodeForJsonString( string str ){
		// 記号を変換前に戻す
		// 非表示テキストなので記号はなんでもいいが、万一見えた時にマズい記号を指定しないように注意
		foreach( KeyValuePair<string, string> v in s_oDictEncodeList ){
			// Full-width ” or ＼ already present before encoding come back as ASCII too, since they
			// cannot be told from converted ones.
			str = str.Replace( v.Value, v.Key );
		}

		return( str );
	}
}
