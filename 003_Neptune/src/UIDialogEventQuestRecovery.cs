/*
 * Dialog that shows how many crystals the player owns and how many would remain after spending
 * one. It switches a status toggle group and an action-button toggle group together between an
 * enough state and a not-enough state, and its shop button opens the shop dialog.
 */
using UnityEngine;
using System.Collections;

public class UIDialogEventQuestRecovery : UIDialog
{

	// クリスタルの状況 持ってるか持ってないか
	enum CrystalStatus{
		// クリスタルが足りている
		ENOUGH,
		// クリスタルが足りない
		NOT_ENOUGH,
	}

	
	#region variable
	[SerializeField] protected UILabel labelTitle;
	[SerializeField] protected UILabel labelOwnedCrystal;
	[SerializeField] protected UILabel labelUsedCrystal;
	[SerializeField] protected UIToggleGroup toggleCrystalStaus;
	[SerializeField] protected UIToggleGroup toggleActionBtn;
	#endregion

	#region Property
	public string Title{set{ labelTitle.text = value;}}
	#endregion

	#region Function
	protected override IEnumerator Init ()
	{
		int ownedCrystal = masterDataManager.Instance.UserStatus.playerInfo.crystal;

		// Any positive count counts as enough, and zero or less counts as not enough. The enum
		// value is used directly as the toggle index, so ENOUGH is 0 and NOT_ENOUGH is 1.
		if (ownedCrystal > 0)
		{
			toggleCrystalStaus.SetIndexValue((int)CrystalStatus.ENOUGH);
			toggleActionBtn.SetIndexValue((int)CrystalStatus.ENOUGH);
		}
		else
		{
			toggleCrystalStaus.SetIndexValue((int)CrystalStatus.NOT_ENOUGH);
			toggleActionBtn.SetIndexValue((int)CrystalStatus.NOT_ENOUGH);
		}

		if (labelOwnedCrystal)
		{
			labelOwnedCrystal.text = "" + ownedCrystal;
		}

		if (labelUsedCrystal)
		{
			// Shows the balance after one crystal is used. For example, 5 owned displays "4".
			labelUsedCrystal.text =  "" + (ownedCrystal-1);
		}

		yield return null;
	}

	/// <summary>
	/// ショップへ進む
	/// </summary>
	void OnClick_GoShop(){
		LogHelper.Log("OnClick_GoShop");

		// Requests the shop dialog by its resource path.
		RsGUIManager.ReqDialog("Others/UIdialogShop", true); 
	}

	/// <summary>
	/// クリスタル使用の回復処理
	/// </summary>
	void OnClick_Recovery(){
		LogHelper.Log("OnClick_Recovery");

	}
	#endregion

}
