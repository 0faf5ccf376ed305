/*
 * Request for activity CA0401 with no fields, answered as APIResponseCampaignJExp.
 */
using System;

/// <summary>ギルド経験値倍加　キャンペーン受取可能報酬取得</summary>
public class APIRequestCampaignJExp : APIRequestBase {
	public override string activityId { get { return "CA0401";} }
	public override Type responseType { get { return typeof(APIResponseCampaignJExp); } }
};
