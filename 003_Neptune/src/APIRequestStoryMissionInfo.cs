/*
 * Requests mission information for the story quest area given by areaId, parsed as
 * uStoryQuestMissionInfo.
 */
using System;

///////////////////////////////////////
/// <summary>
/// ストーリークエスト ミッション情報取得
/// </summary>
public class APIRequestStoryMissionInfo : APIRequestBase {
	/// <summary>
	/// エリアID
	/// </summary>
	public int  areaId;

public override string activityId {
		get {
			return "SQ0002";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uStoryQuestMissionInfo );
		}
	}
}
