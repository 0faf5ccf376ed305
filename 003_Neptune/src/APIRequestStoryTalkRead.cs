/*
 * Marks the talks whose IDs are in storyTalkId as opened; no response type is named.
 */
using System;
using System.Collections.Generic;

///////////////////////////////////////
/// <summary>
/// ストーリートーク開封に伴う会話データの開封
/// </summary>
public class APIRequestStoryTalkRead : APIRequestBase
{
	public List<int> storyTalkId;

	// リクエスト先URI
	public override string activityId {
		get {
			return "ST0001";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return null;
		}
	}
}
