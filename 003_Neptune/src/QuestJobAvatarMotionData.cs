/*
 * Motion settings per job avatar. Each row holds three typed enums for attack range, attack effect
 * and stance motion, a finish motion name, and many integer offset, move-time, wait and scroll
 * values named by attack phase. The units of those integers are not defined here.
 * QuestJobAvatarMotionMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestJobAvatarMotionData : response_BASE
{
    /// <summary>
    /// インパクトアタックの種類
    /// </summary>
    public enum eAttackEffect
    {
        NONE = 0,

        /// <summary>
        /// SWORD through BOMMER take 1 to 5 in listed order, so a new member belongs at the end to
        /// keep stored numbers stable.
        /// </summary>
        SWORD,
        MAGIC,
        FIST,
        MACHINE,
		BOMMER,
    }

    /// <summary>
    /// インパクト攻撃の攻撃範囲
    /// </summary>
    public enum eAttackRange
    {
        NONE = 0,

        /// <summary>
        /// NEAR is 1, FAR is 2 and MIDDLE is 3, so the numeric order does not follow distance.
        /// Compare members by name, not by using &lt; or &gt;.
        /// </summary>
        NEAR,
        FAR,
		MIDDLE,
    }

    /// <summary>
    /// 構え用のモーションの種類
    /// </summary>
    public enum eMotionType
    {
        /// <summary>
        /// SWORD is explicitly 1 and the rest follow in order: MAGIC 2, FIGHT 3, SHOOT 4, BOMB 5,
        /// LANCE 6 and AXE 7.
        /// </summary>
        NONE = 0,

        /** 剣 */
        SWORD = 1,
        /** 魔法 */
        MAGIC,
        /** 格闘 */
        FIGHT,
        /** 遠距離 */
        SHOOT,
        /** 爆弾 */
        BOMB,
        /** 突槍 */
        LANCE,
        /** 斧 */
        AXE,
    };

    public int JobAvatarId;
    public int JobId;
    public int JobAvatarType;
    /// <summary>
    /// Unity serializes these enum fields as their underlying integers, so renumbering a member
    /// changes how existing data is read.
    /// </summary>
    public QuestJobAvatarMotionData.eAttackRange AttackRange;
    public QuestJobAvatarMotionData.eAttackEffect AttackEffect;
    public QuestJobAvatarMotionData.eMotionType MotionType;
    public string FinishMotion;
    public int FirstAdjustX;
    public int FirstMoveTime;
    public int AttackAdjustX;
    public int AttackMoveTime;
    public int SkipAttackMoveTime;
    public int FinishAdjustX;
    public int FinishMoveTime;
    public int FirstAttackEffectWait;
    public int FirstAttackHitWait;
    public int FirstAttackChangeWait;
    public int AttackEffectWait1;
    public int AttackEffectWait2;
    public int SkipAdjustEffectWait;
    public int AttackHitWait1;
    public int AttackHitWait2;
    public int SkipAdjustHitWait;
    public int AttackChangeWait1;
    public int AttackChangeWait2;
    public int SkipAdjustChangeWait;
    public int FinishAttackEffectWait;
    public int FinishAttackHitWait;
    public int FinishAttackChangeWait;
    public int AfterAdjustX;
    public int AfterMoveTime;
    public int AttackScrollSpeed1;
    public int AttackScrollSpeed2;
    public int SkipAdjustScrollSpeed;
    public int NextAdjustX1;
    public int NextAdjustX2;
    public int SkipNextAdjustX;
    /// <summary>
    /// The impact values come as paired minimum and maximum bounds for X and Y, with a second pair
    /// of each for the decrease.
    /// </summary>
    public int ImpactMinX;
    public int ImpactMaxX;
    public int ImpactDecreaseMinX;
    public int ImpactDecreaseMaxX;
    public int ImpactMinY;
    public int ImpactMaxY;
    public int ImpactDecreaseMinY;
    public int ImpactDecreaseMaxY;
}

[Serializable]
public class QuestJobAvatarMotionMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestJobAvatarMotionData> list = new List<QuestJobAvatarMotionData>();
}
