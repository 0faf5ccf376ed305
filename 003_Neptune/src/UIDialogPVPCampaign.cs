/// <summary>
/// Dialog whose private coin handler requests the coin exchange top screen.
/// </summary>
public class UIDialogPVPCampaign : UIDialog {

	//==================================================================
	#region private

	private void OnClick_Coin() {
		RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop");
	}

	#endregion
	//==================================================================
}
