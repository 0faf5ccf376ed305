/*
 * Dialog for narrowing a guild member search. Init requests the search settings and then fills the
 * level and battle-power popups, one item per range, from
 * masterDataManager.Instance.TeamUserSearchSetting. The search button sets the member list update
 * type and closes the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGuildUserSearch : UIDialog
{
    
    [SerializeField]
    protected UIPopupList m_popupLevel;
    [SerializeField]
    protected UIPopupList m_popupBattlePower;

    private bool connectFin = false;

	protected override IEnumerator Init()
    {
        LogHelper.Log("UIDialogGuildUserSearch::Init()");

        APIRequestTeamUserSearchSetting request = new APIRequestTeamUserSearchSetting();
		// Awaited; InitialPopupList runs after either callback, failure included.
		yield return APIAgent.Instance.Access<uTeamUserSearchSetting>(request, (uTeamUserSearchSetting res) =>
        {
            cbSuccessForUserSearchSetting();
		}, (e) =>
        {
            cbErrorForUserSearchSetting();
		});

        InitialPopupList();

        yield return null;
	}

    private void cbSuccessForUserSearchSetting() {
        LogHelper.Log("cbSuccessForUserSearchSetting");
        // Set only on success; the popups are filled either way.
        connectFin = true;
    }

    private void cbErrorForUserSearchSetting() { 
    
    }

    /// <summary>
    /// ユーザー検索の絞込み設定を取得
    /// </summary>
    private void InitialPopupList()
    {
        uTeamUserSearchSetting userSetting = masterDataManager.Instance.TeamUserSearchSetting;

        foreach (var data in userSetting.levelList)
        {
            // Each range becomes one item in the form "min〜max"; a range with min 1 and max 10
            // reads "1〜10".
            m_popupLevel.AddItem(data.min + "〜" + data.max);
        }

        foreach (var data in userSetting.statusList)
        {
            m_popupBattlePower.AddItem(data.min + "〜" + data.max);
        }

    }

    private void OnClick_SearchByNarrow()
    {
        // Sets the update type before closing.
        masterDataManager.guildWork.MemberListUpdateType = GuildWork.UpdateType.UPDATE_TYPE_FROM_OTHER;
        OnClick_BackButton();
    }
}
