/*
 * Parameterless request whose reply is read as uTeamJoinRequestMember; no fields are sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

public class APIRequestTeamJoinRequestMember : APIRequestBase
{
	public override string  activityId { get { return "TM0006"; } }
    public override Type responseType { get { return typeof(uTeamJoinRequestMember); } }
}
