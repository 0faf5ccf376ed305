using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// 履歴取得
/// </summary>
public class uTeamUserActionHistory : APIResponseBase
{
	/// <summary>
	/// 履歴のリスト
	/// </summary>
	public List<uTeamUserActionHistoryData> actionHistory = null;
	
	/// <summary>
	/// アプリ内データを更新（上書き）
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Cache first, then notify, so listeners read the new history.
		masterDataManager.Instance.TeamUserActionHistory = this;
		// ギルドの履歴が上がってくるたびに更新
		GuildEventManager.ExecuteGuildDataActionChange();
	}
}

/// <summary>
/// 履歴一個
/// </summary>
public class uTeamUserActionHistoryData : APIResponseBase
{
	/// <summary>
	/// ギルド履歴カテゴリ
	/// </summary>
	public int actionCategory = 0;

	/// <summary> ギルド履歴情報 </summary>
	public int actionType = 0;
	/// <summary> 活動履歴詳細に対する数値 </summary>
	public int actionValue = 0;
	/// <summary>
	///  活動日時（yyyy-mm-dd hh:mm:ss形式）
	/// </summary>
	public string createTime = "";
	
	/// <summary>
	///  actionCategory＝1ならavatarID
	/// </summary>
	public int jobAvatarId = 0;
	
	/// <summary>
	///  データ本体の文字列
	/// </summary>
	public string message = "";
	
	/// <summary>
	///  新着フラグ
	/// </summary>
	public int newFlg = 0;

	/// <summary>
	///  活動履歴ID
	/// </summary>
	public int teamActionHistoryId = 0;

	/// <summary>
	///  ユーザーID
	/// </summary>
	public int userId = 0;
	
	///  ニックネーム
	public string nickname = "";

	public int isGreet = 0;

	/// <summary>
	/// Values from 1001 up are a separate group from the 17 to 20 rank and grade changes.
	/// </summary>
	public enum eGuildActionType {
		G_RANK_UP = 17,
		G_RANK_DOWN = 18,
		GRADE_UP = 19,
		GRADE_DOWN = 20,
		G_RANK_UPDATE = 1001,
		GUILD_MISSION = 1002,
		GRADE_UPDATE = 1003,
	};
}
