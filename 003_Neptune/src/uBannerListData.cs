/// <summary>
/// Holds one banner's fields: what it links to (event, login bonus, web view path, gacha theme),
/// where it shows and with what priority, and its display and execution time windows, which are
/// kept as strings, plus force-off flags and audit fields.
/// </summary>
public class uBannerListData : APIResponseBase
{
	public int bannerId;
	public string listBody;
	public int eventId;
	public int loginBonusId;
	public int loginBonusGroupId;
	public string webViewPath;
	public int gachaThemeId;
	public int categoryType;
	public int displayPlaceBit;
	public int undisplayType;
	public int displayPriority;
	public int version;
	public string createTime;
	public int createUserId;
	public string updateTime;
	public int updateUserId;
	public int deleteFlg;
	public int extendStartEndTimeId;
	public string tableName;
	public string primaryKey;
	public int primaryId;
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
	public int forceNotDisplayFlg;
	public int forceNotExecFlg;
	public string description;
}
