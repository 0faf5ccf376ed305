/*
 * Fills one side-by-side round panel of a battle-tower PvP result from a single uBattleTowerBattle
 * record. The AttackOrDefense field decides which deck of each player is compared: Attack pairs
 * the player's attack deck with the opponent's defense deck, and Defense swaps both. ApplyParam
 * first collects cost, record, power and deck figures for that pairing, then decides the round
 * outcome and fills labels, avatars and tints. Last, it adds one card-skill row per activated
 * skill under each side's table. The opponent's total, equip and type power stay masked unless the
 * player's current rank, or the optional old rank, is a beginner league.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マルチタワー勝敗結果画面UI（個々の情報操作）
/// </summary>
public class UIViewPvpResultsRoundSummary : MonoBehaviour
{
    /// <summary>
    /// UIStatus 攻撃判定or防御判定
    /// </summary>
    public enum ATTACK_OR_DEFENSE
    {
        /// <summary>
        /// Player attacks: the player's attack deck and challenging record face the opponent's
        /// defense deck and challenged record.
        /// </summary>
        Attack,
        /// <summary>
        /// Player defends: the player's defense deck and challenged record face the opponent's
        /// attack deck and challenging record.
        /// </summary>
        Defense,
    }

    /// <summary>
    /// UIStatus 攻撃判定or防御判定
    /// </summary>
    public ATTACK_OR_DEFENSE AttackOrDefense = ATTACK_OR_DEFENSE.Attack;


    /// <summary>
    /// Outcome selector set by ApplyParam: 0 normal-round loss, 1 normal-round win, 2 rank-up-round
    /// loss, 3 rank-up-round win.
    /// </summary>
    [SerializeField]
    UICompositeToggle Toggle_RoundResult;

    [SerializeField]
    UITexture Texture_MyAvatar;

    [SerializeField]
    UITexture Texture_VsAvatar;

    [SerializeField]
    UILabel Label_MyNickname;

    [SerializeField]
    UILabel Label_VsNickname;

    [SerializeField]
    UILabel Label_MyJobName;

    [SerializeField]
    UILabel Label_VsJobName;

    [SerializeField]
    UILabel Label_MyDeckCost;

    [SerializeField]
    UILabel Label_MyDeckMaxCost;

    [SerializeField]
    UILabel Label_VsDeckCost;

    [SerializeField]
    UILabel Label_VsDeckMaxCost;

    [SerializeField]
    UILabel Label_MyWinLose;

    [SerializeField]
    UILabel Label_VsWinLose;

    [SerializeField]
    UILabel Label_MyPower;

    /// <summary>
    /// Shows the sum Base + jobLevelBonus, not a separate value.
    /// </summary>
    [SerializeField]
    UILabel Label_MyPowerEquip;//装備

    [SerializeField]
    UILabel Label_MyPowerBase;//基礎

    /// <summary>
    /// Shows jobLevelBonus.
    /// </summary>
    [SerializeField]
    UILabel Label_MyPowerTypePlus;//種別ボーナス

    /// <summary>
    /// Shows otherBonus.
    /// </summary>
    [SerializeField]
    UILabel Label_MyPoweOtherPlus;//レベルボーナス

    /// <summary>
    /// Shows passiveBonus.
    /// </summary>
    [SerializeField]
    UILabel Label_MyPowerSupportMaterial;//サポート

    /// <summary>
    /// Shows skillBonus.
    /// </summary>
    [SerializeField]
    UILabel Label_MyTypePowerskill;//スキル

    /// <summary>
    /// Masked as "?????" unless a beginner-league rank applies, like the opponent's equip and
    /// type-bonus labels.
    /// </summary>
    [SerializeField]
    UILabel Label_VsPower;

    [SerializeField]
    UILabel Label_VsPowerEquip;

    [SerializeField]
    UILabel Label_VsPowerBase;

    [SerializeField]
    UILabel Label_VsPowerTypePlus;

    [SerializeField]
    UILabel Label_VsPoweOtherPlus;

    [SerializeField]
    UILabel Label_VsPowerSupportMaterial;

    [SerializeField]
    UILabel Label_VsTypePowerskill;

    /// <summary>
    /// Made visible only when the player's compared deck has no activated skill; left as it is when
    /// that deck is null.
    /// </summary>
    [SerializeField]
    UILabel Label_MySkillEmpty;

    [SerializeField]
    UILabel Label_VsSkillEmpty;

    // カードのスキル効果発動ログを表示するユーティリティ
    [SerializeField]
    UITable Table_MyCardSkills;

    /// <summary>
    /// Parent for the opponent's skill rows, laid out by Reposition at the end of ApplyParam.
    /// </summary>
    [SerializeField]
    UITable Table_VsCardSkills;

    [SerializeField]
    UISprite Sprite_MyCardSkillsBg;

    [SerializeField]
    UISprite Sprite_VsCardSkillsBg;

    [SerializeField]
    UISprite Sprite_MyCardSkillsInner;

    [SerializeField]
    UISprite Sprite_VsCardSkillsInner;

    /// <summary>
    /// 戦闘結果を適応
    /// </summary>
    /// <param name="_result">戦闘結果</param>
    public void ApplyParam(uBattleTowerBattle _result, bool _historyMode = false, int oldRank = -1)
    {
        // Logging happens before any field of _result is read.
        _result.DumpLog();

        // Stays None until one of the two branches below assigns it; anything other than Win later
        // counts as a loss for the toggle and the tint.
        uBattleTowerBattleResult.eResult rResult = uBattleTowerBattleResult.eResult.None;
        int nMyCost = 0;
        int nMyMaxCost = 0;
        int nVsCost = 0;
        int nVsMaxCost = 0;
        int nMyWin = 0;
        int nVsWin = 0;
        int nMyLose = 0;
        int nVsLose = 0;
        int nMyFix = 0;
        int nVsFix = 0;
        int nMyAfter = 0;
        int nVsAfter = 0;
        List<uBattleDeckData> rMyDeckData = null;
        List<uBattleDeckData> rVsDeckData = null;
        uRaidbossAttackResultValues rMyStatus = null;
        uRaidbossAttackResultValues rVsStatus = null;

        var myRank = _result.userStatus.rank;
        // Decided only from the player's current rank. The opponent reveal checks below also test
        // oldRank separately, so either source can unmask the figures.
        bool isBeginnerLeague = false;
        // The beginner-league check uses the player's own current rank. This flag alone is
        // enough to reveal the opponent's hidden power figures.
        BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(myRank);
        // The returned rank data is used without a null check, so every rank the server sends
        // needs a master entry.
        if (battleTowerRankData.IsBeginnerLeague)
        {
            isBeginnerLeague = true;
        }

        if (AttackOrDefense == ATTACK_OR_DEFENSE.Attack)
        {
            nMyCost = 0;
            // The deck cost is the sum of master-data Cost over the cards. Card ids with no master
            // entry add nothing, and a missing deck gives 0. For example, cards costing 4, 6 and
            // 10 give 20.
            if (_result.userDeck != null && _result.userDeck.attackDeck != null)
            {
                int _tmpCost = 0;
                foreach (var data in _result.userDeck.attackDeck)
                {
                    int cardId = data.cardId;
                    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
                    if (cardData != null)
                    {
                        _tmpCost += cardData.Cost;
                    }
                }
                nMyCost = _tmpCost;
            }
            nVsCost = 0;
            if (_result.vsUserDeck != null && _result.vsUserDeck.defenseDeck != null)
            {
                int _tmpCost = 0;
                foreach (var data in _result.vsUserDeck.defenseDeck)
                {
                    int cardId = data.cardId;
                    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
                    if (cardData != null)
                    {
                        _tmpCost += cardData.Cost;
                    }
                }
                nVsCost = _tmpCost;
            }
            // Each limit and record falls back to 0 when the status object is absent. The player's
            // figures come from the status before this battle, not the current one.
            nMyMaxCost = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.userData.attackDeckMaxCost : 0;
            nVsMaxCost = (_result.vsUserStatus != null) ? _result.vsUserStatus.userData.defenseDeckMaxCost : 0;
            // In attack mode the player is the challenger, so the player shows challenging wins
            // and losses and the opponent shows challenged ones.
            nMyWin = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.challengingWin : 0;
            nVsWin = (_result.vsUserStatus != null) ? _result.vsUserStatus.challengedWin : 0;
            nMyLose = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.challengingLose : 0;
            nVsLose = (_result.vsUserStatus != null) ? _result.vsUserStatus.challengedLose : 0;
            // The fix values decide a rank-up round when the server left the per-side result as
            // None. userDeck and vsUserDeck are dereferenced here without the null checks used for
            // the cost sums above.
            nMyFix = _result.userDeck.attackFix;
            nVsFix = _result.vsUserDeck.defenseFix;
            nMyAfter = _result.userDeck.attackAfter - _result.userDeck.attackBefore;
            nVsAfter = _result.vsUserDeck.defenseAfter - _result.vsUserDeck.defenseBefore;
            // These four references feed the power breakdown and the skill rows later. Only their
            // sides differ between the two branches.
            rMyDeckData = _result.userDeck.attackDeck;
            rVsDeckData = _result.vsUserDeck.defenseDeck;
            rMyStatus = _result.userDeck.attackValues;
            rVsStatus = _result.vsUserDeck.defenseValues;

            /* 親ラウンドの場合 */
            if (_result.isRankUpBattle == 1)
                rResult = _result.result.attack != uBattleTowerBattleResult.eResult.None
                    ? _result.result.attack
                    : (nMyFix > nVsFix
                        ? uBattleTowerBattleResult.eResult.Win
                        : uBattleTowerBattleResult.eResult.Lose
                    );

            /* 通常ラウンドの場合 */
            else
                rResult = _result.result.total;
        }
        else
        {
            // Mirror of the attack branch: the player's defense deck is costed against the
            // opponent's attack deck.
            nMyCost = 0;
            if (_result.userDeck != null && _result.userDeck.defenseDeck != null)
            {
                int _tmpCost = 0;
                foreach (var data in _result.userDeck.defenseDeck)
                {
                    int cardId = data.cardId;
                    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
                    if (cardData != null)
                    {
                        _tmpCost += cardData.Cost;
                    }
                }
                nMyCost = _tmpCost;
            }
            nVsCost = 0;
            if (_result.vsUserDeck != null && _result.vsUserDeck.attackDeck != null)
            {
                int _tmpCost = 0;
                foreach (var data in _result.vsUserDeck.attackDeck)
                {
                    int cardId = data.cardId;
                    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
                    if (cardData != null)
                    {
                        _tmpCost += cardData.Cost;
                    }
                }
                nVsCost = _tmpCost;
            }
            nMyMaxCost = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.userData.defenseDeckMaxCost : 0;
            nVsMaxCost = (_result.vsUserStatus != null) ? _result.vsUserStatus.userData.attackDeckMaxCost : 0;
            // Defending means the player was challenged, so the challenged/challenging record
            // fields swap compared with the attack branch.
            nMyWin = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.challengedWin : 0;
            nVsWin = (_result.vsUserStatus != null) ? _result.vsUserStatus.challengingWin : 0;
            nMyLose = (_result.beforeUserRankStatus != null) ? _result.beforeUserRankStatus.challengedLose : 0;
            nVsLose = (_result.vsUserStatus != null) ? _result.vsUserStatus.challengingLose : 0;
            nMyFix = _result.userDeck.defenseFix;
            nVsFix = _result.vsUserDeck.attackFix;
            nMyAfter = _result.userDeck.defenseAfter - _result.userDeck.defenseBefore;
            nVsAfter = _result.vsUserDeck.attackAfter - _result.vsUserDeck.attackBefore;
            rMyDeckData = _result.userDeck.defenseDeck;
            rVsDeckData = _result.vsUserDeck.attackDeck;
            rMyStatus = _result.userDeck.defenseValues;
            rVsStatus = _result.vsUserDeck.attackValues;

            /* 親ラウンドの場合 */
            if (_result.isRankUpBattle == 1)
                rResult = _result.result.defense != uBattleTowerBattleResult.eResult.None
                    ? _result.result.defense
                    : (nMyFix > nVsFix
                        ? uBattleTowerBattleResult.eResult.Win
                        : uBattleTowerBattleResult.eResult.Lose
                    );

            /* 通常ラウンドの場合 */
            else
                rResult = _result.result.total;
        }

        // Rank-up rounds use toggle indices 2 and 3 so they can look different from normal rounds
        // (0 and 1).
        if (_result.isRankUpBattle == 1)
        {
            Toggle_RoundResult.indexValue = (rResult == uBattleTowerBattleResult.eResult.Win) ? 3 : 2;
        }
        else
        {
            Toggle_RoundResult.indexValue = (rResult == uBattleTowerBattleResult.eResult.Win) ? 1 : 0;
        }
        if (_result.userStatus != null && _result.userStatus.userData != null)
        {
            // The player's avatar uses the PvP avatar id when it is nonzero and falls back to the
            // job avatar id. The opponent below always uses the job avatar id.
            int jobAvatarId = (_result.userStatus.userData.jobData.pvpAvatarId == 0) ? _result.userStatus.userData.jobData.jobAvatarId : _result.userStatus.userData.jobData.pvpAvatarId;
            // The texture is assigned in the callback when loading finishes, so the avatar can
            // appear after ApplyParam has returned. The color tint set below applies whenever the
            // texture arrives.
            RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(jobAvatarId, (x) =>
            {
                Texture_MyAvatar.mainTexture = x;
            });
        }
        if (_result.vsUserStatus != null && _result.vsUserStatus.userData != null)
        {
            RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(_result.vsUserStatus.userData.jobData.jobAvatarId, (x) =>
            {
                Texture_VsAvatar.mainTexture = x;
            });
        }

        // The winner keeps full brightness and the loser is dimmed to 50% grey. Any result other
        // than Win, None included, dims the player.
        if (rResult == uBattleTowerBattleResult.eResult.Win)
        {
            Texture_MyAvatar.color = new Color(1.0f, 1.0f, 1.0f);
            Texture_VsAvatar.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            Texture_MyAvatar.color = new Color(0.5f, 0.5f, 0.5f);
            Texture_VsAvatar.color = new Color(1.0f, 1.0f, 1.0f);
        }

        Label_MyNickname.text = (_result.userStatus != null && _result.userStatus.userData != null) ? _result.userStatus.userData.nickname : string.Empty;
        Label_VsNickname.text = (_result.vsUserStatus != null && _result.vsUserStatus.userData != null) ? _result.vsUserStatus.userData.nickname : string.Empty;
        // The job name comes from master data looked up by jobId. When the user data is missing,
        // the label is empty.
        Label_MyJobName.text = (_result.userStatus != null && _result.userStatus.userData != null) ? masterDataManager.Instance.GetJobData((int)_result.userStatus.userData.jobData.jobId).JobName : string.Empty;
        Label_VsJobName.text = (_result.vsUserStatus != null && _result.vsUserStatus.userData != null) ? masterDataManager.Instance.GetJobData((int)_result.vsUserStatus.userData.jobData.jobId).JobName : string.Empty;

        // The optional labels rely on Unity's object truth test, so an unassigned or destroyed
        // label is skipped rather than throwing.
        if (Label_MyDeckCost)
        {
            Label_MyDeckCost.text = nMyCost.ToString();
        }
        if (Label_MyDeckMaxCost)
        {
            Label_MyDeckMaxCost.text = nMyMaxCost.ToString();
        }
        if (Label_VsDeckCost)
        {
            Label_VsDeckCost.text = nVsCost.ToString();
        }
        if (Label_VsDeckMaxCost)
        {
            Label_VsDeckMaxCost.text = nVsMaxCost.ToString();
        }
        if (Label_MyWinLose)
        {
            // Renders a record such as 3 wins and 1 loss as "3勝1敗".
            Label_MyWinLose.text = string.Format("{0}勝{1}敗", nMyWin, nMyLose);
        }
        if (Label_VsWinLose)
        {
            Label_VsWinLose.text = string.Format("{0}勝{1}敗", nVsWin, nVsLose);
        }
        if (rMyStatus != null)
        {
            if (Label_MyPower)
            {
                // The "#,0" format adds thousands separators and no decimals, so 12345 shows as
                // "12,345".
                Label_MyPower.text = rMyStatus.total.ToString("#,0");
            }
            if (Label_MyPowerEquip)
            {
                // The equip figure is derived, for example Base 800 + jobLevelBonus 200 shows
                // "+1,000".
                int nEquip = rMyStatus.Base + rMyStatus.jobLevelBonus;
                if (nEquip <= 0)
                {
                    // A non-positive value switches the label to white. Positive values keep
                    // whatever color the label already has.
                    Label_MyPowerEquip.color = Color.white;
                }
                Label_MyPowerEquip.text = string.Format("+{0:#,0}", nEquip);
            }
            if (Label_MyPowerBase)
            {
                if (rMyStatus.Base <= 0)
                {
                    Label_MyPowerBase.color = Color.white;
                }
                Label_MyPowerBase.text = string.Format("+{0:#,0}", rMyStatus.Base);
            }
            if (Label_MyPowerTypePlus)
            {
                if (rMyStatus.jobLevelBonus <= 0)
                {
                    Label_MyPowerTypePlus.color = Color.white;
                }
                Label_MyPowerTypePlus.text = string.Format("+{0:#,0}", rMyStatus.jobLevelBonus);
            }
            if (Label_MyPoweOtherPlus)
            {
                if (rMyStatus.otherBonus <= 0)
                {
                    Label_MyPoweOtherPlus.color = Color.white;
                }
                Label_MyPoweOtherPlus.text = string.Format("+{0:#,0}", rMyStatus.otherBonus);
            }
            if (Label_MyTypePowerskill)
            {
                if (rMyStatus.skillBonus <= 0)
                {
                    Label_MyTypePowerskill.color = Color.white;
                }
                Label_MyTypePowerskill.text = string.Format("+{0:#,0}", rMyStatus.skillBonus);
            }
            if (Label_MyPowerSupportMaterial)
            {
                if (rMyStatus.passiveBonus <= 0)
                {
                    Label_MyPowerSupportMaterial.color = Color.white;
                }
                Label_MyPowerSupportMaterial.text = string.Format("+{0:#,0}", rMyStatus.passiveBonus);
            }
        }
        if (rVsStatus != null)
        {
            if (Label_VsPower)
            {
                // Starts masked and is overwritten only by one of the two beginner-league checks
                // below. Both can run, and they write the same text.
                Label_VsPower.text = "?????";
                // oldRank defaults to -1, which skips this check. Only a positive rank is looked
                // up, and its master data must exist.
                if (oldRank > 0)
                {
                    var rank = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

                    if (rank.IsBeginnerLeague)
                    {
                        Label_VsPower.text = rVsStatus.total.ToString("#,0");
                    }
                }


                if (isBeginnerLeague)
                {
                    Label_VsPower.text = rVsStatus.total.ToString("#,0");
                }
            }
            if (Label_VsPowerEquip)
            {
                // While masked, the label color is not changed. The white recolor for non-positive
                // values happens only when the figure is revealed.
                Label_VsPowerEquip.text = "+?????";
                if (oldRank > 0)
                {
                    var rank = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

                    if (rank.IsBeginnerLeague)
                    {
                        int nEquip = rVsStatus.Base + rVsStatus.jobLevelBonus;
                        if (nEquip <= 0)
                        {
                            Label_VsPowerEquip.color = Color.white;
                        }
                        Label_VsPowerEquip.text = string.Format("+{0:#,0}", nEquip);
                    }
                }

                if (isBeginnerLeague)
                {
                    int nEquip = rVsStatus.Base + rVsStatus.jobLevelBonus;
                    if (nEquip <= 0)
                    {
                        Label_VsPowerEquip.color = Color.white;
                    }
                    Label_VsPowerEquip.text = string.Format("+{0:#,0}", nEquip);
                }
            }
            // Base, other, skill and support bonuses of the opponent are always shown, whatever
            // the league.
            if (Label_VsPowerBase)
            {
                if (rVsStatus.Base <= 0)
                {
                    Label_VsPowerBase.color = Color.white;
                }
                Label_VsPowerBase.text = string.Format("+{0:#,0}", rVsStatus.Base);
            }
            if (Label_VsPowerTypePlus)
            {
                // When revealed, the type bonus never changes color, unlike the other breakdown
                // labels.
                Label_VsPowerTypePlus.text = "+?????";
                if (oldRank > 0)
                {
                    var rank = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

                    if (rank.IsBeginnerLeague)
                    {
                        Label_VsPowerTypePlus.text = string.Format("+{0:#,0}", rVsStatus.jobLevelBonus);
                    }
                }

                if (isBeginnerLeague)
                {
                    Label_VsPowerTypePlus.text = string.Format("+{0:#,0}", rVsStatus.jobLevelBonus);
                }

            }
            // Same display rule as the player's figures: a non-positive value turns white, and the
            // "+" prefix is always added.
            if (Label_VsPoweOtherPlus)
            {
                if (rVsStatus.otherBonus <= 0)
                {
                    Label_VsPoweOtherPlus.color = Color.white;
                }
                Label_VsPoweOtherPlus.text = string.Format("+{0:#,0}", rVsStatus.otherBonus);
            }
            if (Label_VsTypePowerskill)
            {
                if (rVsStatus.skillBonus <= 0)
                {
                    Label_VsTypePowerskill.color = Color.white;
                }
                Label_VsTypePowerskill.text = string.Format("+{0:#,0}", rVsStatus.skillBonus);
            }
            if (Label_VsPowerSupportMaterial)
            {
                if (rVsStatus.passiveBonus <= 0)
                {
                    Label_VsPowerSupportMaterial.color = Color.white;
                }
                Label_VsPowerSupportMaterial.text = string.Format("+{0:#,0}", rVsStatus.passiveBonus);
            }
        }
        // These counts size the skill backgrounds at the end. A null deck leaves the count at 0.
        int nMyCardSkillsCount = 0;
        if (rMyDeckData != null)
        {
            // 発動したカードスキルエフェクトだけに絞る
            List<uBattleDeckData> rCardSkillsOnly = rMyDeckData.FindAll(x => x.skillActivateFlg == true);
            nMyCardSkillsCount = rCardSkillsOnly.Count;

            foreach (var item in rCardSkillsOnly)
            {
                // Each activated skill gets a new row parented to the player's table. This call
                // adds rows without removing any earlier ones.
                UIPartsPVPResultCardSkill rUI = RsGUIManager.CreateUI<UIPartsPVPResultCardSkill>("UIPartsPVPResultCardSkill", Table_MyCardSkills.gameObject);

                // スキル効果発動のログを一覧で表示する枠が小さいためサイズ調整
                if (_historyMode)
                {
                    rUI.transform.localScale = new Vector3(0.85f, 0.85f);
                }

                // SetData receives the whole deck entry of the card whose skill activated.
                rUI.SetData(item);
            }
            // The empty-state label shows exactly when no card in this deck activated a skill.
            if (Label_MySkillEmpty)
            {
                Label_MySkillEmpty.gameObject.SetActive(rCardSkillsOnly.Count == 0);
            }

        }
        int nVsCardSkillsCount = 0;
        if (rVsDeckData != null)
        {
            // 発動したカードスキルエフェクトだけに絞る
            List<uBattleDeckData> rCardSkillsOnly = rVsDeckData.FindAll(x => x.skillActivateFlg == true);
            nVsCardSkillsCount = rCardSkillsOnly.Count;

            foreach (var item in rCardSkillsOnly)
            {
                // Opponent rows are built the same way under the opponent's table, with the same
                // history-mode scaling.
                UIPartsPVPResultCardSkill rUI = RsGUIManager.CreateUI<UIPartsPVPResultCardSkill>("UIPartsPVPResultCardSkill", Table_VsCardSkills.gameObject);

                // スキル効果発動のログを一覧で表示する枠が小さいためサイズ調整
                if (_historyMode)
                {
                    rUI.transform.localScale = new Vector3(0.85f, 0.85f);
                }

                rUI.SetData(item);
            }
            if (Label_VsSkillEmpty)
            {
                Label_VsSkillEmpty.gameObject.SetActive(rCardSkillsOnly.Count == 0);
            }
        }
        // Reposition lays out the rows just added. It runs for both tables even when a deck was
        // null and nothing was added.
        Table_MyCardSkills.Reposition();
        Table_VsCardSkills.Reposition();

        // Both backgrounds take the height of the longer list so the two columns line up. For
        // example, 3 and 5 rows give 50 × 5 = 250 for each.
        int iMaximumRowOfCardSkills = Mathf.Max(nMyCardSkillsCount, nVsCardSkillsCount);
        // With no activated skills on either side, the background heights keep their previous or
        // prefab values.
        if (iMaximumRowOfCardSkills > 0)
        {
            Sprite_MyCardSkillsBg.height = 50 * iMaximumRowOfCardSkills;
            Sprite_VsCardSkillsBg.height = 50 * iMaximumRowOfCardSkills;
        }
    }
}
