/*
 * Requests the uTeamInfoSimple reply under its own id; per the notes, targetId holds a user id for
 * one's own team and a team id for other teams.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamInfoSimple : APIRequestBase
{
	public override string  activityId { get { return "TM0038"; } }
    public override Type    responseType { get { return typeof( uTeamInfoSimple ); } }

	public int teamId;		//!< ギルドID
	public int targetId;	//!< 自ギルドの場合:userID, 他ギルドの場合：		teamID

	// 他人ギルドの自分への見た情報
	public int visit;	//!< 0 : 他人ギルドの他人への見た情報を表示, 1 : 他人ギルドの自分への見た情報を表示
}
