using System;
using Galvitia;


/// <summary>
/// API要求【main】ホーム画面-ギルドランキング-検索-AREA-REGION-個別情報-タグ一覧
/// </summary>
public class APIRequestTeamUserSearchSetting : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0108"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamUserSearchSetting); } }
}
