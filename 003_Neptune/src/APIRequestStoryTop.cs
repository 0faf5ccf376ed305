/*
 * Fetches the story quest top screen data with no parameters, parsed as uStoryQuestTop.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリークエスト TOP画面情報
/// </summary>
public class APIRequestStoryTop : APIRequestBase {

public override string activityId {
		get {
			return "SQ0001";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uStoryQuestTop );
		}
	}
}
