using System;
using Galvitia;

/// <summary>
/// API要求 [ユーザー募集情報登録変更]
/// </summary>
public class APIRequestTeamUserRecruitRegister : APIRequestBase
{
	public override string activityId { get { return "TM0013"; } }
	public override Type responseType { get { return typeof(APIResponseTeamUserRecruitRegister); } }

    /// <summary>
    /// Sent unchanged; the response has no fields and PostProc does nothing.
    /// </summary>
    public string recruitComment;  // recruitComment - 自己PR
    public int searchField_1;  // searchField_1 - 検索タグ1
    public int searchField_2;  // searchField_2 - 検索タグ2
    public int searchField_3;  // searchField_3 - 検索タグ3
    public int searchField_4;  // searchField_4 - 検索タグ4
    public int searchField_5;  // searchField_5 - 検索タグ5

}

/// <summary>
/// API応答 [ユーザー募集情報登録変更]
/// </summary>
public class APIResponseTeamUserRecruitRegister : APIResponseBase
{
	/// <summary>
	/// No local state to update after registering; the call only needs to succeed.
	/// </summary>
	public override void PostProc(string activityId)
	{
	}
}
