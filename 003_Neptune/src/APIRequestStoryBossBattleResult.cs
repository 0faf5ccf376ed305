using System;

///////////////////////////////////////
/// <summary>
/// 連戦結果コール
/// </summary>
public class APIRequestStoryBossBattleResult : APIRequestBase {
	/// <summary>
	///  ストーリークエストA?+ステージ番号
	/// </summary>
	public int  stageId;

	/// <summary>
	/// 攻撃回数
	/// </summary>
	public int  attackCount;

public override string activityId {
		get {
			return "SQ0007";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uStoryQuestBossResult );
		}
	}
}
