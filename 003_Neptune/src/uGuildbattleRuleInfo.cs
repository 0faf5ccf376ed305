/// <summary>
/// ギルドバトルルール情報
/// </summary>
public class uGuildbattleRuleInfo : APIResponseBase
{
	public int nowWeek;
	public uScheduleData schedule;

	/// <summary>
	/// Each rule is one bit, so several can combine in one int; for example, 0x2 | 0x8 = 10 means
	/// tension up plus action bonus. NORMAL is 0, meaning no bit is set.
	/// </summary>
	public enum eScheduleFlg
	{
		GUILDBATLE_RULE_NORMAL = 0x0,				// 通常試練
		GUILDBATLE_RULE_FORGROUND = 0x1,			// 有利属性
		GUILDBATLE_RULE_HIGHTENSHION = 0x2,         // テンションアップ
		GUILDBATLE_RULE_RANKING = 0x4,				// ランキング
		GUILDBATLE_RULE_ACTION = 0x8,				// アクションボーナス加算
		GUILDBATLE_RULE_PLATINA2 = 0x10,			// 天限りの存在
	}


    // 処理追加部分
    public override void PostProc(string activityId)
    {
        // マスターにいれる
        masterDataManager.Instance.UserGuildbattleRuleInfo = this;
    }
}
