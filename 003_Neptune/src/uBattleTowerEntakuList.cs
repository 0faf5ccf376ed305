/*
 * Holds an entaku user list and a separate userListCnt value.
 */
using System.Collections.Generic;

public class uBattleTowerEntakuList : APIResponseBase
{
	public List<uBattleTowerEntakuListData> userList { get; set; }

	public int userListCnt { get; set; }

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
