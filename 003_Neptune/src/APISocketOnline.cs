/*
 * Maps request ids to response classes in a static table that the static constructor fills once.
 * GetBase creates a new response object for an id through APIResponseBase.CreateInstanceMethod,
 * and APISocketBase calls it for each received message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Api socket online.
/// </summary>
public class APISocketOnline
{
	/// <summary>
	/// Reg request mapping table.
	/// </summary>
	private static Dictionary<APISocketId.REQUEST_ID, Type> m_socket_id_to_callback_class;

	/// <summary>
	/// Twelve ids are registered here; NONE and every GVR id are absent, so GetBase throws
	/// KeyNotFoundException for them.
	/// </summary>
	static APISocketOnline()
	{
		Dictionary<APISocketId.REQUEST_ID, Type> socketIdToCallbackClass = new Dictionary<APISocketId.REQUEST_ID, Type>();

		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GUILD_CHAT_LIST, typeof(APISocketCallbackGuildChatList));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GUILD_CHAT, typeof(APISocketCallbackGuildChat));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GUILD_CHAT_DEL, typeof(APISocketCallbackGuildChatDel));

		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_ATTACK, typeof(APISocketCallbackGvGAttack));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_USER_LIST, typeof(APISocketCallbackGvGUserList));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_REVENGE_LIST, typeof(APISocketCallbackGvGRevengeList));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_ABILITY_LIST, typeof(APISocketCallbackGvGAbilityList));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_INFO, typeof(APISocketCallbackGvGInfo));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_JOIN, typeof(APISocketCallbackGvGJoin));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_LIVE_LIST, typeof(APISocketCallbackGvGLiveList));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_TWEET_COMPLETE, typeof(APISocketCallbackGvGTwitterComplete));
		socketIdToCallbackClass.Add(APISocketId.REQUEST_ID.GVG_GBP_RECOVERY, typeof(APISocketCallbackGvGGBPRecovery));

		m_socket_id_to_callback_class = socketIdToCallbackClass;
	}

	public static APISocketCallbackBase GetBase(APISocketId.REQUEST_ID socket_id)
	{
		// The created object is cast with "as", so a type that isn't an APISocketCallbackBase
		// yields null, not an exception.
		return APIResponseBase.CreateInstanceMethod(m_socket_id_to_callback_class[socket_id], null) as APISocketCallbackBase;
	}
}
