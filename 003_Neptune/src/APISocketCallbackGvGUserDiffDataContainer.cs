/// <summary>
/// 個人ステータス差分配列用コンテナ
/// </summary>
public class APISocketCallbackGvGUserDiffDataContainer : APISocketCallbackBase
{
    /// <summary>
    /// Wraps one user's status diff in the attack response.
    /// </summary>
    public APISocketCallbackGvGUserDiffData userData;
}
