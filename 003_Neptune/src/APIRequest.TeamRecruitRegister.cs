using System;
using Galvitia;
using UnityEngine;
using JsonFx.Json;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// API要求 [ ギルド募集項目登録]
/// </summary>
public class APIRequestRecruitRegister : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0017"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseRecruitRegister); } }

	/// <summary>
	/// 参加申請自動承認フラグ
	/// </summary>
	public int autoAcceptFlg;  // autoAcceptFlg - 参加申請自動承認
	/// <summary>
	/// 紹介文
	/// </summary>
    public string recruitComment = string.Empty;    // recruitComment - 募集文章
	/// <summary>
	/// 一般公開フラグ
	/// </summary>
	public int openFlg; // openFlg - ギルド検索設定
	/// <summary>
	/// 検索タグ 1
	/// </summary>
	public int searchField_1;  // searchField_1 - 検索情報1
	/// <summary>
	/// 検索タグ 2
	/// </summary>
	public int searchField_2;  // searchField_2 - 検索情報2
	/// <summary>
	/// 検索タグ 3
	/// </summary>
    public int searchField_3;  // searchField_3 - 検索情報3
    /// <summary>
    /// 検索タグ 4
    /// </summary>
    public int searchField_4;  // searchField_4 - 検索情報4
	/// <summary>
	/// 検索タグ 5
	/// </summary>
    public int searchField_5;  // searchField_5 - 検索情報5

}

/// <summary>
/// API応答 [ギルド募集項目登録]
/// </summary>
public class APIResponseRecruitRegister : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
	}
}
