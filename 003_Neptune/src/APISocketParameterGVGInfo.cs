/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得 API引数
/// </summary>
public class APISocketParameterGvGInfo : APISocketParameterBase
{
    public int guildbattleId;

    /// <summary>
    /// Writes the guild battle id as the only parameter of the info request.
    /// </summary>
    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("guildbattleId", guildbattleId);
    }
}
