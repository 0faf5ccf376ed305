/// <summary>
/// ジョブ表示済み登録の応答
/// </summary>
public class APIResponseJobShow : APIResponseBase
{
}
