/// <summary>
/// ミニゲーム終了
/// </summary>
public class uDailyQuestMiniGameEnd : APIResponseBase {

	/// <summary>
	/// レベルアップできる場合は1が返却されます。
	/// </summary>
	public int levelUpFlg { get; set; }

	/// <summary>
	/// 現在の挑戦難易度
	/// </summary>
	public int level { get; set; }
}
