/*
 * Request for activity 011000 that sends a category and a check value, answered as
 * APIResponseCardGetSpecial.
 */
using System;

/// <summary>精霊取得矯正汎用</summary>
public class APIRequestCardGetSpecial : APIRequestBase {
	public override string activityId { get { return "011000";} }
	public override Type responseType { get { return typeof(APIResponseCardGetSpecial); } }

	/// <summary>
	/// These constants are the values used for the category field.
	/// </summary>
	public const int CATEGORY_EXCALIBUR = 1;
	public const int CATEGORY_DAMOCLES = 2;
	public const int CATEGORY_RODORI_QUEST = 3;

	/// <summary>精霊のカテゴリ</summary>
	public int category;

	/// <summary>チェックを入れる</summary>
	public int check;
};
