/*
 * Chooses which timeline take and start frame to jump to from the player's stored tutorial state,
 * so timeline events can branch. Each public selector reads one or more values through a protected
 * getter, compares them against thresholds or flags, and hands the chosen take name and frame to
 * CancelAndPlay. Every getter reads masterDataManager.Instance.UserTutorialUseInfo, falls back to
 * 0 or false when it is null, and returns the matching inspector DBG value instead whenever
 * IsDebug is set. CancelAndPlay removes AMTween components on two named objects, sets
 * Time.timeScale to 0, starts the take, and a one-frame coroutine restores the saved scale.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// タイムラインツール用フレームジャンプブリッジクラス
/// </summary>
public class TimelineFrameSelector : MonoBehaviour {

    /*-------------------------------------------------------*/
    // デバッグ用変数
    /*-------------------------------------------------------*/
    [SerializeField]
    private bool IsDebug = false;
    /// <summary>
    /// These inspector values are read only when IsDebug is true; each getter then returns its
    /// matching field here and ignores the stored user data entirely.
    /// </summary>
    [SerializeField]
    private int DBGGold = 0;
    [SerializeField]
    private int DBGMana = 0;
    [SerializeField]
    private int DBGplatinum = 0;
    [SerializeField]
    private bool DBGIsUsedPlatinum = false;
    [SerializeField]
    private int DBGSubjugationCount = 0;
    [SerializeField]
    private int DBGSubdueWarfareTroopsNo = 0;
    [SerializeField]
    private bool DBGIsMemberOfGuild = false;
    [SerializeField]
    private bool DBGIsSubdueWarfareParticipation = false;
    [SerializeField]
    private bool DBGIsRookieLeagueClear = false;
    [SerializeField]
    private bool DBGIsMoreIntermediateLeague = false;
    [SerializeField]
    private bool DBGIsHaveExcalibur = false;

    // いじらないゾーン
    // 処理中タイムスケール値を保持する
    private float m_keppTimeScale;
    /// <summary>
    /// Set while a restore coroutine is outstanding, so a second CancelAndPlay in that window does
    /// not overwrite m_keppTimeScale with the 0 it has just written.
    /// </summary>
    private bool m_resumePending;
    // AMTweenをキャンセルする対象オブジェクト名
    [SerializeField]
    private string go1 = "SP";

    /// <summary>
    /// Not serialized, unlike go1, so this object name can only change in code.
    /// </summary>
    private string go2 = "AnimatorRoot";
    // いじらないゾーンはここまで



    /// <summary>
    /// ギルドコイン数による遷移先の決定
    /// </summary>
    public void GoldSelector(int gold, string moreTakeName, int moreFrame, string lessTakeName, int lessFrame)
    {
        // The threshold is inclusive: with gold 100, a count of 100 takes the more branch and 99
        // takes the less branch.
        int goldCount = GetGoldCount();

        if (goldCount >= gold)
        {
            CancelAndPlay(moreTakeName, moreFrame);
        }
        else
        {
            CancelAndPlay(lessTakeName, lessFrame);
        }
    }



    /// <summary>
    /// 受注数による遷移先の決定
    /// </summary>
    public void SubjugationSelector(int count, string moreTakeName, int moreFrame, string lessTakeName, int lessFrame, string zeroTakeName, int zeroFrame)
    {
        int maxCount = GetSubjugationCount();

        // Zero is tested first, so it wins even when count is 0 or negative; for example with
        // count 3, a total of 0 plays the zero take, 3 plays more and 2 plays less.
        if( maxCount == 0)
        {
            CancelAndPlay(zeroTakeName, zeroFrame);
        }
        else if (maxCount >= count)
        {
            CancelAndPlay(moreTakeName, moreFrame);
        }
        else
        {
            CancelAndPlay(lessTakeName, lessFrame);
        }
    }



    /// <summary>
    /// マナ数による遷移先の決定
    /// </summary>
    public void ManaSelector(int mana, string moreTakeName, int moreFrame, string lessTakeName, int lessFrame)
    {
        // Same inclusive rule as GoldSelector: mana equal to the threshold takes the more branch.
        int manaCount = GetManaCount();

        if (manaCount >= mana)
        {
            CancelAndPlay(moreTakeName, moreFrame);
        }
        else
        {
            CancelAndPlay(lessTakeName, lessFrame);
        }
    }



    /// <summary>
    /// ギルド所属有無による遷移先の決定
    /// </summary>
    public void MemberOfGuildSelector(string yesTakeName, int yesFrame, string noTakeName, int noFrame)
    {
        bool isMemberGuild = IsMemberOfGuild();

        if (isMemberGuild)
        {
            CancelAndPlay(yesTakeName, yesFrame);
        }
        else
        {
            CancelAndPlay(noTakeName, noFrame);
        }
    }



    /// <summary>
    /// 守護決闘への参戦有無による遷移先の決定
    /// </summary>
    public void SubdueWarfareParticipationSelector(string yesTakeName, int yesFrame, string noTakeName, int noFrame)
    {
        bool isSubdueWarfareParticipation = IsSubdueWarfareParticipation();

        if (isSubdueWarfareParticipation)
        {
            CancelAndPlay(yesTakeName, yesFrame);
        }
        else
        {
            CancelAndPlay(noTakeName, noFrame);
        }
    }



    /// <summary>
    /// 守護決闘への参戦部隊番号による遷移先の決定
    /// </summary>
    public void SubdueWarfareTroopsSelector(string Select1Name, int Select1Frame, string Select2Name, int Select2Frame, string Select3Name, int Select3Frame, string Select4Name, int Select4Frame, string Select5Name, int Select5Frame)
    {
        bool isMemberGuild = IsMemberOfGuild();
        int no = GetSubdueWarfareTroopsNo();

        // Non-members always get Select5; members get the take matching troop number 1 to 4, and
        // any other number, including 0 from missing team data, also falls through to Select5.
        if (isMemberGuild)
        {
            if (no == 1)
            {
                CancelAndPlay(Select1Name, Select1Frame);
            }
            else if (no == 2)
            {
                CancelAndPlay(Select2Name, Select2Frame);
            }
            else if (no == 3)
            {
                CancelAndPlay(Select3Name, Select3Frame);
            }
            else if (no == 4)
            {
                CancelAndPlay(Select4Name, Select4Frame);
            }
            else
            {
                CancelAndPlay(Select5Name, Select5Frame);
            }
        }
        else
        {
            CancelAndPlay(Select5Name, Select5Frame);
        }
    }



    /// <summary>
    /// [サキュラ編]第一話再生時の遷移先の決定
    /// </summary>
    public void SakuraStoryEpisode1Selector(string Select1Name, int Select1Frame, string Select2Name, int Select2Frame, string Select3Name, int Select3Frame)
    {

        // Outside debug mode btRank decides both checks: rank 5 or less plays Select1, rank 6
        // plays Select2, and rank 7 or more plays Select3. With IsDebug the two flags come from
        // separate fields, so rookie false with intermediate true still plays Select1.
        bool isRookieLeagueClear = IsRookieLeagueClear();

        if (!isRookieLeagueClear)
        {
            CancelAndPlay(Select1Name, Select1Frame);
        }
        else
        {
            bool isMoreIntermediateLeague = IsMoreIntermediateLeague();

            if (!isMoreIntermediateLeague)
            {
                CancelAndPlay(Select2Name, Select2Frame);
            }
            else
            {
                CancelAndPlay(Select3Name, Select3Frame);
            }
        }

    }



    /// <summary>
    /// [ガイ編]第一話再生時の遷移先の決定
    /// </summary>
    public void GaiStoryEpisode1Selector(string Select1Name, int Select1Frame, string Select2Name, int Select2Frame, string Select3Name, int Select3Frame, string Select4Name, int Select4Frame, string Select5Name, int Select5Frame)
    {
        bool isMemberGuild = IsMemberOfGuild();

        if (isMemberGuild)
        {
            // The used-medal flag is checked only for guild members and takes priority over the
            // medal count; non-members never reach Select5.
            bool isUsedPlatinumMedal = IsUsedPlatinumMedal();
            if (isUsedPlatinumMedal)
            {
                CancelAndPlay(Select5Name, Select5Frame);
                return;
            }

            int platinumMedal = GetPlatinumMedalCount();
            // A count of 0 or below picks the first take of each pair: members get Select1 or
            // Select2, non-members Select3 or Select4.
            if (platinumMedal <= 0)
            {
                CancelAndPlay(Select1Name, Select1Frame);
            }
            else
            {
                CancelAndPlay(Select2Name, Select2Frame);
            }
        }
        else
        {
            int platinumMedal = GetPlatinumMedalCount();
            if (platinumMedal <= 0)
            {
                CancelAndPlay(Select3Name, Select3Frame);
            }
            else
            {
                CancelAndPlay(Select4Name, Select4Frame);
            }
        }

    }





    /*-------------------------------------------------------*/
    // ここからソース中身
    /*-------------------------------------------------------*/

    /// <summary>
    /// 再生前、対象オブジェクトのAMTweenをキャンセルしてから
    /// タイムラインを再生する、ついでに再生処理のみタイムスケールを0にし再生処理が終わったら戻す
    /// </summary>
    protected void CancelAndPlay(string takeName, int frame)
    {
        // Both objects are looked up by name on every call; a missing object gives null, which
        // CancelAMTweens ignores.
        GameObject go1obj = GameObject.Find(go1);
        GameObject go2obj = GameObject.Find(go2);

        CancelAMTweens(go1obj);
        CancelAMTweens(go2obj);

        // 処理中TimeScaleを0に設定 (a scale saved while a resume is still pending is kept)
        if (!m_resumePending)
        {
            // Example: with scale 1 and two calls before the coroutine runs, the first call saves
            // 1, the second skips this save, and the restore sets 1 rather than 0.
            m_keppTimeScale = Time.timeScale;
        }
        m_resumePending = true;
        Time.timeScale = 0.0f;

        // 開始フレームを指定してタイムラインを再生
        AnimatorTimeline.PlayFromFrame(takeName, frame, false);

        // 後でタイムスケールを戻す処理を呼び出す
        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }


    /// <summary>
    /// Waits exactly one frame; yield return null resumes on the next frame regardless of
    /// Time.timeScale, so the zeroed scale cannot stall it. It then restores the saved scale and
    /// clears the pending flag so the next CancelAndPlay saves a fresh value.
    /// </summary>
    protected System.Collections.IEnumerator AnimatorTimelineResume()
    {
        for (int i = 0; i < 1; i++)
        {
            yield return null;
        }

        Time.timeScale = m_keppTimeScale;
        m_resumePending = false;
    }



    /// <summary>
    /// 目的のゲームオブジェクトのAMTweenを削除する
    /// </summary>
    protected void CancelAMTweens(GameObject go)
    {
        // ゲームオブジェクトが無ければ何もしない
        if (go == null)
        {
            return;
        }

        // アタッチされたAMTweenを全て削除
        var tweens = go.GetComponentsInChildren<AMTween>(true);
        // The true argument to GetComponentsInChildren includes inactive children, so tweens on
        // disabled descendants are removed as well; Unity applies Destroy at the end of the frame.
        foreach (var tween in tweens)
        {
            GameObject.Destroy(tween);
        }
        // Tweenリストからもキャンセル
        AMTweenLouncher.Instance.Stop(go, true);
    }



    /// <summary>
    /// 現在のギルドコイン数を取得
    /// </summary>
    protected int GetGoldCount()
    {
        // Starting at 0 means a null UserTutorialUseInfo yields 0, which GoldSelector treats as
        // below any positive threshold.
        int retGoldCount = 0;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            retGoldCount += masterDataManager.Instance.UserTutorialUseInfo.guildCoin;
        }

        // デバッグ
        if (IsDebug)
        {
            // The debug value replaces the stored value rather than adding to it; every getter
            // below follows the same pattern.
            retGoldCount = DBGGold;
        }

        return retGoldCount;
    }



    /// <summary>
    /// 現在のマナ数を取得
    /// </summary>
    protected int GetManaCount()
    {
        int retManaCount = 0;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // userMoney is the field counted as mana.
            retManaCount += masterDataManager.Instance.UserTutorialUseInfo.userMoney;
        }

        // デバッグ
        if (IsDebug)
        {
            retManaCount = DBGMana;
        }

        return retManaCount;
    }



    /// <summary>
    /// 現在のプラチナメダル数を取得
    /// </summary>
    protected int GetPlatinumMedalCount()
    {
        int retPlatinumMedal = 0;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Reads the guildCoin field, so outside debug mode this returns the same number as
            // GetGoldCount.
            retPlatinumMedal += masterDataManager.Instance.UserTutorialUseInfo.guildCoin;
        }

        // デバッグ
        if (IsDebug)
        {
            retPlatinumMedal = DBGplatinum;
        }

        return retPlatinumMedal;
    }



    /// <summary>
    /// 1回でも使用したことがあるか
    /// </summary>
    protected bool IsUsedPlatinumMedal()
    {
        bool isUsedPlatinumMedal = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Only the exact value 1 counts as used; any other value leaves the result false.
            if (masterDataManager.Instance.UserTutorialUseInfo.guildCoinUsed == 1)
            {
                isUsedPlatinumMedal = true;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            isUsedPlatinumMedal = DBGIsUsedPlatinum;
        }

        return isUsedPlatinumMedal;
    }



    /// <summary>
    /// 受注数の合計取得
    /// </summary>
    protected int GetSubjugationCount()
    {
        int retSubjugationCount = 0;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // The result is the sum of both counters; for example 2 rare and 1 normal results give
            // 3.
            retSubjugationCount += masterDataManager.Instance.UserTutorialUseInfo.rareRaidResultCnt;
            retSubjugationCount += masterDataManager.Instance.UserTutorialUseInfo.raidResultCnt;
        }

        // デバッグ
        if (IsDebug)
        {
            retSubjugationCount = DBGSubjugationCount;
        }

        return retSubjugationCount;
    }





    /// <summary>
    /// Returns subjugationTeam.selectionGroupId, or 0 when either UserTutorialUseInfo or
    /// subjugationTeam is null.
    /// </summary>
    private int GetSubdueWarfareTroopsNo()
    {
        int retSubjugationCount = 0;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            if (masterDataManager.Instance.UserTutorialUseInfo.subjugationTeam != null)
            {
                retSubjugationCount = masterDataManager.Instance.UserTutorialUseInfo.subjugationTeam.selectionGroupId;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            retSubjugationCount = DBGSubdueWarfareTroopsNo;
        }

        return retSubjugationCount;
    }

    /// <summary>
    /// ギルドに所属しているかどうか
    /// </summary>
    protected bool IsMemberOfGuild()
    {
        bool isMemberOfGuild = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            isMemberOfGuild = masterDataManager.Instance.UserTutorialUseInfo.isTeam;
        }

        // デバッグ
        if (IsDebug)
        {
            isMemberOfGuild = DBGIsMemberOfGuild;
        }

        return isMemberOfGuild;
    }



    /// <summary>
    /// 守護決闘への参戦するかどうか
    /// </summary>
    protected bool IsSubdueWarfareParticipation()
    {
        bool isSubdueWarfareParticipation = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Only a value of exactly 1 means participation.
            if (masterDataManager.Instance.UserTutorialUseInfo.subjugationJoin == 1)
            {
                isSubdueWarfareParticipation = true;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            isSubdueWarfareParticipation = DBGIsSubdueWarfareParticipation;
        }

        return isSubdueWarfareParticipation;
    }



    /// <summary>
    /// ルーキーカップクリアしているかどうか
    /// </summary>
    protected bool IsRookieLeagueClear()
    {
        bool isRookieLeagueClear = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Strictly greater than 5, so rank 5 is not clear and rank 6 is.
            if (masterDataManager.Instance.UserTutorialUseInfo.btRank > 5)
            {
                isRookieLeagueClear = true;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            isRookieLeagueClear = DBGIsRookieLeagueClear;
        }

        return isRookieLeagueClear;
    }



    /// <summary>
    /// エクスカリバー所持しているかどうか
    /// </summary>
    protected bool IsHaveExcalibur()
    {
        bool isHaveExcalibur = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Only an excaliburFlg of exactly 1 counts as owned.
            if (masterDataManager.Instance.UserTutorialUseInfo.excaliburFlg == 1)
            {
                isHaveExcalibur = true;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            isHaveExcalibur = DBGIsHaveExcalibur;
        }

        return isHaveExcalibur;
    }



    /// <summary>
    /// インターミディエイトCにランクアップしているかどうか
    /// </summary>
    protected bool IsMoreIntermediateLeague()
    {
        bool isMoreIntermediateLeague = false;

        if (masterDataManager.Instance.UserTutorialUseInfo != null)
        {
            // Inclusive at 7, so rank 6 and below return false.
            if (masterDataManager.Instance.UserTutorialUseInfo.btRank >= 7)
            {
                isMoreIntermediateLeague = true;
            }
        }

        // デバッグ
        if (IsDebug)
        {
            isMoreIntermediateLeague = DBGIsMoreIntermediateLeague;
        }

        return isMoreIntermediateLeague;
    }




};
