/*
 * A day number paired with that day's battle results.
 */
using System.Collections.Generic;

/// <summary>
/// ギルーバとル情報
/// </summary>
public class uHistoryListData : APIResponseBase
{
	public int dayNum;
	public List<uHistoryData> history;
}
