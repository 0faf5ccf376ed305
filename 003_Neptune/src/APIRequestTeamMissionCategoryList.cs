/*
 * Parameterless request with its reply read as uTeamMissionCategoryList; APIRequestTeamMissionList
 * then sends a single categoryId, for which only GVG = 3 is named.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

//////////////////////////////////////////////////////////
// ギルドミッションカテゴリー取得
//////////////////////////////////////////////////////////

/***********************************************
* リクエスト
/***********************************************/
public class APIRequestTeamMissionCategoryList : APIRequestBase
{
	public override string  activityId { get { return "TM0113"; } }
	public override Type    responseType { get { return typeof( uTeamMissionCategoryList ); } }
}
