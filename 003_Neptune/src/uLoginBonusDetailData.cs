/// <summary>
/// One login-bonus reward row: ids, login count, asset fields and status.
/// </summary>
public class uLoginBonusDetailData : APIResponseBase
{
	public int loginBonusRewardId;
	public int loginBonusId;
	public int loginCount;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public int status;
}
