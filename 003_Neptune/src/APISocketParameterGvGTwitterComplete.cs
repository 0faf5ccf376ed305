/// <summary>
/// [20000]ギルドバトル：ツイート完了
/// </summary>
public class APISocketParameterGvGTwitterComplete : APISocketParameterBase
{
    public int guildbattleId;

    public override void SetRequest(APISocketMessage message)
    {
        // Writes the guild battle id as the only parameter when reporting the tweet as done.
        message.AddMessageParam("guildbattleId", guildbattleId);
    }
}
