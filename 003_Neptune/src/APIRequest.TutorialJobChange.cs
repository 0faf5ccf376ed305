using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0402 チュートリアル初回ジョブ変更]
/// </summary>
public class APIRequestTutorialJobChange : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0402"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTutorialJobChange); } }

    /// <summary>
    /// 変更ジョブID
    /// </summary>
    public int jobId;  // jobId - ジョブＩＤ
    /// <summary>
    /// 変更ジョブアバターId
    /// </summary>
    public int jobAvatarId;  // jobAvatarId - ジョブアバター
    /// <summary>
    /// 装備変更フラグ
    /// </summary>
    public int equipFlg;  // equipFlg - 装備変更フラグ
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		// Replaced with new values so PostProc applies only this change.
		masterDataManager.Parameter = new APIAccessParameter()
		{
			m_nChangeJobId =jobId,
			m_nChangeJobAvatarId =jobAvatarId,
			m_nChangeEquipFlg =equipFlg,
		};
	}

}

/// <summary>
/// API応答 [TU0402 チュートリアル初回ジョブ変更]
/// </summary>
public class APIResponseTutorialJobChange : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// 通常時のジョブ情報
		if((masterDataManager.Parameter.m_nChangeEquipFlg &1)!=0){
			// Bit 1 of equipFlg updates the normal job avatar.
			uJobListData jobData = masterDataManager.Instance.GetUserJobData(masterDataManager.Parameter.m_nChangeJobId);
			jobData.jobAvatarId = masterDataManager.Parameter.m_nChangeJobAvatarId;
			masterDataManager.Instance.UserJob = jobData;
		}

		// コロシアム、Raid時のジョブ情報
		if((masterDataManager.Parameter.m_nChangeEquipFlg&2) != 0){
			// Bit 2 updates the colosseum and raid avatar; with value 3 both blocks run on the
			// same job.
			uJobListData jobData = masterDataManager.Instance.GetUserJobData(masterDataManager.Parameter.m_nChangeJobId);
			jobData.pvpAvatarId = masterDataManager.Parameter.m_nChangeJobAvatarId;
			masterDataManager.Instance.UserJobColosseum = jobData;
		}

		// Both abilities are recomputed even when only one bit was set.
		masterDataManager.CurrentUserAbility.Change();
		masterDataManager.CurrentColosseumUserAbility.Change();
	}

}
