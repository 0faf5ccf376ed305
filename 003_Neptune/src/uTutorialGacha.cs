/*
 * PostProc stores the tutorial gacha result, a card list and a single card ID, on
 * masterDataManager.
 */
using System.Collections.Generic;
using Network;
using GameDataEnums;

// チュートリアルガチャ本返し
public class uTutorialGacha : APIResponseBase
{
	public List<int> cardList;
	public int cardId;
	/// <summary>
	/// ///  dataの紐付け
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserTutorialGacha = this;
	}
}
