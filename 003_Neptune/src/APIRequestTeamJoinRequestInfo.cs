/*
 * Parameterless request whose reply is read as uTeamJoinRequestInfo; it sends no fields, only its
 * activity id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamJoinRequestInfo : APIRequestBase
{
	public override string  activityId { get { return "TM0111"; } }
    public override Type responseType { get { return typeof(uTeamJoinRequestInfo); } }	// レスポンスタイプ
}
