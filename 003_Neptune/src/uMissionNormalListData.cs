using MasterDataTable;

/// <summary>
/// 通常ミッション情報クラス.
/// </summary>
public class uMissionNormalListData : uMissionListData
{
	/// <summary>
	/// Exposes normalMissionId through the base MissionId.
	/// </summary>
	public override int MissionId
	{
		get
		{
			return normalMissionId;
		}
	}
	/// <summary>
	/// The reward is read from master data rather than from rewardList, and a new object is built
	/// on every read.
	/// </summary>
	public override uRewardListData Reward
	{
		get
		{
			// If no master row matches, rwData is null and no reward is returned.
			NormalMissionRewardData rwData = masterDataManager.Instance.MasterMissionRewardList.Find(x => x.NormalMissionId == normalMissionId);
			if (rwData == null)
			{
				return null;
			}
			uRewardListData uRwData = CreateInstance<uRewardListData>();
			uRwData.AssetCategoryId = (masterDataManager.eAssetCategory)rwData.AssetCategoryId;
			uRwData.AssetValue = rwData.AssetValue;
			uRwData.AssetNum = rwData.AssetNum;
			return uRwData;
		}
	}

	/// <summary>
	/// 通常ミッションID.
	/// </summary>
	public int normalMissionId;
	/// <summary>
	/// 通常ミッションカテゴリID.
	/// </summary>
	public int normalMissionCategoryId;
}
