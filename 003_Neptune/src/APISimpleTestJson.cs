/*
 * Declares a test reply shape that mixes scalar, list and nested object fields, with a float
 * inside the nested object.
 */
using System.Collections.Generic;

/// <summary>
/// テスト用JSON
/// </summary>
public class APISimpleTestJson : APIResponseBase
{
	public int testInt;
	public string testString;
	public List<int> testIntArray;
	public APISimpleTestJsonTest testClass;
}

/// <summary>
/// テスト子クラス
/// </summary>
public class APISimpleTestJsonTest : APIResponseBase
{
	public int testInt;
	public float testFloat;
	public List<string> testStringArray;
}
