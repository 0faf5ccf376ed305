/*
 * Fills a play-statistics panel from a list of uPlayData records, each looked up by its
 * PlayDataId. Assigning PlayData stores the list and immediately runs ApplyParam, which writes
 * every wired label and composite toggle in one pass. The three lookup helpers at the end do the
 * searching and fall back to zero when the list or an entry is missing. DateFrom and DateTo are
 * read only during that pass, so they must be set before PlayData for the period label to use
 * them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIViewPlayData : MonoBehaviour
{
    [SerializeField, HeaderAttribute("label")]
    private UILabel Label_JOB_MASTER_TOTAL;

    [SerializeField]
    private UILabel
        Label_AVATAR_TOTAL,
        Label_RAID_DEFEAT_TOTAL,
        Label_RARE_RAID_DEFEAT_TOTAL,
        Label_USER_MATERIAL_TOTALL,
        Label_RAIDBOSS_DEFEAT_COMPLETE_TOTAL,
        Label_RARE_RAID_EXCHANGE_ITEM_TOTAL,
        Label_GUILDBATTLE_JOIN_TOTAL,
        Label_GUILDBATTLE_ACTION_COUNT_TOTAL,
        Label_GUILDBATTLE_BACK_POINT_TOTAL,
        Label_GUILDBATTLE_REVENGE_TOTAL,
        Label_GUILDBATTLE_IMPACT_ATTACK_MAX;

    [HeaderAttribute("Label_NEW"), SerializeField]
    private UILabel Label_Period;

    [SerializeField]
    private UILabel
        Label_GUILDBATTLE_ATTACK_POINT_TOTAL,
        Label_GUILDBATTLE_SUPPORT_POINT_TOTAL,
        Label_GUILDBATTLE_REVENGE_POINT_TOTAL,
        Label_GUILDBATTLE_ACTION_COUNT_AVERAGE,
        Label_GUILDBATTLE_ATTACK_WIN_PER,
        Label_GUILDBATTLE_DEFENSE_WIN_PER,
        Label_GUILDBATTLE_JOIN_PER,
        Label_GUILDBATTLE_OVERDRIVE_TOTAL;


    [SerializeField, HeaderAttribute("toggle")]
    private UICompositeToggle cToggle_GUILDBATTLE_JOIN_TOTAL;

    [SerializeField]
    private UICompositeToggle
        cToggle_GUILDBATTLE_ACTION_COUNT_TOTAL,
        cToggle_GUILDBATTLE_SUPPORT_POINT_TOTAL,
        cToggle_GUILDBATTLE_BACK_POINT_TOTAL,
        cToggle_GUILDBATTLE_REVENGE_TOTAL,
        cToggle_GUILDBATTLE_IMPACT_ATTACK_MAX;

    [SerializeField]
    private UICompositeToggle
        cToggle_JOB_MASTER_TOTAL,
        cToggle_AVATAR_TOTAL,
        cToggle_USER_MATERIAL_TOTAL,
        cToggle_RAIDBOSS_DEFEAT_COMPLETE_TOTAL,
        cToggle_RARE_RAID_EXCHANGE_ITEM_TOTAL;

    [HeaderAttribute("Toggle_NEW"),SerializeField]
    private UICompositeToggle cToggle_GUILDBATTLE_ACTION_COUNT_AVERAGE;

    [SerializeField]
    private UICompositeToggle
        cToggle_GUILDBATTLE_ATTACK_WIN_PER,
        cToggle_GUILDBATTLE_DEFENSE_WIN_PER,
        cToggle_GUILDBATTLE_JOIN_PER,
        cToggle_GUILDBATTLE_OVERDRIVE_TOTAL;

    /// <summary>
    /// Date strings for the period label, parsed with DateTime.Parse; if either one is null or
    /// empty the label shows "-" instead. Setting them does not refresh the panel by itself.
    /// </summary>
    public string DateFrom, DateTo;

    /// <summary>
    /// Null until PlayData is assigned; every lookup treats null as no data and returns zero.
    /// </summary>
    private List<uPlayData> playData;
    /// <summary>
    /// Write-only: each assignment, even of the same list, redraws the whole panel, and edits made
    /// inside the list afterwards are not shown until it is assigned again.
    /// </summary>
    public List<uPlayData> PlayData
    {
        set
        {
            playData = value;
            ApplyParam();
        }
    }

    /// <summary>
    /// Each widget is tested with Unity's object-to-bool conversion, which is false both for an
    /// empty inspector slot and for a destroyed object, so a missing widget is skipped rather than
    /// throwing. Several widgets are written more than once in this pass, and the last write is
    /// what stays on screen.
    /// </summary>
    private void ApplyParam()
    {

        if (Label_JOB_MASTER_TOTAL)
        {
            Label_JOB_MASTER_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.JOB_MASTER_TOTAL);
        }
        if (Label_AVATAR_TOTAL)
        {
            Label_AVATAR_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.AVATAR_TOTAL);
        }
        if (Label_RAID_DEFEAT_TOTAL)
        {
            Label_RAID_DEFEAT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.RAID_DEFEAT_TOTAL);
        }
        if (Label_RARE_RAID_DEFEAT_TOTAL)
        {
            Label_RARE_RAID_DEFEAT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.RARE_RAID_DEFEAT_TOTAL);
        }
        if (Label_USER_MATERIAL_TOTALL)
        {
            Label_USER_MATERIAL_TOTALL.text = PlayDataValue(uPlayData.PlayDataId.USER_MATERIAL_TOTAL);
        }
        if (Label_GUILDBATTLE_JOIN_TOTAL)
        {
            Label_GUILDBATTLE_JOIN_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_JOIN_TOTAL);
        }
        if (Label_GUILDBATTLE_ACTION_COUNT_TOTAL)
        {
            Label_GUILDBATTLE_ACTION_COUNT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_ACTION_COUNT_TOTAL);
        }
      
        if (Label_GUILDBATTLE_ATTACK_WIN_PER)
        {
            // The stored count is a percentage scaled by 10000 and shown with three decimals:
            // 523456 becomes 52.3456 and prints as "52.346". The later write from the
            // GUILDBATTLE_ATTACK_WIN_PERCENT entry replaces this text.
            Label_GUILDBATTLE_ATTACK_WIN_PER.text = string.Format("{0:f3}", PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PER) / 10000f);
        }

        if (Label_GUILDBATTLE_DEFENSE_WIN_PER)
        {
            // Same scale as the attack rate; the later write from GUILDBATTLE_DEFENSE_WIN_PERCENT
            // replaces this text.
            Label_GUILDBATTLE_DEFENSE_WIN_PER.text = string.Format("{0:f3}", PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PER) / 10000f);
        }

        if (Label_GUILDBATTLE_SUPPORT_POINT_TOTAL)
        {
            // This label is written again further down with the same id, so both writes give the
            // same text.
            Label_GUILDBATTLE_SUPPORT_POINT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_SUPPORT_POINT_TOTAL);
        }
        if (Label_GUILDBATTLE_BACK_POINT_TOTAL)
        {
            Label_GUILDBATTLE_BACK_POINT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_BACK_POINT_TOTAL);
        }
        if (Label_GUILDBATTLE_REVENGE_TOTAL)
        {
            Label_GUILDBATTLE_REVENGE_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_REVENGE_TOTAL);
        }
        if (Label_GUILDBATTLE_IMPACT_ATTACK_MAX)
        {
            Label_GUILDBATTLE_IMPACT_ATTACK_MAX.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_IMPACT_ATTACK_MAX);
        }
        if (Label_RAIDBOSS_DEFEAT_COMPLETE_TOTAL)
        {
            Label_RAIDBOSS_DEFEAT_COMPLETE_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.RAIDBOSS_DEFEAT_COMPLETE_TOTAL);
        }
        if (Label_RARE_RAID_EXCHANGE_ITEM_TOTAL)
        {
            Label_RARE_RAID_EXCHANGE_ITEM_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.RARE_RAID_EXCHANGE_ITEM_TOTAL);
        }

        // The period is shown only when a list has been assigned and both date strings are
        // non-empty; otherwise the label reads "-".
        if(Label_Period!=null)
        {
            if (playData != null)
            {
                if (!string.IsNullOrEmpty(DateFrom) && !string.IsNullOrEmpty(DateTo))
                {
                    // DateTime.Parse throws a FormatException on a string it cannot read, which
                    // ends ApplyParam here and leaves every later label and toggle unset.
                    DateTime _from = DateTime.Parse(DateFrom), _to = DateTime.Parse(DateTo);
                    Label_Period.text = UISupporter.GetDateString(_from) + "〜" + UISupporter.GetDateString(_to);
                }
                else
                {
                    Label_Period.text = "-";
                }
            }
            else
            {
                Label_Period.text = "-";
            }
        }
        // These labels read the _PT_, _CNT_ and _PERCENT ids. A label whose id has no entry in the
        // list shows "0", or "0.000" for the rates.
        if (Label_GUILDBATTLE_ATTACK_POINT_TOTAL != null)
        {
            Label_GUILDBATTLE_ATTACK_POINT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_PT_TOTAL);
        }
        if (Label_GUILDBATTLE_SUPPORT_POINT_TOTAL != null)
        {
            Label_GUILDBATTLE_SUPPORT_POINT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_SUPPORT_POINT_TOTAL);
        }
        if (Label_GUILDBATTLE_REVENGE_POINT_TOTAL != null)
        {
            Label_GUILDBATTLE_REVENGE_POINT_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_REVENGE_PT_TOTAL);
        }
        if (Label_GUILDBATTLE_ACTION_COUNT_AVERAGE != null)
        {
            Label_GUILDBATTLE_ACTION_COUNT_AVERAGE.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_ACTION_CNT_AVERAGE);
        }
        if (Label_GUILDBATTLE_ATTACK_WIN_PER != null)
        {
            // Because this write comes after the earlier one, the GUILDBATTLE_ATTACK_WIN_PERCENT
            // value is what the attack-rate label finally shows.
            Label_GUILDBATTLE_ATTACK_WIN_PER.text = string.Format("{0:f3}", PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PERCENT) / 10000f);
        }

        if (Label_GUILDBATTLE_DEFENSE_WIN_PER != null)
        {
            Label_GUILDBATTLE_DEFENSE_WIN_PER.text = string.Format("{0:f3}", PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PERCENT) / 10000f);
        }

        if (Label_GUILDBATTLE_JOIN_PER != null)
        {
            // The join rate uses the same scale: 10000 prints "1.000", and a missing entry prints
            // "0.000".
            Label_GUILDBATTLE_JOIN_PER.text = string.Format("{0:f3}", PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_JOIN_PERCENT) / 10000f);
        }
        if (Label_GUILDBATTLE_OVERDRIVE_TOTAL != null)
        {
            Label_GUILDBATTLE_OVERDRIVE_TOTAL.text = PlayDataValue(uPlayData.PlayDataId.GUILDBATTLE_OVERDRIVE_TOTAL);
        }


        // Each toggle's indexValue is set to the entry's rank, or to 0 when the list or the entry
        // is missing.
        if (cToggle_GUILDBATTLE_JOIN_TOTAL)
        {
            cToggle_GUILDBATTLE_JOIN_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_JOIN_TOTAL);
        }
        if (cToggle_GUILDBATTLE_ACTION_COUNT_TOTAL)
        {
            cToggle_GUILDBATTLE_ACTION_COUNT_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_ACTION_COUNT_TOTAL);
        }
        if (cToggle_GUILDBATTLE_ATTACK_WIN_PER)
        {
            // The attack-rate toggle is hidden when the recorded attack count is under 200. With
            // no list or no GUILDBATTLE_ATTACK_TOTAL entry the count is 0, so the toggle is
            // hidden. Nothing in this class sets it active again, so a later assignment with 200
            // or more still leaves it hidden.
            if (PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_TOTAL) < 200)  //200回以上は表示あり
            {
                cToggle_GUILDBATTLE_ATTACK_WIN_PER.gameObject.SetActive(false);
            }
            else
            {
                cToggle_GUILDBATTLE_ATTACK_WIN_PER.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PER);
            }
                
        }
        if (cToggle_GUILDBATTLE_DEFENSE_WIN_PER)
        {
            // The same 200 threshold is applied to GUILDBATTLE_DEFENSE_TOTAL, and once hidden the
            // defense-rate toggle is never reactivated here.
            if (PlayDataValueInt(uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_TOTAL) < 200)  //200回以上は表示あり
            {
                cToggle_GUILDBATTLE_DEFENSE_WIN_PER.gameObject.SetActive(false);
            }
            else
            {
                cToggle_GUILDBATTLE_DEFENSE_WIN_PER.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PER);
            }
        }
        if (cToggle_GUILDBATTLE_SUPPORT_POINT_TOTAL)
        {
            cToggle_GUILDBATTLE_SUPPORT_POINT_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_SUPPORT_POINT_TOTAL);
        }
        if (cToggle_GUILDBATTLE_IMPACT_ATTACK_MAX)
        {
            cToggle_GUILDBATTLE_IMPACT_ATTACK_MAX.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_IMPACT_ATTACK_MAX);
        }

        if (cToggle_JOB_MASTER_TOTAL)
        {
            cToggle_JOB_MASTER_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.JOB_MASTER_TOTAL);
        }
        if (cToggle_AVATAR_TOTAL)
        {
            cToggle_AVATAR_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.AVATAR_TOTAL);
        }
        if (cToggle_USER_MATERIAL_TOTAL)
        {
            cToggle_USER_MATERIAL_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.USER_MATERIAL_TOTAL);
        }
        if (cToggle_RAIDBOSS_DEFEAT_COMPLETE_TOTAL)
        {
            cToggle_RAIDBOSS_DEFEAT_COMPLETE_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.RAIDBOSS_DEFEAT_COMPLETE_TOTAL);
        }
        if (cToggle_RARE_RAID_EXCHANGE_ITEM_TOTAL)
        {
            cToggle_RARE_RAID_EXCHANGE_ITEM_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.RARE_RAID_EXCHANGE_ITEM_TOTAL);
        }
        if (cToggle_GUILDBATTLE_REVENGE_TOTAL)
        {
            cToggle_GUILDBATTLE_REVENGE_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_REVENGE_TOTAL);
        }
        if (cToggle_GUILDBATTLE_BACK_POINT_TOTAL)
        {
            cToggle_GUILDBATTLE_BACK_POINT_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_BACK_POINT_TOTAL);
        }

        if (cToggle_GUILDBATTLE_ACTION_COUNT_AVERAGE)
        {
            cToggle_GUILDBATTLE_ACTION_COUNT_AVERAGE.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_ACTION_CNT_AVERAGE);
        }
        // This runs even when the toggle was hidden above and replaces any rank set there with the
        // GUILDBATTLE_ATTACK_WIN_PERCENT rank. Only the toggle's active state reflects the
        // 200-attack threshold.
        if (cToggle_GUILDBATTLE_ATTACK_WIN_PER)
        {
            cToggle_GUILDBATTLE_ATTACK_WIN_PER.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PERCENT);
        }

        if (cToggle_GUILDBATTLE_DEFENSE_WIN_PER)
        {
            // As with the attack toggle, the defense toggle's index comes from the _PERCENT entry,
            // whatever the branch above did.
            cToggle_GUILDBATTLE_DEFENSE_WIN_PER.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PERCENT);
        }

        if (cToggle_GUILDBATTLE_JOIN_PER)
        {
            cToggle_GUILDBATTLE_JOIN_PER.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_JOIN_PERCENT);
        }
        if (cToggle_GUILDBATTLE_OVERDRIVE_TOTAL)
        {
            cToggle_GUILDBATTLE_OVERDRIVE_TOTAL.indexValue = PlayDataRank(uPlayData.PlayDataId.GUILDBATTLE_OVERDRIVE_TOTAL);
        }


    }

    /// <summary>
    /// A linear search returns the first entry with a matching id, and its count is formatted as
    /// "#,0": digits are grouped with commas and no decimals appear, so 1500 prints "1,500" and 0
    /// prints "0".
    /// </summary>
    private string PlayDataValue(uPlayData.PlayDataId _id)
    {
        if (playData == null) return "0";
        var data = playData.Find(x => x.playDataId == _id);
        if (data == null) return "0";
        return data.count.ToString("#,0");
    }
    /// <summary>
    /// Returns the raw count for arithmetic and threshold checks. It gives 0 for no list or no
    /// matching entry, which callers cannot tell apart from a real zero.
    /// </summary>
    private int PlayDataValueInt(uPlayData.PlayDataId _id)
    {
        if (playData == null) return 0;
        var data = playData.Find(x => x.playDataId == _id);
        if (data == null) return 0;
        return data.count;
    }
    /// <summary>
    /// Returns the rank of the first matching entry, which is used directly as a composite toggle
    /// index. It returns 0 when nothing matches, so index 0 also stands for the no-data state.
    /// </summary>
    private int PlayDataRank(uPlayData.PlayDataId _id)
    {
        if (playData == null) return 0;
        var data = playData.Find(x => x.playDataId == _id);
        if (data == null) return 0;
        return data.rank;
    }
}
