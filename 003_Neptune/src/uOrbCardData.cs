/*
 * Wraps one CardData record together with its createTime string.
 */
using UnityEngine;

public class uOrbCardData : APIResponseBase {

	/* サーバーからのレスポンス要素 */	
	public CardData cardData;

	public string createTime;
	
}
