/*
 * Same TM0001 id and uTeamInfo reply as the other team info requests, tagged OTHER in PreProc; it
 * adds team and user ids and the visit flag, whose 0 or 1 chooses the viewpoint.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

//! <summary>
//! ギルド情報取得
//! 他人ギルド情報
//! </summary>
public class APIRequestTeamInfoOther : APIRequestBase
{
	public override string  activityId { get { return "TM0001"; } }
    public override Type    responseType { get { return typeof( uTeamInfo ); } }

	public int teamId;
	public int userId;

	// 他人ギルドの自分への見た情報
	public int visit;	//!< 0 : 他人ギルドの他人への見た情報を表示, 1 : 他人ギルドの自分への見た情報を表示

    public override void PreProc()
    {
        RequestAttribute = APIRequestBase.Attribute.OTHER;
    }
}
