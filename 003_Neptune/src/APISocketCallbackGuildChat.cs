/*
 * A guild chat response record whose public fields carry one posted message, and whose StampId
 * reads the comment as a number.
 */
using MiniJSON;
using Rising;

/// <summary>
/// Api socket callback guild chat.
/// </summary>
public class APISocketCallbackGuildChat : APISocketCallbackBase
{
	// ギルドチャットの個別データ
	public string activityId;

	public string targetTeamId;

	public string createTime;

	public int chatFlg;

	public int teamBbsId;
	
	public int userId;
	
	public int messageType;

	public string comment;
	
	public string nickname;
	
	public int jobAvatarId;

	// TAPアイテムを獲得できるか
	public bool isReward;

	// 残り秒(StoneShop用。その他は0が入ります)
	public int gItemLife;

	public int StampId
	{
		get
		{
			int result = 0;
			// A null or non-numeric comment yields 0, because TryParse sets result to 0 when it
			// fails; "15" gives 15.
			int.TryParse(comment, out result);

			return result;
		}
	}
}
