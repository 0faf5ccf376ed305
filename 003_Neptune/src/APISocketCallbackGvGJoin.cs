/// <summary>
/// [20003]ギルドバトル：参加結果
/// </summary>
public class APISocketCallbackGvGJoin : APISocketCallbackBase
{
    /// <summary>
    /// The joining user's status diff: points, gauge, gbp, join flag and effects.
    /// </summary>
    public APISocketCallbackGvGUserDiffData userData;
}
