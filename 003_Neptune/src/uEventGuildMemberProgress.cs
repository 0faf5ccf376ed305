/*
 * Guild member progress for an event. The list type wraps one entry per member, and each entry
 * names the member and holds two progress objects that start as null: one for quests, with quest
 * id, loop count and points, and one for metal rush. None of these types overrides PostProc.
 */
using System.Collections.Generic;

public class uEventGuildMemberProgressList : APIResponseBase
{
	public List<uEventGuildMemberProgress> progressList;
}

public class uEventGuildMemberProgress : APIResponseBase
{
    public int userId;																							// プレイヤーID
    public string nickname = null;																				// プレイヤー名
    public int jobAvatarId;																						// アバターID
    public int isSelfData;																						// 自分のデータか
    public uEventGuildMemberProgressInfo questProgressState = null;												// プレイヤーの進捗
    public uEventMetalRushGuileMemberData metalProgressState = null;											// メタルラッシュ用ギルドメンバー進捗
}

public class uEventGuildMemberProgressInfo : APIResponseBase
{
	public int nowQuestID;																						// 現在クエストID
	public int loopNum;																							// 周回回数
	public int eventPoint;																						// イベントポイント値
}
