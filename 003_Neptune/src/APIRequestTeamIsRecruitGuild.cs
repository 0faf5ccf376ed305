/*
 * Parameterless check read as uTeamIsRecruit; the member variant shares this reply type under
 * another id, and the static ActivityId exposes the id without an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary



/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamIsRecruitGuild : APIRequestBase
{
	public static string ActivityId { get { return "TM0030"; } }

	public override string  activityId { get { return ActivityId; } }
    public override Type responseType { get { return typeof(uTeamIsRecruit); } }
}
