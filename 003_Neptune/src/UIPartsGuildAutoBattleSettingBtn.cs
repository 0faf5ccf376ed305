/*
 * Shows whether auto battle is on and opens the auto battle setting dialog when its button is
 * clicked.
 */
using UnityEngine;

public class UIPartsGuildAutoBattleSettingBtn : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle toggleAutoBattle;

	public void OnUpdateAutoBattle()
	{
		// Only option value 1 turns the toggle on; every other value turns it off.
		if (masterDataManager.Instance.UserLogin.optionList.autoBattle == 1)
		{
			toggleAutoBattle.booleanValue = true;
		} else {
			toggleAutoBattle.booleanValue = false;
		}
	}

	/// <summary>
	/// 自動出撃ボタンを押した時
	/// </summary>
	void OnClick_AutoBattleSetting()
	{
        RsGUIManager.ReqDialog( "Guild/UIDialogGuildTopAutoBattleSetting" );
	}
}
