using System;

///////////////////////////////////////
/// <summary>
/// コミュ経験が解放された際に呼び出すAPI
/// </summary>
///<param name="stageId" usage="required" type="number">ストーリークエストA?+ステージ番号</param>
public class APIRequestStoryAreaOpEnd : APIRequestBase
{
	/// <summary>
	/// ストーリークエストA?+ステージ番号
	/// </summary>
	public int stageId;

	// リクエスト先URI
	public override string activityId {
		get {
			return "SQ0005";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			// A null response type means the reply is not parsed.
			return null;
		}
	}
}
