/*
 * Serializable guild chat message with the poster's id, icon and name, the message text and a
 * message type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuildChatData : response_BASE
{
	public int userChatId;
	public int userIconId;
	public int userId;
	public string userName;
	public string message;
	public int messageType;
	public string postTime; //time string !

	/// <summary>
	/// Adds nothing beyond calling the base DumpLog.
	/// </summary>
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
