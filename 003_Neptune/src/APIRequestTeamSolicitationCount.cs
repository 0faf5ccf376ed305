/*
 * Sends one team id and, like the join request count, reads the reply as uTeamInfo; the static
 * ActivityId gives the id without an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary



/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamSolicitationCount : APIRequestBase
{
	public static string ActivityId { get { return "TM0037"; } }

	public override string  activityId { get { return ActivityId; } }
    public override Type responseType { get { return typeof(uTeamInfo); } }

	public int teamId;
}
