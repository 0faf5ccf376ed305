/// <summary>
/// [20000]ギルドバトル：攻撃 APIコールバック内の攻撃結果情報
/// （素材付与や覚醒付与によって受けた効果）
/// </summary>
public class APISocketCallbackGvGBattleAbilityEffect : APISocketCallbackBase
{
    public int abilityId;       //発動したスキル
    public int effectType;      //効果タイプ
    public int effectValue;     //効果値
    public int ownerUserId;     //効果を受けたユーザーID

    // 効果IDのマスターデータ
    public AbilityEffectData EffectData
    {
        // Looked up in master data on every access.
        get { return masterDataManager.Instance.GetAbilityEffectData(effectType); }
    }
}
