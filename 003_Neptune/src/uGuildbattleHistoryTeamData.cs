/// <summary>
/// ギルドバトル終了一覧チーム情報データ
/// </summary>
public class uGuildbattleHistoryTeamData : APIResponseBase
{
	/// <summary>
	/// One row per team in a finished battle's summary; matched against the user's team id to tell
	/// own side from the opponent.
	/// </summary>
	public int teamId;                  // int チームID
	public string teamName;             // string チーム名
	public int teamAvatar;              // int チームアバター
	public int teamPoint;               // int チームポイント
	public int chainNum;				// int チェイン数
	public int eventPoint;				// グランプリポイント
}
