/*
 * Detection response whose enum values are single-bit flags (1 and 2); PostProc stores the
 * instance in masterDataManager.
 */
using System.Collections.Generic;

#region RESPONSE
/// <summary>
/// ユーザー検知一覧
/// </summary>
public class uUserDetect : APIResponseBase
{
    public enum eDetectBit
    {
		[RsEnumAlias("ギルド加入")]
        GUILD_JOIN = 1 << 0,

		[RsEnumAlias("ギルド脱退(解散)")]
        GUILD_RESIGN = 1 << 1,
    }

    public List<int> detectBits;

    /// <summary>
    /// レスポンス直後の後処理
    /// </summary>
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserDetect = this;
    }
}
#endregion
