/// <summary>
/// Response holding a money limit value by birthday, stored in masterDataManager when received.
/// </summary>
public class uLimitPriceByBirthday : APIResponseBase
{

	public uLimitPriceByBirthday()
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
		masterDataManager.Instance.LimitPriceByBirthday = this;
	}

}
