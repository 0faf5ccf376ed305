/*
 * Reports a story mission result with actionId and the start and end turns, parsed as
 * uStoryQuestMissionResult.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリークエスト ミッション結果
/// </summary>
public class APIRequestStoryMissionResult : APIRequestBase {
	public int  actionId;

	public int  turnStart;

	public int  turnEnd;

public override string activityId {
		get {
			return "SQ0004";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uStoryQuestMissionResult );
		}
	}
}
