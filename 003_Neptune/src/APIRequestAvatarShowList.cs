/*
 * Asks for the avatars to show (090305), parsed as APIResponseAvatarShowList.
 */
using System;

/// <summary>
/// API要求 [090305 表示するアバター一覧]
/// </summary>
public class APIRequestAvatarShowList : APIRequestBase
{
	public override string activityId { get { return "090305"; } }
	public override Type responseType { get { return typeof(APIResponseAvatarShowList); } }
}
