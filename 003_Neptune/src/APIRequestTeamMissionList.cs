using System;

public class APIRequestTeamMissionList : APIRequestBase
{
	/// <summary>
	/// Missions for one categoryId.
	/// </summary>
	public override string  activityId { get { return "TM0114"; } }
	public override Type    responseType { get { return typeof( uTeamMissionInfoList ); } }

	public int categoryId;
}
