using System.Collections.Generic;

/// <summary>
/// TOPバナーのイベント類一括取得
/// </summary>
public class uInfoEventList : APIResponseBase
{
    /// <summary>
    /// Banner list stored as sent; no sorting is done here.
    /// </summary>
    public List<uInfoEventData> bannerList;

    /// <summary>
    /// レスポンス後処理
    /// </summary>
    /// <param name="activityId"></param>
    public override void PostProc(string activityId)
    {
        //マスターの情報にためておく
        masterDataManager.Instance.UserInfoEventList = this;
    }
}
