/*
 * Holds a single response field, todayGreetCnt, as an int.
 */
using UnityEngine;

public class uUserInfo: APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int todayGreetCnt;                   //本日のあいさつ回数
}
