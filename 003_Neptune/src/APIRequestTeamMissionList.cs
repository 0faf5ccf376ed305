using System;

public class APIRequestTeamMissionList : APIRequestBase
{
	/// <summary>
	/// Missions for one categoryId.
	/// </summary>
	public override string  activityId { get { return "TM0114"; } }
	public override Type    responseType { get { return typeof( uTeamMissionInfoList ); } }

	public int categoryId;

	/// <summary>
	/// categoryId の値 (the guild mission dialog asks for category 2)
	/// </summary>
	public static class CategoryId
	{
		public const int GVG = 3;	// ギルドバトル
	}
}
