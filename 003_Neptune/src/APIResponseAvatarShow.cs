/// <summary>
/// アバター表示済み登録の応答
/// </summary>
public class APIResponseAvatarShow : APIResponseBase
{
}
