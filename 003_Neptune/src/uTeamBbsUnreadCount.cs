using Network;
using GameDataEnums;

/// <summary>
/// チーム掲示板未読数
/// </summary>
public class uTeamBbsUnreadCount : APIResponseBase
{
	// チーム掲示板未読数
	public int teamBbsUnreadCount = 0;
}
