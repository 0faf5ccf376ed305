/*
 * Parameterless check read as uTeamIsRecruit, like the guild variant but under its own id; the
 * static ActivityId gives the id without an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamIsRecruitMember : APIRequestBase
{
	public static string ActivityId { get { return "TM0031"; } }

	public override string  activityId { get { return ActivityId; } }
    public override Type responseType { get { return typeof(uTeamIsRecruit); } }	// レスポンスタイプ
}
