/*
 * Requests the block list as activity 020801, and the reply is read as uBlackList.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

public class APIRequestUserBlackListList : APIRequestBase
{
	public override string activityId { get { return "020801"; } }
	public override Type responseType { get { return typeof(uBlackList); } }
}
