/// <summary>
/// Holds mission list settings from an API response, split by category, with a static slot that
/// keeps a response for later reading.
/// </summary>
public class MissionListConfig : APIResponseBase
{
	// シーンから応答が来る前にコンフィグ要求ページに遷移しても良い様に、応答を置いておきます。
	public static MissionListConfig LateResponse = null;

	/// <summary>
	/// Each of these four fields holds the counts for one mission category.
	/// </summary>
	public MissionListConfigItem rankup;
	public MissionListConfigItem power;
	public MissionListConfigItem area;
	public MissionListConfigItem friend;
}

public class MissionListConfigItem : APIResponseBase
{
	/// <summary>
	/// 初回画面を開いたときに生成するミッション数。
	/// </summary>
	public int firstOpenNum;

	/// <summary>
	/// 画面起動時、寸前で指定されたミッション数。
	/// </summary>
	public int openNumFromHeader;
}
