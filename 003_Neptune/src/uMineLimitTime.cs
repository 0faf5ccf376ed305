/// <summary>
/// マインの制限時間を表すクラス
/// </summary>
public class uMineLimitTime : APIResponseBase
{
	/// <summary>マイン制限時間</summary>
	public int limitTimeSec;
	/// <summary>赤ゾーンになるまでの時間（マイン潜入からの計上）</summary>
	public int redZoneTimeSec;
}
