using System;

///////////////////////////////////////
/// <summary>
/// 期限付き交換所アイテム交換リクエスト
/// </summary>
public class APIRequestShopExchange : APIRequestBase
{
	/// <summary>
	/// 交換所アイテムの交換所ID
	/// </summary>
	public int shopExchangeId;
	
	/// <summary>
	/// 交換パターン
	/// </summary>
	public int pattern;
	
	/// <summary>
	/// 交換回数
	/// </summary>
	public int exchangeCnt;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return ActivityId;
		}
	}
	
	/// <summary>
	/// リクエスト先URI静的プロパティ
	/// </summary>
	public static string ActivityId {
		// Static so callers can match the endpoint without an instance.
		get {
			return "SH0201";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			// The exchanged items come back as a reward list.
			return typeof(uRewardList);
		}
	}

	/// <summary>
	/// 交換回数 (exchangeCnt)
	/// </summary>
	public enum exchangeCntNum
	{
		ONE = 1,
	}

	/// <summary>
	/// 交換パターン (pattern); the single-price exchanges send 1.
	/// </summary>
	public enum exchangePattern
	{
		CRYSTAL = 1,
	}
}
