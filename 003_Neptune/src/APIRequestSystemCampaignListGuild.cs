/*
 * Declares only the activity id and the uCampaignListGuild reply type for guild campaigns; the
 * request carries no fields of its own.
 */
using System;


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemCampaignListGuild : APIRequestBase
{
	//動的イベントキャンペーンリストテーブルからギルド系キャンペーンを取得する
	public override string activityId { get { return "000602"; } }
    public override Type responseType { get { return typeof(uCampaignListGuild); } }
}
