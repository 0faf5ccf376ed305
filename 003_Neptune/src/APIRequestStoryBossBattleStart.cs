using System;

///////////////////////////////////////
/// <summary>
/// エリアクリア用に呼び出すAPI
/// </summary>
///<param name="stageId" usage="required" type="number">ストーリークエストA?+ステージ番号</param>
public class APIRequestStoryBossBattleStart : APIRequestBase
{
	/// <summary>
	/// ストーリークエストA?+ステージ番号
	/// </summary>
	public int  stageId;

	// リクエスト先URI
	public override string activityId {
		get {
			return "SQ0006";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( uStoryQuestBossStart );
		}
	}

	
}
