/*
 * Marks the story talk as opened. No fields are sent and no response type is named.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリートーク開封状態セットAPI
/// </summary>
public class APIRequestStorySetTalkRead : APIRequestBase
{
	// リクエスト先URI
	public override string activityId {
		get {
			return "SQ0101";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return null;
		}
	}
}
