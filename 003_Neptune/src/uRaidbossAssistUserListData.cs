/// <summary>
/// One candidate helper for a raid boss help request, with friend and member flags.
/// </summary>
public class uRaidbossAssistUserListData : APIResponseBase
{
	public int userId;
	public int level;
	public string nickname;
	public string loginTime;
	public uJobListData jobData;		//! 職業情報
	public bool isFriend;
	public bool isMember;
}
