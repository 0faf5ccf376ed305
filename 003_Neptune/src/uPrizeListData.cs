/*
 * Extends uRewardListData with the receipt fields for one prize entry.
 */
using UnityEngine;

public class uPrizeListData : uRewardListData
{
	/* サーバーからのレスポンス要素 */
	public int receiveId {get;set;}
	public int fromType {get;set;}
	public string	message {get;set;}
	public string	receiveLimitTime {get;set;}
	public int	receiveStatus {get;set;}
	public string	updateTime {get;set;}

	public int isAssetNumLimitOver {get;set;}
	public int levelLimitPlus {get;set;}

	/// <summary>
	/// ALL is pinned to 1, so ID is 2 and CATEGORIE is 3; the default value 0 matches no member.
	/// </summary>
	public enum eReceiveType {
		ALL = 1,
		ID,
		CATEGORIE
	};
}
