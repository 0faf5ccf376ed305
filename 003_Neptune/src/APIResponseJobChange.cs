/// <summary>
/// ジョブチェンジの結果. The caller only checks errorListKey.
/// </summary>
public class APIResponseJobChange : APIResponseBase
{
}
