/*
 * Carries the result of one guild battle attack: who attacked with which ability, the nested
 * battle result, the team statuses, the caller's status and the diffs of users whose effects
 * fired. Its properties read that nested data to answer display questions such as win or lose,
 * overkill, trap, counter, cut-in and remaining overdrive time. They compare ids against the
 * logged-in user from NpOAuth, the team from masterDataManager and the members known to
 * UIScreenGuildBattle.GvgStatus. IsValid checks for a non-empty battleResult and a known ability;
 * several other properties read result or teamList with no null check of their own, so they assume
 * that state.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：攻撃 APIコールバック
/// </summary>
public class APISocketCallbackGvGAttack : APISocketCallbackBase
{
    // 戦闘の最終結果（これのみ親の階層で受けている）
    public enum eTotalResult : int
    {
        /// <summary>
        /// None is returned when there is no battle result to judge.
        /// </summary>
        [RsEnumAlias("")] None = 0,
        [RsEnumAlias("勝利")] Win = 1,
        [RsEnumAlias("敗北")] Lose = 2,
    }

    public int status;
    public string activityId;               //イベントキャンペーンのID
    public int ownerUserId;                 //ownerId
    public int abilityId;                   //スキルID
    public APISocketCallbackGvGBattleResult result;
    public List<APISocketCallbackGvGTeamStatus> teamList;
    public APISocketCallbackGvGMyStatus userData;
    public List<APISocketCallbackGvGUserDiffDataContainer> activateUserList;

    /// <summary>
    /// Read from master data on every access and compared against the teamId of teamList entries.
    /// </summary>
    private int MyTeamId { get { return masterDataManager.Instance.UserTeamInfo.teamData.teamId; } }

    /// <summary>
    /// Returns the first container whose userData.userId matches, so with duplicate ids the
    /// earliest entry wins; a null list or no match gives null.
    /// </summary>
    public APISocketCallbackGvGUserDiffData UserDataDiff(int _userId)
    {
        if (activateUserList==null) return null;
        APISocketCallbackGvGUserDiffDataContainer user = activateUserList.Find(x => x.userData.userId==_userId);
        if (user==null) return null;
        return user.userData;
    }

    // 自分のチーム情報（取得できなければnull）
    public APISocketCallbackGvGTeamStatus MyTeamStatus {
        // Gives null when no entry matches MyTeamId; teamList itself must be non-null here.
        get { return teamList.Find(x => x.teamId == MyTeamId); }
    }

    // 自分の攻撃か？
    public bool IsMyAttack
    {
        get {
            // Only attacks launched by the logged-in user count; a teammate's attack gives false
            // here but true for IsMyTeamAction.
            if (ownerUserId == Neptune.OAuth.NpOAuth.Instance.UserId)
                return true;
            return false;
        }
    }

    // 自チームが実行した攻撃か？（チームメンバーどうしでGBP削れちゃったりするんでIsMyAttackとは分けるべきじゃろね）
    public bool IsMyTeamAction {
        get {
            // With no GvgStatus loaded the attack counts as not ours, which makes
            // OverDriveRemainSec read the other team's entry.
            if (UIScreenGuildBattle.GvgStatus == null) return false;
            return UIScreenGuildBattle.GvgStatus.IsMyTeamMember( ownerUserId );
        }
    }

    // オーラチェック
    public APISocketCallbackGvGBattleAbilityEffect MainAbilityEffect
    {
        get
        {
            if (result.materialEffectList == null) return null;
            // Picks the material effect whose abilityId is 83, or null if none; result must be
            // non-null here.
            var _materiaAbilityEffect = result.materialEffectList.Find(x => x.abilityId == 83);
            if (_materiaAbilityEffect != null) return _materiaAbilityEffect;
            return null;
        }
    }

    // オーラチェック
    public bool IsMaximumCutin
    {
        get
        {
            // True only when there is a battle result against the logged-in user and a material
            // effect with abilityId 83; any missing list or entry gives false.
            if (result == null) return false;
            if (result.battleResult == null) return false;
            var _battleResult = result.battleResult.Find(x => x.vsUserId == Neptune.OAuth.NpOAuth.Instance.UserId);    //自分自身の戦闘結果
            if (_battleResult == null) return false;
            //オーラやったー
            if (result.materialEffectList == null) return false;
            var _materiaAbilityEffect = result.materialEffectList.Find(x => x.abilityId == 83);
            if (_materiaAbilityEffect != null) return true;
            return false;
        }
    }

    // 強攻撃か？
    public bool IsStrongAttack
    {
        get
        {
            // Needs an ability known to master data that is an attack, and a summed pointTotal of
            // at least 20 over every fight. For example, fights of 12 and 9 sum to 21, giving
            // true, while a single fight of 19 gives false.
            AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
            if (_abilityData == null) return false;
            // 攻撃スキルでもなければ取得しない
            if (_abilityData.IsAttack==false) return false;
            // VSプレイヤーに対して指定以上のポイントを奪えばオーバーキル
            if (result.TotalTeamPointPlus >= 20) return true;
            return false;
        }
    }

    // オーバードライブ発現演出があるか？
    public bool RiseOverDrive { get { return result.overDriveHit == 1; } }

    // オーバードライブの残り時間sec
    public int OverDriveRemainSec
    {
        get
        {
            // IDかぶりの関係から新しいリストの方が更新されてないことがあるので、ABILITYのレンジで済ます
            if (teamList == null) return 0;
            APISocketCallbackGvGTeamStatus _teamStatus = null;
            // Uses our own team's entry when our team acted, and otherwise the first team with a
            // different id; it then returns remainSec of that team's first overdrive effect, or 0
            // when any piece is missing.
            if (IsMyTeamAction) _teamStatus = teamList.Find(x => x.teamId == MyTeamId );
            else _teamStatus = teamList.Find(x => x.teamId != MyTeamId);
            if (_teamStatus == null) return 0;
            if (_teamStatus.effectList == null) return 0;
            var _abilityEffects = _teamStatus.effectList.Find(x => (x.IsOverDrive));
            if (_abilityEffects != null)
            {
                return _abilityEffects.remainSec;
            }
            return 0;
        }
    }

    // 戦闘結果（相手1人しか見ない方針ｗ）
    public eTotalResult TotalResult
    {
        get
        {
            if (result == null) return eTotalResult.None;
            if (result.battleResult == null) return eTotalResult.None;
            if (result.battleResult.Count == 0) return eTotalResult.None;
            // Any winning fight makes the whole attack a Win; for example, Lose and Win give Win,
            // and only an all-Lose list gives Lose.
            if (result.battleResult.Find(x => x.result == APISocketCallbackGvGBattleAttackResult.eResult.Win) != null) return eTotalResult.Win;
            return eTotalResult.Lose;
        }
    }

    // レンジの大きいものを取得する
    public APISocketCallbackGvGBattleAttackResult.eResultEffect TotalResultEffect
    {
        get
        {
            if (result == null) return APISocketCallbackGvGBattleAttackResult.eResultEffect.None;
            if (result.battleResult == null) return APISocketCallbackGvGBattleAttackResult.eResultEffect.None;
            if (result.battleResult.Count == 0) return APISocketCallbackGvGBattleAttackResult.eResultEffect.None;

            APISocketCallbackGvGBattleAttackResult.eResultEffect value = APISocketCallbackGvGBattleAttackResult.eResultEffect.None;
            // Keeps the highest enum value, so OverwhelmWin (40) beats NormalWin (30) and
            // NormalLose (20); None survives only when every entry is None.
            foreach( var _battleResult in result.battleResult )
            {
                if (_battleResult.effectId > value) value = _battleResult.effectId;
            }
            return value;
        }
    }

    // オーバーキルか？
    public bool IsOverKill
    {
        get
        {
            if (result == null) return false;
            if (result.battleResult == null) return false;
            if (result.battleResult.Count == 0) return false;
            // Overkill is reported only for a single fight; with two or more fights it is false
            // even if one of them is an overkill.
            if (result.battleResult.Count != 1) return false;
            return result.battleResult[0].IsOverKill;
        }
    }

    // 復讐か？
    public bool IsRevenge { get { return result.revengeHistoryId > 0; } }

    // ジョブ経験値アップ中か？
    public bool IsJExpUpCampaign { get { return false; } }

    // トラップか？
    public bool IsTrap
    {
        get
        {
            // Trap, and counter below, come from trapData's effect type in master data; no
            // trapData means neither, but result must be non-null.
            if (result.trapData == null) return false;
            return result.trapData.IsTrap;
        }
    }

    // カウンターか？
    public bool IsCounter
    {
        get
        {
            if (result.trapData == null) return false;
            return result.trapData.IsCounter;
        }
    }

    // カットイン表示を行うか？
    public bool ShowCutin {
        get
        {
            return true;
        }
    }

    // リザルトで表示するスキルエフェクトメッセージ
    public string EffectMessageForResult
    {
        get
        {
            AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
            // Scans activated users in list order and returns the first non-empty EffectMessage
            // from an effect with the same abilityId. Only if none is found does it fall back to
            // the ability's short detail, and to an empty string when the ability is unknown.
            if (activateUserList != null) {
                foreach (var eventData in activateUserList) {
                    if (eventData.userData != null && eventData.userData.effectList != null) {
                        var effectData = eventData.userData.effectList.Find(x => x.abilityId == abilityId);
                        if (effectData != null) {
                            string _message = effectData.EffectMessage;
                            if (!string.IsNullOrEmpty(_message)) {
                                return _message;
                            }
                        }
                    }
                }
            }
            if (_abilityData != null) return _abilityData.AbilityDetailShort;
            return string.Empty;
        }
    }

    public bool IsValid
    {
        get
        {
            // The checks run in order and each failure logs a warning naming its cause before
            // returning false, so only the first problem found is logged.
            if (result == null)
            {
                LogHelper.LogWarning("APISocketGVGAttack is Invalid!! ( result == null )");
                return false;
            }

            if (result.battleResult == null)
            {
                LogHelper.LogWarning("APISocketGVGAttack is Invalid!! ( result.battleResult == null )");
                return false;
            }

            if (result.battleResult.Count == 0)
            {
                LogHelper.LogWarning("APISocketGVGAttack is Invalid!! ( result.battleResult.Count == 0 )");
                return false;
            }

            AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
            if (_abilityData == null)
            {
                LogHelper.LogWarning("APISocketGVGAttack is Invalid!! ( _abilityData == null / abilityId = " + abilityId + " )");
                return false;
            }

            return true;
        }
    }
}
