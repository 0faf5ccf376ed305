/// <summary>
/// League assignment result that also resolves league master data from rareRaidbossLeagueId.
/// </summary>
public class uRareRaidbossLeagueAssign : APIResponseBase
{
    public bool                     firstAccessFlg;           //! リーグ初アクセスフラグ 
    public int                      rareRaidbossLeagueId;    //! リーグID

	public RareRaidbossLeagueData	rareRaidbossLeagueData; // マスターデータ

	#region APIResponseBase
	protected override void UpdateInstance()
	{
		base.UpdateInstance();
		// Runs after base.UpdateInstance and looks up the league row for rareRaidbossLeagueId, so
		// that id must already be set when this runs.
		rareRaidbossLeagueData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(rareRaidbossLeagueId);
	}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RareRaidbossLeagueAssign = this;
	}
	#endregion
}
