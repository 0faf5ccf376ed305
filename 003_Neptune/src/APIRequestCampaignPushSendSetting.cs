/*
 * Request for activity CA0601 with no fields, answered as uCampaignPushSned.
 */
using System;

/// <summary>プッシュ通知解放 キャンペーン受取可能報酬取得</summary>
public class APIRequestCampaignPushSendSetting : APIRequestBase {
	public override string activityId { get { return "CA0601";} }
	public override Type responseType { get { return typeof(uCampaignPushSned); } }
};
