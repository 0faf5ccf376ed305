/*
 * Request for activity CA0201 with no fields, answered as APIResponseCampaignColosseumReward.
 */
using System;

/// <summary>PvP機会損失解消 キャンペーン受取可能報酬取得</summary>
public class APIRequestCampaignColosseumReward : APIRequestBase {
	public override string activityId { get { return "CA0201";} }
	public override Type responseType { get { return typeof(APIResponseCampaignColosseumReward); } }
};
