/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得の処理？参照コンテナ
/// </summary>
public class APISocketCallbackGvGTeamEffectContainer : APISocketCallbackBase
{
    /// <summary>
    /// Wraps one team effect, as nested in the info response's list.
    /// </summary>
    public APISocketCallbackGvGTeamEffect teamEffect;
}
