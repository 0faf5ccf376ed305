/*
 * uCardMuseum holds one owned card-series entry. uCardMuseumList caches the received list on the
 * manager singleton.
 */
using System.Collections.Generic;

//ユーザーが所持しているカード種別一覧取得
public class uCardMuseum : APIResponseBase
{
	public int 		cardSeriesId;
	public int 		cardId;
	public bool 	evolutionStep;

}

//ユーザーが所持しているカードリスト取得
public class uCardMuseumList : APIResponseBase
{
    public List<uCardMuseum> userCollectionList = new List<uCardMuseum>();

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CardMuseumList = this;
    }

}
