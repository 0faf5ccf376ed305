/*
 * Team info request whose team and user ids are nullable, so either can stay null; the reply is
 * read as uTeamInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

public class APIRequestTeamInfo : APIRequestBase
{
	public static string ActivityId { get { return "TM0001"; } }

	public override string  activityId { get { return ActivityId; } }
    public override Type responseType { get { return typeof(uTeamInfo); } }
	
	public System.Nullable<int> teamId;		// チームのID
	public System.Nullable<int> userId;		// プレイヤーのID

	/// <summary>
	/// Sets RequestAttribute to USER; the Enemy and Other requests use the same TM0001 id and set
	/// ENEMY and OTHER instead.
	/// </summary>
	public override void PreProc()
	{
		RequestAttribute = APIRequestBase.Attribute.USER;
	}
}
