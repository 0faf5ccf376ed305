using System;

/*==========================================================================*/
//--- uGuildInfoCBT - ギルド情報（ギルトバトル用） -----
public class uGuildInfoCBT : APIResponseBase
{
	/** ギルトバトル用ステータス / guild_status.guildbattle_status */
	public STATUS status;

	/** ギルトバトル用所属チームID */
	public int teamId;

	/** ギルトバトル用所属チーム名 */
	public String teamName;

	/** ギルトバトル用所属チームのどめ気 */
	public String teamComment;

	/** ギルトバトル用ステータス */
	public enum STATUS
	{
		// 未分配
		ALREADY_ASSIGN = 1,
		// ギルドマスター
		MASTER = 2,
		// 一般メンバー
		MEMBER = 3,
	}

    //--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GuildInfoCBT = this;
	}

}
