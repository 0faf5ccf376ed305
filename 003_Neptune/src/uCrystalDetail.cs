/// <summary>
/// クリスタル詳細情報(課金／フリー)
/// </summary>
public class uCrystalDetail : APIResponseBase
{
	/// <summary>
	/// These visibility flags pair with the counts below: paid and free crystals, each in a
	/// standard and a Blue variant.
	/// </summary>
	public bool showPaymentCrystal;
	public bool showFreeCrystal;
	public bool showPaymentCrystalBlue;
	public bool showFreeCrystalBlue;

	public int paymentCrystalNum;
	public int freeCrystalNum;
	public int paymentCrystalNumBlue;
	public int freeCrystalNumBlue;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserCrystalDetail = this;
	}

}
