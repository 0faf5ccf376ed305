/// <summary>
/// [20000]ギルドバトル：ユーザー一覧取得 API引数
/// </summary>
public class APISocketParameterGvGUserList : APISocketParameterBase
{
    /// <summary>
    /// Selects allies (1) or enemies (2); the number is sent as type.
    /// </summary>
    public enum ListType
    {
        Friend      = 1,   // 1:味方
        Enemy       = 2,   // 2:敵
    }

    public int guildbattleId;
    public ListType type;

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("guildbattleId", guildbattleId);
        // The cast sends the enum as its number, so Enemy goes out as 2.
        message.AddMessageParam("type", (int)type);
    }
}
