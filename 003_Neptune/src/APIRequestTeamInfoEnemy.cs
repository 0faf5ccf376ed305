/*
 * Same TM0001 id and uTeamInfo reply as the USER request, but tagged ENEMY in PreProc; teamId is a
 * plain int defaulting to 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

//! <summary>
//! ギルド情報取得
//! 敵ギルド情報
//! </summary>
public class APIRequestTeamInfoEnemy : APIRequestBase
{
	public override string  activityId { get { return "TM0001"; } }
    public override Type    responseType { get { return typeof( uTeamInfo ); } }

	public int teamId;

    public override void PreProc()
    {
        RequestAttribute = APIRequestBase.Attribute.ENEMY;
    }
}
