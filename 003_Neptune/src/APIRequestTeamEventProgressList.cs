/*
 * Requests event progress for one world id, read as uTeamEventProgressList; worldId is 0 if never
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamEventProgressList : APIRequestBase
{
	public override string activityId { get { return "TM0201"; } }
	public override Type responseType { get { return typeof(uTeamEventProgressList); } }

	public int worldId;
}
