/*
 * Starts the story quest mission given by missionId; the reply is parsed as
 * uStoryQuestMissionStart.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリークエスト ミッション開始
/// </summary>
public class APIRequestStoryMissionStart : APIRequestBase {
	/// <summary>
	/// ミッションID
	/// </summary>
	public int  missionId;

public override string activityId {
		get {
			return "SQ0003";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uStoryQuestMissionStart );
		}
	}
}
