/*
 * Describes one fight inside an attack: its outcome, display effect, point breakdown, statuses
 * before and after, both decks and each side's effect lists. Its properties derive overkill, bonus
 * points, a result label, the count of own skill activations and the status change from these
 * fields.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：攻撃 APIコールバック内の攻撃結果情報
/// （これが複数来るってことは、プレイヤー戦でスキルを２つ持ってるプレイヤーと戦ったってこった）
/// （つまり、一回に攻撃できる相手は一人ってこと。
/// </summary>
public class APISocketCallbackGvGBattleAttackResult : APISocketCallbackBase
{
    // 戦闘の最終結果
    public enum eResult : int
    {
        [RsEnumAlias("勝利")] Win = 1,
        [RsEnumAlias("敗北")] Lose = 2,
    }

    // 戦闘の最終結果
    public enum eResultEffect : int
    {
        /// <summary>
        /// None means there is no effect label, so ResultString falls back to the plain result.
        /// </summary>
        None = 0,
        [RsEnumAlias("惨敗")] OverwhelmLose = 10,
        [RsEnumAlias("敗北")] NormalLose = 20,
        [RsEnumAlias("勝利")] NormalWin = 30,
        [RsEnumAlias("圧勝")] OverwhelmWin = 40,
    }

    public eResult result;
    public eResultEffect effectId;      //エフェクトID
    /// <summary>
    /// IsOverKill is true from rank 4 upward.
    /// </summary>
    public int pointBaseRank;   //ランク
    public int vsUserId;        //対戦相手のユーザーID
    public int vsUserStatus;    //対戦相手のステータス
    public int beforeVsUserStatus;  //この連撃以前の対戦相手のステータス
    public int pointBase;       //獲得した基礎ポイント
    public int pointChain;      //獲得した連撃ポイント
    public int pointCriticalPlus;   // 想定外のクリティカルボーナスポイント
    public int pointOverDrive;      // オーバードライブ発動ボーナス
    public int pointMinus;          // ジョブによるマイナスポイント
    /// <summary>
    /// pointPlus subtracts pointBase, pointCriticalPlus and pointMinus from this; for example, a
    /// total of 50 with base 30, critical 5 and minus 3 gives 12.
    /// </summary>
    public int pointTotal;          //合計ポイント
    public int userId;              //ユーザーID
    public int userStatus;          //ユーザーステータス
    public int beforeUserStatus;    //戦闘前のユーザーステータス
    public int beforeTargetTp;      // 戦闘前の相手チームのTP
    public int afterTargetTp;       // 戦闘後の相手チームのTP

    public List<uBattleDeckData> userDeck;
    public List<uBattleDeckData> vsUserDeck;
    public uRaidbossAttackResultValues userDeckValues;
    public uRaidbossAttackResultValues vsUserDeckValues;
    public List<APISocketCallbackGvGBattleAbilityEffect> abilityEffectList; // パワーアップ効果のリスト
    public List<APISocketCallbackGvGBattleAbilityEffect> vsAbilityEffectList;    // パワーアップ効果のリスト
    public List<APISocketCallbackGvGBattleAbilityEffect> materialEffectList; // 素材効果（オーラ対応）
    public List<APISocketCallbackGvGBattleAbilityEffect> vsMaterialEffectList;// 素材効果（オーラ対応）

    // オーバーキルか？
    public bool IsOverKill { get { return pointBaseRank >= 4; } }

    // 獲得増減値として認められたボーナス（クリポ、ジョブは除く）
    public int pointPlus { get { return pointTotal - pointBase - pointCriticalPlus - pointMinus; } }

    // 戦闘プレイヤー側に表示する「この場合の結果」文字列
    public string ResultString
    {
        get
        {
            // Without an effect id the label comes from result, and any value other than Win or
            // Lose shows as a draw; otherwise the effect's alias is used.
            if (effectId == eResultEffect.None)
            {
                if (result == eResult.Win) return "勝利";
                if (result == eResult.Lose) return "敗北";
                return "引き分け";
            }
            else
            {
                return RsEnumAliasExt.GetAlias(effectId);
            }
        }
    }

    // 自スキル発動回数
    public int SkillExecCount
    {
        get
        {
            if (userDeck != null)
            {
                // Counts own deck entries whose skill activated; a null deck counts as zero.
                return userDeck.FindAll(x => x.skillActivateFlg==true).Count;
            }
            return 0;
        }
    }

    // 自スキルによるステータス増減値
    public int SkillDamage
    {
        // Positive when the own status rose during the fight; for example, 120 after 100 gives 20.
        get { return userStatus - beforeUserStatus; }
    }
}
