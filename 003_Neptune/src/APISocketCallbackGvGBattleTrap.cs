/// <summary>
/// [20000]ギルドバトル：攻撃 APIコールバック内のトラップやカウンター情報
/// </summary>
public class APISocketCallbackGvGBattleTrap : APISocketCallbackBase
{
    public int abilityId;
    public int effectType;
    public int effectValue;
    public int ownerUserId;

    // トラップか？
    public bool IsTrap
    {
        // Looks up EffectData anew on each call; an effectType unknown to master data gives false
        // for both trap and counter.
        get
        {
            if (this.EffectData == null) return false;
            return this.EffectData.IsMineTrap;
        }
    }

    // カウンターか？
    public bool IsCounter
    {
        get
        {
            if (this.EffectData == null) return false;
            return this.EffectData.IsCounter;
        }
    }

    // 効果IDのマスターデータ
    public AbilityEffectData EffectData
    {
        // Maps effectType to master data on every access; a null result is treated as neither trap
        // nor counter.
        get { return masterDataManager.Instance.GetAbilityEffectData(effectType); }
    }
}
