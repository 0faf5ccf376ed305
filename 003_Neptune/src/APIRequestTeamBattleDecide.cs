/*
 * Request with one optional target team id; being nullable, it can be left null when unset, and no
 * reply type is named.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamBattleDecide : APIRequestBase
{
	public override string    activityId { get { return "TMP001"; } }	//!< activityId
	public override Type      responseType { get { return null; } }		//!< responseType

    public int? targetTeamId;
}
