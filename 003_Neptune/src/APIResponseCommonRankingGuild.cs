/*
 * Holds the reply shared by the paged ranking requests: the period times, the user and team
 * offsets, and a list of rows. One row class carries team data and user data together. The header
 * reply reuses the same row class as rankData, so a change to it affects both lists and headers.
 */
using System.Collections.Generic;
using UnityEngine;

///////////////////////////////////////
// ギルドVSレスポンス全体
public class APIResponseCommonRankingGuild : APIResponseBase {
	public string execStartTime;
	public string execEndTime;
	public string startTime;
	public string endTime;
	public int userOffset;
	public int teamOffset;
	public List< APIResponseCommonRankingGuildItem > ranking;
}

///////////////////////////////////////
// ギルドVS個別項目
public class APIResponseCommonRankingGuildItem : APIResponseBase {
	public string teamName;
	public int jobAvatarId;
	public int pt;
	public int ranking;				// 順位
	public string nickname;
	public int guildbattleLeagueId;
	public int userId;
	public int teamId;
	public int score;
	public int realRank;			// リアル順位
	public int userOffset;
	public int winCount;
	public int loseCount;
	public int drawCount;
	public int winNum;				// 勝数
	public int loseNum;				// 負数
	public int maxWin;
	public int nowWin;				// 今の勝利数
	public int point;				// 勝ち点
	public int averagePower;		// 平均戦闘力
	public int memberCount;			// メンバー数
	public int memberMax;			// メンバー数最大
	public string teamComment;		// チームコメント
	public int lastRank;			// 前回のリアル順位
	public int defferenceRank;		// 差異(プラスなら順位アップ、マイナスなら順位ダウン)
}
