/*
 * Shows the details of one raid boss. Setting Id stores the boss id and at once fills the name,
 * attribute, weakness toggles, weak type and Spine model from master data through SetView. Init
 * then sends a dictionary-info request for that same id and yields until the success callback
 * raises isAPIFinish. That callback fills the open or closed state, the visited marks, the win
 * count, the event dates, damage, points, rank and league name from masterDataManager; on error
 * the dialog goes back instead. Id must therefore be assigned before Init runs.
 */
using System.Collections;
using System.Collections.Generic;
using SupportCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 出撃したRaidbossの詳細
/// </summary>
public class UIDialogSubjugationRareRaidInfoDetail : UIDialog {

    [SerializeField]
    private TMPro.TextMeshPro		enemyName;
    [SerializeField]
    private UILabel					labelRaidAttribute;
    [SerializeField]
    private List<UICompositeToggle>	toggleBossWeakAttribute;
    [SerializeField]
    private UIGrid					GroupAttirbute;
    [SerializeField]
    private UILabel					labelBossWeakType;

    [SerializeField]
    public SkeletonAnimation RaidSkeleton;

    [SerializeField]
    private GameObject Appear;
    [SerializeField]
    private GameObject Warning;

    [SerializeField]
    private GameObject ObjOpen;
    [SerializeField]
    private GameObject ObjClose;
    [SerializeField]
    private TMPro.TextMeshPro Rank;        // 順位
    [SerializeField]
    private TMPro.TextMeshPro totalWin;    // 討伐数
    [SerializeField]
    private TMPro.TextMeshPro leaguName;    // リーグ名
    [SerializeField]
    private UILabel openTime;      // 開催日時
    [SerializeField]
    private TMPro.TextMeshPro damage;      // 与ダメージ
    [SerializeField]
    private TMPro.TextMeshPro point;      // ポイント数

    /// <summary>
    /// Holds 0 until Id is assigned; both SetView and the request in Init read it.
    /// </summary>
    private int m_Id = 0;
    public int Id {
        // Each assignment redraws the master-data part straight away; an unknown id leaves the
        // earlier texts in place, because SetView returns early.
        set 
        {
            m_Id = value;
            SetView();
        }
    }

    /// <summary>
    /// Only the success callback sets this; Init polls it once per frame.
    /// </summary>
    private bool isAPIFinish = false;

    /// <summary>
    /// 初期化.
    /// </summary>
    override protected IEnumerator Init()
    {
        isAPIFinish = false;
        var request = new APIRequestRaidbossDictionaryInfo();
        request.raidbossId = m_Id;	// Raidboss図鑑の情報

        // The response object is not read here; the success callback takes its values from
        // masterDataManager instead.
        APIAgent.Instance.Access<uUserRaidbossList>(request, (res) =>
        {
            cbSuccessForRaidbossDictionaryInfo();
        }, (e) =>
        {   // エラー時のコールバック.
            cbErrorForRaidbossDictionaryInfo();
        });

        while (isAPIFinish == false)
        {
            yield return null;
        }
    }

    private void cbSuccessForRaidbossDictionaryInfo()
    {
        // Raised first so that Init's wait loop ends on its next frame.
        isAPIFinish = true;

        // Both are hidden first so that only one shows. An isOpen of 0 selects the closed object,
        // and any other value selects the open one.
        ObjOpen.SetActive(false);
        ObjClose.SetActive(false);
        if (masterDataManager.Instance.RaidbossDictionaryInfo.eventData.isOpen == 0)
        {
            ObjClose.SetActive(true);
        }
        else
        {
            ObjOpen.SetActive(true);
        }
        
        // 来訪済みのレアレイド
        bool isVisit = false;
        // The boss counts as visited if its id is in the owner list; the assist list is searched
        // only when the owner list has no match.
        for (int i = 0; i < masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.ownerRaidboss.Count; i++)
        {
            if (m_Id == masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.ownerRaidboss[i].raidbossId)
            {
                isVisit = true;
                break;
            }
        }
        if (isVisit == false)
        {
            for (int i = 0; i < masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.assistRaidboss.Count; i++)
            {
                if (m_Id == masterDataManager.Instance.UserRaidbossList.raidbossList.rareRaidList.assistRaidboss[i].raidbossId)
                {
                    isVisit = true;
                    break;
                }
            }
        }

        // Appear and Warning always share the same visited flag.
        Appear.SetActive(isVisit);
        Warning.SetActive(isVisit);

        // 討伐数を取得
        totalWin.text = string.Format("{0:#,0}", masterDataManager.Instance.RaidbossDictionaryInfo.totalWinCount);

        // 開催日程
        openTime.text = UtilsOmega.ToTimeFormat(masterDataManager.Instance.RaidbossDictionaryInfo.eventData.startTime, "yyyy/MM/dd") + "～" + UtilsOmega.ToTimeFormat(masterDataManager.Instance.RaidbossDictionaryInfo.eventData.endTime, "yyyy/MM/dd");
        // The "#,0" format groups thousands, so 1234567 becomes "1,234,567" and 0 becomes "0";
        // points below use the same format.
        damage.text = string.Format("{0:#,0}", masterDataManager.Instance.RaidbossDictionaryInfo.rankingData.damage);
        point.text = string.Format("{0:#,0}", masterDataManager.Instance.RaidbossDictionaryInfo.rankingData.point);
        // The rank string is shown as received, with no formatting.
        Rank.text = masterDataManager.Instance.RaidbossDictionaryInfo.rankingData.defeatRank;

        // リーグ名
        RareRaidbossLeagueData RankingData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(masterDataManager.Instance.RaidbossDictionaryInfo.rankingData.leagueId);
        // When no league matches leagueId, the league label keeps its earlier text.
        if (RankingData != null)
        {
            leaguName.text = RankingData.RareRaidbossLeagueName;
        }
    }

