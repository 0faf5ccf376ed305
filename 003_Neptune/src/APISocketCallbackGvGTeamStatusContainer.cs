/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得の獲得ポイント参照コンテナ
/// </summary>
public class APISocketCallbackGvGTeamStatusContainer : APISocketCallbackBase
{
    /// <summary>
    /// Wraps one team status, as listed in the info response.
    /// </summary>
    public APISocketCallbackGvGTeamStatus teamStatus;
}
