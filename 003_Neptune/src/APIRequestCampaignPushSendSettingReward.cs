/*
 * Request for activity CA0602 with no fields, answered as uCampaignPushSnedReward.
 */
using System;

/// <summary>プッシュ通知解放 正式申請</summary>
public class APIRequestCampaignPushSendSettingReward : APIRequestBase {
	public override string activityId { get { return "CA0602";} }
	public override Type responseType { get { return typeof(uCampaignPushSnedReward); } }
};
