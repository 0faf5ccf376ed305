/*
 * Holds the overall outcome of an attack: the per-opponent fights, trap data, revenge id, job
 * experience, points, money, gauge values and effect lists. Its point properties add one field
 * across every entry of battleResult and treat a null list as empty. The TP properties convert
 * gauge values by integer division by GVGStatus.User.TensionUnit. The ability and material
 * properties net badge-up against badge-down effects through master data lookups.
 * APISocketCallbackGvGAttack reads TotalTeamPointPlus, overDriveHit, revengeHistoryId, trapData
 * and materialEffectList from here.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：攻撃 APIコールバック内で確認できる結果情報
/// </summary>
public class APISocketCallbackGvGBattleResult : APISocketCallbackBase
{
    /// <summary>
    /// Reason points could not be taken, matching the messages noted beside values 1 to 4; None
    /// carries no reason.
    /// </summary>
    public enum eSubPtReason : int
    {
        None                    = 0,
        EnemyPointZero          = 1,        // 「敵陣が空になってる為、ポイントを奪えませんでした」
        MyPointMax              = 2,        // 「いっぱいなので、ポイントを奪えませんでした」
        MyPointZero             = 3,        // 「味方陣が空になってる為、ポイントを奪えませんでした」
        AllyPointMax            = 4,        // 「味方陣が空になってる為、ポイントを引けませんでした」
    }

    /// <summary>
    /// One entry per opponent fought; every summing property below walks this list.
    /// </summary>
    public List<APISocketCallbackGvGBattleAttackResult> battleResult;
    public APISocketCallbackGvGBattleTrap trapData;

    /// <summary>
    /// A value above zero makes the attack count as a revenge in IsRevenge.
    /// </summary>
    public int revengeHistoryId;
    public int abilityRandomNo;
    public int afterJobExp;
    public int afterJobLevel;
    public int afterPoint;
    public int beforeJobExp;
    public int beforeJobLevel;
    public int beforePoint;

    public int moneyBefore;
    public int moneyAfter;

    public int addGauge;    // 加算したor減算したゲージ
    public int beforeGauge; // 計算前のゲージ
    public int afterGauge;  // 計算後のゲージ
    public int isAutoBattle;    // オートバトル中か？
    public int autoUseRecoveryItem; // 自動回復アイテムを使わなきゃなんねー
    /// <summary>
    /// Only a value of exactly 1 sets RiseOverDrive on the attack.
    /// </summary>
    public int overDriveHit;        // オーバードライブ発生！
    public int afterPresentUserPoint;   //幼波あー使用後の個人ポイント
    public int beforePresentUserPoint;  //幼波あー使用前の個人ポイント
    public int presentUserId; //幼波あー使用した相手のuserId
    public eSubPtReason subPtReason; // ポイントを奪えなかった理由
    public List<APISocketCallbackGvGBattleAbilityEffect> abilityEffectList; // パワーアップ効果のリスト
    public List<APISocketCallbackGvGBattleAbilityEffect> vsAbilityEffectList;    // パワーアップ効果のリスト
    public List<APISocketCallbackGvGBattleAbilityEffect> materialEffectList; // 素材効果（オーラ対応）
    public List<APISocketCallbackGvGBattleAbilityEffect> vsMaterialEffectList;// 素材効果（オーラ対応）

    // TPの増減値
    public int AddTp
    {
        // Integer division truncates toward zero: with a unit of 100, a gauge of 250 gives 2 and
        // -150 gives -1; a unit of zero would throw DivideByZeroException.
        get{ return addGauge/GVGStatus.User.TensionUnit; }
    }

    // 変動前TP
    public int BeforeTp
    {
        get{ return beforeGauge/GVGStatus.User.TensionUnit; }
    }

    // 変動後TP
    public int AfterTp
    {
        get{ return afterGauge/GVGStatus.User.TensionUnit; }
    }

    // チームが獲得したポイント数の合計
    public int TotalTeamPointPlus
    {
        get
        {
            // Adds pointTotal from every fight; for example, 12 and 9 give 21, and a null list
            // gives 0.
            int sum = 0;
            if (battleResult != null)
            {
                var count = battleResult.Count;
                for (int i = 0; i < count; i++)
                {
                    sum = sum + battleResult[i].pointTotal;
                }
            }
            return sum;
        }
    }

    // チームスキルが放ったダメージの合計
    public int TotalDamage
    {
        get
        {
            int sum = 0;
            return sum;
        }
    }

    // スキルによる左の数字
    public int pointBase
    {
        get
        {
            // Uses the same per-fight sum as TotalTeamPointPlus, here over pointBase; the next
            // three properties repeat it for their own fields.
            int sum = 0;
            if (battleResult != null)
            {
                var count = battleResult.Count;
                for (int i = 0; i < count; i++)
                {
                    sum = sum + battleResult[i].pointBase;
                }
            }
            return sum;
        }
    }

    // スキルによる連撃の数字
    public int pointChain
    {
        get
        {
            int sum = 0;
            if (battleResult != null)
            {
                var count = battleResult.Count;
                for (int i = 0; i < count; i++)
                {
                    sum = sum + battleResult[i].pointChain;
                }
            }
            return sum;
        }
    }

    // スキルによるクリポの数字
    public int pointCriticalPlus
    {
        get
        {
            int sum = 0;
            if (battleResult != null)
            {
                var count = battleResult.Count;
                for (int i = 0; i < count; i++)
                {
                    sum = sum + battleResult[i].pointCriticalPlus;
                }
            }
            return sum;
        }
    }

    // オーバードライブによるポイント
    public int pointOverDrive
    {
        get
        {
            int sum = 0;
            if (battleResult != null)
            {
                var count = battleResult.Count;
                for (int i = 0; i < count; i++)
                {
                    sum = sum + battleResult[i].pointOverDrive;
                }
            }
            return sum;
        }
    }

    // 攻撃時のエフェクトにより与えた・受けたポイントの増減値
    public int pointAbilityPlus
    {
        get
        {
            int sum = 0;

            // Own and opponent effects are netted the same way: badge-up adds effectValue,
            // badge-down subtracts it, and types unknown to master data or neither up nor down are
            // skipped. For example, an own up of 5 and an opponent down of 2 give 3.
            if (abilityEffectList != null)
            {
                foreach (var abilityEffect in abilityEffectList)
                {
                    AbilityEffectData abilityEffectData = masterDataManager.Instance.GetAbilityEffectData(abilityEffect.effectType);
                    if (abilityEffectData == null) continue;
                    if (abilityEffectData.IsBadgeUp)
                    {
                        sum += abilityEffect.effectValue;
                    }
                    else if (abilityEffectData.IsBadgeDown)
                    {
                        sum -= abilityEffect.effectValue;
                    }
                }
            }

            if (vsAbilityEffectList != null)
            {
                foreach (var vsAbilityEffect in vsAbilityEffectList)
                {
                    AbilityEffectData vsAbilityEffectData = masterDataManager.Instance.GetAbilityEffectData(vsAbilityEffect.effectType);
                    if (vsAbilityEffectData == null) continue;

                    if (vsAbilityEffectData.IsBadgeUp)
                    {
                        sum += vsAbilityEffect.effectValue;
                    }
                    else if (vsAbilityEffectData.IsBadgeDown)
                    {
                        sum -= vsAbilityEffect.effectValue;
                    }
                }
            }
            return sum;
        }
    }

    // 素材効果により与えた・受けたポイントの増減値
    public int pointMaterialPlus
    {
        get
        {
            // Applies the same netting as pointAbilityPlus to the material effect lists.
            int sum = 0;

            if (materialEffectList != null)
            {
                foreach (var materialEffect in materialEffectList)
                {
                    AbilityEffectData materialEffectData = masterDataManager.Instance.GetAbilityEffectData(materialEffect.effectType);
                    if (materialEffectData == null) continue;

                    if (materialEffectData.IsBadgeUp)
                    {
                        sum += materialEffect.effectValue;
                    }
                    else if (materialEffectData.IsBadgeDown)
                    {
                        sum -= materialEffect.effectValue;
                    }
                }
            }

            if (vsMaterialEffectList != null)
            {
                foreach (var vsMaterialEffect in vsMaterialEffectList)
                {
                    AbilityEffectData vsMaterialEffectData = masterDataManager.Instance.GetAbilityEffectData(vsMaterialEffect.effectType);
                    if (vsMaterialEffectData == null) continue;

                    if (vsMaterialEffectData.IsBadgeUp)
                    {
                        sum += vsMaterialEffect.effectValue;
                    }
                    else if (vsMaterialEffectData.IsBadgeDown)
                    {
                        sum -= vsMaterialEffect.effectValue;
                    }
                }
            }
            return sum;
        }
    }

    // ジョブスキルによるEXP加算
    public int JobExpPlus
    {
        // Negative if experience fell; for example, 340 after 300 gives 40.
        get{ return afterJobExp - beforeJobExp; }
    }
}
