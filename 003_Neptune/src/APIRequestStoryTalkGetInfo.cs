/*
 * Fetches the story talk history with no parameters, parsing the reply as uStoryTalkGetInfo.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリートーク履歴取得API
/// </summary>
public class APIRequestStoryTalkGetInfo : APIRequestBase
{
	// リクエスト先URI
	public override string activityId {
		get {
			return "ST0002";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uStoryTalkGetInfo);
		}
	}

}
