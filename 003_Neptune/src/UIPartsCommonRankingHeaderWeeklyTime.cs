/*
 * Shows the ranking period and a joined-league label in a weekly ranking header. The response
 * overload forwards only the start and end times, so the league label is cleared to the empty
 * default. ApplyParamDirect takes already formatted period text instead.
 */
using UnityEngine;

//=====================================================================
// 週間新ルールランキングヘッダーパーツ
//=====================================================================
public class UIPartsCommonRankingHeaderWeeklyTime : MonoBehaviour
{
    [SerializeField] private UILabel Label_Weekly_Time;
    [SerializeField] private UILabel Label_JoinLeague;

    public void ApplyParam(APIResponseCommonRankingGuild _item)
    {
        ApplyParam(_item.execStartTime, _item.execEndTime);
    }

    public void ApplyParam(string startTime, string endTime, string joinLeagueStr = "")
    {
        // The period is only rewritten when both times are non-empty; otherwise the previous text
        // stays.
        if (Label_Weekly_Time != null && !string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
        {
            Label_Weekly_Time.text = UISupporter.FormatTimeFromTo(startTime, endTime);
        }
        
    	if(Label_JoinLeague != null)
	    {
		    Label_JoinLeague.text = joinLeagueStr;
	    }
    }

    public void ApplyParamDirect(string startEndTimeText, string joinLeagueStr = "")
    {
        if (Label_Weekly_Time != null)
        {
            // Direct text is written as given, even when empty.
            Label_Weekly_Time.text = startEndTimeText;
        }

        ApplyParamLeague(joinLeagueStr);
    }

    public void ApplyParamLeague(string joinLeagueStr)
    {
    	if(Label_JoinLeague != null)
	    {
		    Label_JoinLeague.text = joinLeagueStr;
	    }
    }
}
