/*
 * Holds the helper users returned for a help request; PostProc stores it as RaidbossHelpRequest.
 */
using System.Collections.Generic;

// レイドボスの助けを求める

public class uRaidbossHelpRequest : APIResponseBase {
	public List<uRaidbossAssistUserListData> assistUserList;

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RaidbossHelpRequest = this;
	}
	#endregion

}
