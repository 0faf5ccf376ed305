using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [0603 レイドボス攻撃]
/// </summary>
public class APIRequestTutorialRaidAttack : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId
	{
		get {
			return ActivityId;
		}
	}
    /// <summary>
    /// アクティビティID取得
    /// </summary>
    public static string ActivityId {
        get {
            return "TU0603";
        }
    }

	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uRaidbossAttack); } }

    /// <summary>
    /// Identifies which raid boss this attack targets.
    /// </summary>
    public int userRaidbossId;  // userRaidbossId - ユーザーレイドボスID
    public int attackType;  // attackType - 攻撃タイプ
    public int firstAttackBonus;  // firstAttackBonus - 初回特殊攻撃ボーナスの存在有無
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		// Job data is cloned before the attack so it can be compared with the result.
		masterDataManager.Instance.UserRaidbossAttackBeforeUserJobData = masterDataManager.Instance.UserJob.Clone() as uJobListData;

		// Negative values are clamped to 0 before sending.
		if(firstAttackBonus <=0){
			firstAttackBonus = 0;
		}
	}

}
