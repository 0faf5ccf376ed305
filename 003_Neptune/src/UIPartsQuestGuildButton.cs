/*
 * Drives the guild battle button on the quest screen. SetValue reads the user's guild battle entry
 * info from masterDataManager and hides all five state panels. It then turns on the panels for one
 * state, chosen by team membership and battle sequence. For running or upcoming battles it points
 * the countdown timer at the matching time and registers SetValue itself as the finish callback,
 * so the button rechecks its state whenever a countdown runs out.
 */
using UnityEngine;

public class UIPartsQuestGuildButton : MonoBehaviour
{
    [SerializeField]
    private UIPartsCountDownTimerTextM CDTimer_RemainTime;
    [SerializeField]
    private GameObject remainingTime;
    [SerializeField]
    private GameObject battleNow;
    [SerializeField]
    private TMPro.TextMeshPro titleNow;
    [SerializeField]
    private GameObject battleBefore;
    [SerializeField]
    private TMPro.TextMeshPro titleBefore;
    [SerializeField]
    private GameObject battleEnd;
    [SerializeField]
    private GameObject battleNoEntry;

    public void SetValue()
    {
        var entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
        var battleData = entryInfo.guildbattleData;
        var subsubgationEvent = entryInfo.subjugationEventData;
        // Everything is hidden first so that a repeated call, such as the one from the countdown
        // callback, never leaves a panel from the previous state visible.
        remainingTime.SetActive(false);
        battleNow.SetActive(false);
        battleBefore.SetActive(false);
        battleEnd.SetActive(false);
        battleNoEntry.SetActive(false);
        string status = string.Empty;
        //自ギルドに所属していなかったら
        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            // Reached when the user has no team or no team data: only the no-entry panel shows,
            // the status prefix stays empty and no timer is set.
            battleNoEntry.SetActive(true);
        }
        else
        {
            //GetAliasつかってます
            status = entryInfo.GuildbattleStatus.GetAlias();
            if (entryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.NORMAL_GVG)
            {
            }
            else if (entryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
            {
            }

            // The battle status alias read above prefixes both title texts. Any sequence value not
            // matched by the branches here falls to the last one, which counts down to the
            // scheduled start time.
            if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
            {
                if (CDTimer_RemainTime)
                {
                    // While the battle runs, the timer counts to its end time; when it fires,
                    // SetValue reruns and shows the panel for whatever sequence the entry info
                    // then reports.
                    CDTimer_RemainTime.SetEndTime(battleData.BattleEndTime);
                    CDTimer_RemainTime.CountdownFinishCallback = SetValue;
                }
                titleNow.SetText(status + "開戦中", 0f);
                battleNow.SetActive(true);
                remainingTime.SetActive(true);
            } 
            else if(entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.NO_ENTRY) {
                battleNoEntry.SetActive(true);
            }
            else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.TODAY_END)
            {
                battleEnd.SetActive(true);
            }
            else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
            {                
                if (CDTimer_RemainTime)
                {
                    // After matching, the countdown targets the battle data's own start time,
                    // whereas the final branch uses the entry info's scheduled start time.
                    CDTimer_RemainTime.SetEndTime(battleData.BattleStartTime);
                    CDTimer_RemainTime.CountdownFinishCallback = SetValue;
                }
                titleBefore.SetText(status + "開戦まで", 0f);
                battleBefore.SetActive(true);
                remainingTime.SetActive(true);
            }
            else
            {
                if (CDTimer_RemainTime)
                {
                    CDTimer_RemainTime.SetEndTime(entryInfo.ScheduledBattleStartTime);
                    CDTimer_RemainTime.CountdownFinishCallback = SetValue;
                }
                titleBefore.SetText(status + "開戦まで", 0f);
                battleBefore.SetActive(true);
                remainingTime.SetActive(true);
            }
        }
    }
}
