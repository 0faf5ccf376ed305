/*
 * Pairs an integer categoryType with that category's unwatchedNum count.
 */
using UnityEngine;

public class uNotYetInfoData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int	categoryType;
	public int	unwatchedNum;
}
