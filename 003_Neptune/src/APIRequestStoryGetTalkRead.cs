/*
 * Asks for the story talk unread state. No fields are sent and no response type is named.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリートーク未読状態取得API
/// </summary>
public class APIRequestStoryGetTalkRead : APIRequestBase
{
	// リクエスト先URI
	public override string activityId {
		get {
			return "SQ0102";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return null;
		}
	}
}
