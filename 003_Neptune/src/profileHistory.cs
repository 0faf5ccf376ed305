/// <summary>
/// A response_BASE subclass that pairs a history kind, USER by default, with a target id that
/// defaults to 0.
/// </summary>
public class profileHistory : response_BASE
{
    // 履歴する種別
    public enum e_historyType
    {
        USER,   //　0:ユーザ情報のヒストリ
        GUILD,  //  1:ギルド情報のヒストリ
    }

    public e_historyType historyType = e_historyType.USER;

    public int targetId = 0;
}
