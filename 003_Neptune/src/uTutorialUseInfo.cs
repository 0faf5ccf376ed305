/// <summary>
/// チュートリアル用ユーザ使用情報
/// </summary>

public class uTutorialUseInfo : APIResponseBase
{
	/// <summary>
	/// ユーザ拡張情報
	/// </summary>
	public int userMoney								{get;set;}
	public int rareCoin									{get;set;}
	public int battleCoin							    {get;set;}
	public int guildCoin							    {get;set;}
	public int guildCoinUsed							{get;set;}
	public int btRank									{get;set;}
	public int totalStatus								{get;set;}
	public bool isTeam									{get;set;}
	public int raidResultCnt							{get;set;}
	public int rareRaidResultCnt					    {get;set;}
	public int excaliburFlg						        {get;set;}
	/// <summary>
	/// This nested team record is a plain field, unlike the other members, which are
	/// auto-properties.
	/// </summary>
	public uTutorialSubjugationTeam subjugationTeam;
	public int subjugationJoin							{get;set;}

	public override void PostProc(string activityId)
	{
		// This replaces whatever UserTutorialUseInfo masterDataManager held before with this whole
		// response, nested team included.
		masterDataManager.Instance.UserTutorialUseInfo = this;
	}
}
