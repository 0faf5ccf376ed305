using System;

/// <summary>
/// 個別運営お知らせデータ
/// </summary>
public class uInfoData : APIResponseBase
{
	/// <summary>
	/// Notice data as sent; openTime is a string.
	/// </summary>
	public int userInfoId;              // int ユーザーへのお知らせID
	public string title;                // string タイトル
	public int categoryType;            // int カテゴリ分け
	public int linkCategoryType;        // int 遷移するカテゴリタイプ
	public int confirmationFlg;         // int 承認状態
	public string infoViewPath;         // string Gcprの登録パス
	public string openTime;             // DateTime 遷移のオープンタイム
}
