/// <summary>
/// 対人戦のポイント履歴取得
/// </summary>
public class APIResponseBattleTowerDailyHistoryItem : APIResponseBase {
	/// <summary>バトル結果の種類</summary>
	public enum Result {
		/// <summary>
		/// None is 0, the value left when no result was set.
		/// </summary>
		None = 0,
		/// <summary>勝ち</summary>
		Win = 1,
		/// <summary>負け</summary>
		Lose = 2,
	};

    /// <summary>バトル結果</summary>
    public Result battleResult;

	/// <summary>バトル日時</summary>
    public string createTime;

	/// <summary>得たポイント(敗北は減点中にる)</summary>
    public int point;
};
