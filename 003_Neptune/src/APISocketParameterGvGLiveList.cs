/// <summary>
/// [20000]ギルドバトル：履歴一覧
/// </summary>
public class APISocketParameterGvGLiveList : APISocketParameterBase
{
    /// <summary>
    /// Selects which history to list; its numeric value is sent as historyType.
    /// </summary>
    public enum HistoryType
    {
        NONE        = 0,
        ALL         = 1,
        MEMBER      = 2,
        ABOUTME     = 3,
    }

    public int guildbattleId;
    public HistoryType historyType;

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("guildbattleId", guildbattleId);
        // The cast sends the enum as its number, so MEMBER goes out as 2.
        message.AddMessageParam("historyType", (int)historyType);
    }
}
