/*
 * Holds per-category counts of new items for the user, all typed int except isCoinParkOpen, which
 * is bool. Several fields have flag-like names, such as isAnyRaidbossAppear and
 * maxTotalStatusRenew, but are still ints, so callers must compare them against numbers rather
 * than true or false.
 */
using UnityEngine;

public class uMypageUserNewsCountList : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int prize;
	public int friendApplication;
	public int info;
	public int profileComment;
	public int newUserBbsCnt;
	public int newTeamBbsCnt;
	public int newFriendAction;
	public int newFriend;
	public int addCost;
	public int newYell;
	public int newTeamSolicitationCnt;
	public int isAnyRaidbossAppear;
	public int normalMissionClearCnt;
	public int beginnerMissionClearCnt;
	public int specialMissionClearCnt;
	public int newGacha;
	public int newMarketItem;
	public int newCoinParkItem;
	public int newRaidGachaLineup;
	public int btRankDownCnt;
	public int maxTotalStatusRenew; // 最大攻撃力を更新したか
	public bool isCoinParkOpen;
}
