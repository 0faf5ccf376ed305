using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：ユーザー一覧取得 APIコールバック
/// </summary>
public class APISocketCallbackGvGUserList : APISocketCallbackBase
{
    public List<uStatusListData> userList;
}
