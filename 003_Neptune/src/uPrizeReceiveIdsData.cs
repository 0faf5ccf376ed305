/*
 * Pairs a userPrizeReceiveId with its assetNum; uPrizeReceive keeps success and failure lists of
 * these.
 */
using UnityEngine;

public class uPrizeReceiveIdsData : APIResponseBase
{
	/* サーバーからのレスポンス要素 */
	public uPrizeReceiveIdsData(){
	
	}
	
	public int	userPrizeReceiveId{get;set;}
	public int	assetNum{get;set;}
}
