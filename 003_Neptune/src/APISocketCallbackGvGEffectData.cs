/*
 * Represents one active ability effect with its remaining seconds and its owner, target and team.
 * UpdateInstance turns remainSec into an absolute EffectEndTime from the local clock, which
 * IsValidOverDrive then compares with the current time. The two message properties share a lazily
 * filled cache of master data lookups and prefer effect-type message text over the ability's own
 * short detail.
 */
using System;

/// <summary>
/// アビリティによる効果
/// </summary>
public class APISocketCallbackGvGEffectData : APISocketCallbackBase
{
    public int abilityId;    //スキルID
    public int effectCount;  //効果適用回数
    public int remainSec;    //効果時間
    public int effectType;   //効果タイプ
    public int effectValue;  //効果値
    public int exValue1;     //ex1
    public int exValue2;     //ex2
    public int exValue3;     //ex3
    public int guildbattleId;    //ギルドバトルid
    public int guildbattleUserEffectId;  //ギルドバトル効果id
    public int ownerUserId;  //オーナーユーザーID
    public int targetUserId; //対象ユーザーID
    public int teamId;       //ギルドバトル団体id

    // 終了時刻
    public DateTime EffectEndTime;

    public APISocketCallbackGvGEffectData()
    {
    }

    // オーバードライブ系の効果なら真
    public bool IsOverDrive
    {
        get
        {
            // Overdrive covers abilityIds 150 through 158 inclusive, so 149 and 159 are not
            // overdrive.
            if( abilityId >= 150 && abilityId <= 158 )
            {
                return true;
            }
            return false;
        }
    }

    // 有効なオーバードライブ効果か？(処理通信で受けた時だけこの項目を見る)
    public bool IsValidOverDrive
    {
        get
        {
            if( !IsOverDrive ) return false;
            // EffectEndTime keeps its default minimum value until UpdateInstance runs, so before
            // that every overdrive reads as expired.
            if( EffectEndTime < DateTime.Now ) return false;
            return true;
        }
    }

    // 相手を評価して等しければ
    public bool Equals(APISocketCallbackGvGEffectData _other)
    {
        // Compares only abilityId, effectType and effectValue, ignoring timing, owner and target,
        // so copies with different remainSec are equal; this overload takes the concrete type and
        // does not override object.Equals.
        if( _other.abilityId != abilityId ) return false;
        if( _other.effectType != effectType ) return false;
        if( _other.effectValue != effectValue ) return false;
        return true;
    }

    #region POST_CREATE_ACCESS

    /// <summary>
    /// Set on the first message lookup so both message properties reuse the cached results, which
    /// are not refreshed if abilityId or effectType change later.
    /// </summary>
    bool _initAbility;
    AbilityData _abilityData;
    AbilityEffectTypeMessageData _abilityEffectTypeMessageData;

    // 例外を含まずにリザルトに表示すべき情報（詳細説明）
    public string EffectMessage
    {
        get
        {
            if( !_initAbility )
            {
                _abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
                _abilityEffectTypeMessageData = masterDataManager.Instance.GetAbilityEffectTypeMessageData(effectType, effectValue);
                _initAbility = true;
            }
            if( _abilityEffectTypeMessageData != null ) return _abilityEffectTypeMessageData.textShort;
            if( _abilityData != null ) return _abilityData.AbilityDetailShort;
            return string.Empty;
        }
    }

    // 例外を含まずにリザルトに表示すべき情報（効果名）
    public string EffectMessage2
    {
        get
        {
            if( !_initAbility )
            {
                _abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
                _abilityEffectTypeMessageData = masterDataManager.Instance.GetAbilityEffectTypeMessageData(effectType, effectValue);
                _initAbility = true;
            }
            if( _abilityEffectTypeMessageData != null ) return _abilityEffectTypeMessageData.textShort2;
            if( _abilityData != null ) return _abilityData.AbilityDetailShort2;
            return string.Empty;
        }
    }

    #endregion POST_CREATE_ACCESS

    protected override void UpdateInstance()
    {
        // Uses the same local clock that IsValidOverDrive reads; a remainSec of 30 ends 30 seconds
        // after this call.
        EffectEndTime = DateTime.Now.AddSeconds(remainSec);
    }
}
