/*
 * Parameterless request with a null reply type; its activity id is all it defines.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamBattleEnd : APIRequestBase
{
	public override string activityId { get { return "TMP002"; } }
	public override Type responseType { get { return null; } }
}
