/// <summary>
/// Not stored on arrival.
/// </summary>
public class uMineDailyFoundNumMax : APIResponseBase
{
	/// <summary>
	/// ユーザー CSV INSERT 時など
	/// </summary>
	public int dailyFoundNumMax;
}
