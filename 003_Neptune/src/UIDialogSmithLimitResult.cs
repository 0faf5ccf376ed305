using UnityEngine;

/// <summary>
/// UIDialogSmithLimitResult
/// </summary>
public class UIDialogSmithLimitResult : UIDialog
{
	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	[SerializeField]
	private UILabel Label_maxText;

	[SerializeField]
	private UILabel Label_lvStatus;
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	protected override void OnAwake()
	{
		// Fixed display values are set here rather than read from smithWork.
		viewCardSummary.CardId = 2;
		Label_maxText.text = string.Empty;
		Label_lvStatus.text = "666→[00ffff]888";
	}

	/// <summary>
	/// "OnClick_BackButtonCheck" - callback
	/// </summary>
	private void OnClick_BackButtonCheck(UIButtonTween _v)
	{
		// Goes back one screen and then closes this dialog.
		RsGUIManager.BackScreen(true, null);
		OnClick_BackButton();
	}

}
