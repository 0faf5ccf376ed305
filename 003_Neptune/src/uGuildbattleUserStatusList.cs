using System.Collections.Generic;

/// <summary>
/// ギルドバトルユーザー現在ステータスListRsponse
/// </summary>
public class uGuildbattleUserStatusList : APIResponseBase
{
	/// <summary>
	/// ユーザーリスト
	/// </summary>
	public List<uGuildbattleUserStatusData> userList = new List<uGuildbattleUserStatusData>();

    // 処理追加部分
    public override void PostProc(string activityId)
    {
        // マスターにいれる
        masterDataManager.Instance.UserGuildbattleUserStatusList = this;
    }
}
