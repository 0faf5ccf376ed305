/*
 * Parameterless request with the reply read as APIResponseTeamNotification; nothing beyond the
 * activity id is sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

//!< ギルドで伝えたいことがある情報

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamNotification : APIRequestBase
{
	public override string  activityId { get { return "TM0117"; } }
    public override Type responseType { get { return typeof(APIResponseTeamNotification); } }	// レスポンスタイプ
}
