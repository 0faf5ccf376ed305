/*
 * Request for API 040211 with response type uUserCrystalRecovery; before sending, PreProc replaces
 * the shared masterDataManager.Parameter with a new object that carries only recoveryType.
 */
using UnityEngine;

/// <summary>
/// オーラを回復
/// API : 040211
/// </summary>
public class APIRequestItemCrystalRecovery : APIRequestBase
{
	public override string activityId { get { return "040211"; } }
	public override System.Type responseType { get { return typeof( uUserCrystalRecovery ); } }
	public int recoveryType;			// 回復先
	public int assetValue;              // 金額（日本円）

	// リクエスト
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nRecoveryType = this.recoveryType;
	}
}
