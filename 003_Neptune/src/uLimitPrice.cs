/// <summary>
/// Response holding a money limit value, stored in masterDataManager when received.
/// </summary>
public class uLimitPrice : APIResponseBase
{

	public uLimitPrice()
	{
	}

	/// <summary>
	/// お金引き出し上限値
	/// </summary>
	public int limitPrice
	{
		get;
		set;
	}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.LimitPrice = this;
	}
}