    /// <summary>
    /// A failed request closes the dialog through the back-button handler.
    /// </summary>
    private void cbErrorForRaidbossDictionaryInfo()
    {
        OnClick_BackButton();
    }

    private void SetView()
    {
        var RaidbossData = masterDataManager.Instance.GetRaidbossData(m_Id);
        // An id missing from master data changes no part of the view.
        if (RaidbossData == null)
        {
            return;
        }

        enemyName.text = RaidbossData.RaidbossName;

        // The attribute is a bit mask, and the first set bit in the order fire, ice, thunder,
        // light, dark wins. A mask with both fire and dark therefore shows only fire, and a mask
        // with none of these bits shows the all-attributes text. The bracketed hex prefix colours
        // the label.
        if ((RaidbossData.RaidbossAttribute & (int)(CardData.eCardAttribute.FIRE)) != 0)
        {
            labelRaidAttribute.text = "[d90000]火属性";
        }
        else if ((RaidbossData.RaidbossAttribute & (int)(CardData.eCardAttribute.ICE)) != 0)
        {
            labelRaidAttribute.text = "[0090f8]氷属性";
        }
        else if ((RaidbossData.RaidbossAttribute & (int)(CardData.eCardAttribute.THUNDER)) != 0)
        {
            labelRaidAttribute.text = "[1ad900]雷属性";
        }
        else if ((RaidbossData.RaidbossAttribute & (int)(CardData.eCardAttribute.LIGHT)) != 0)
        {
            labelRaidAttribute.text = "[efe100]光属性";
        }
        else if ((RaidbossData.RaidbossAttribute & (int)(CardData.eCardAttribute.DARK)) != 0)
        {
            labelRaidAttribute.text = "[9500b8]闇属性";
        }
        else
        {
            labelRaidAttribute.text = "全属性";
        }

        // The loop stops at the shorter of the two lists, so extra weaknesses are dropped and
        // extra toggles are left as they were. Each entry maps to toggle index 0–4 in the same bit
        // order; an entry with none of those bits keeps the toggle's earlier index.
        for (int i = 0; i < RaidbossData.WeakAttributeList.Count && i < toggleBossWeakAttribute.Count; i++)
        {
            toggleBossWeakAttribute[i].gameObject.SetActive(true);
            if ((RaidbossData.WeakAttributeList[i] & (int)(CardData.eCardAttribute.FIRE)) != 0)
            {
                toggleBossWeakAttribute[i].indexValue = 0;
            }
            else if ((RaidbossData.WeakAttributeList[i] & (int)(CardData.eCardAttribute.ICE)) != 0)
            {
                toggleBossWeakAttribute[i].indexValue = 1;
            }
            else if ((RaidbossData.WeakAttributeList[i] & (int)(CardData.eCardAttribute.THUNDER)) != 0)
            {
                toggleBossWeakAttribute[i].indexValue = 2;
            }
            else if ((RaidbossData.WeakAttributeList[i] & (int)(CardData.eCardAttribute.LIGHT)) != 0)
            {
                toggleBossWeakAttribute[i].indexValue = 3;
            }
            else if ((RaidbossData.WeakAttributeList[i] & (int)(CardData.eCardAttribute.DARK)) != 0)
            {
                toggleBossWeakAttribute[i].indexValue = 4;
            }
        }

        // Runs after the toggles are activated so that the grid lays out the ones now shown.
        GroupAttirbute.Reposition();
        labelBossWeakType.text = ((CardData.eCardType)RaidbossData.WeakType).GetAlias();

        // 対象のModelを表示
        if (RaidSkeleton != null)
        {
            var ModelID = RaidbossData.RaidbossId;

            // The id is padded to three digits, so id 7 gives
            // "Spine/Raid/Raid_007/Raid_007_SkeletonData".
            string ModelStr = string.Format("Spine/Raid/Raid_{0:D3}/Raid_{0:D3}_SkeletonData", ModelID);
            var SkeletonDataAsset = Resources.Load(ModelStr) as SkeletonDataAsset;
            // When no asset loads at that path, the skeleton keeps its current data.
            if (SkeletonDataAsset != null)
            {
                RaidSkeleton.skeletonDataAsset = SkeletonDataAsset;
                // Reset rebuilds the skeleton from the newly assigned asset.
                RaidSkeleton.Reset();
            }
        }
    }

    private void OnClick_Ranking()
    {
        // Opens the ranking page in a web-view dialog with an OK command and a close button on a
        // black background.
        UIDialogWebView.ShowDialog("ランキング", "information/InformationEventView", CommandType.OK, null, _partsType: UIDialogWebView.ePartsType.BGBLACKBTNCLOSE);
    }
}
