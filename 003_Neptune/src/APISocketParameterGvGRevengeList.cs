/// <summary>
/// [20000]ギルドバトル：復讐対象一覧
/// </summary>
public class APISocketParameterGvGRevengeList : APISocketParameterBase
{
    public int guildbattleId;

    public override void SetRequest(APISocketMessage message)
    {
        // Writes the guild battle id as the only parameter of the revenge list request.
        message.AddMessageParam("guildbattleId", guildbattleId);
    }
}
