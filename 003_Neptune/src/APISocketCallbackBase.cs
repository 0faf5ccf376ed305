using MiniJSON;
using Rising;

/// <summary>
/// Api socket callback base.
/// </summary>
public class APISocketCallbackBase : APIResponseBase
{
	public APISocketId.REQUEST_ID id;

	public string notice;

	/// <summary>
	/// Socket replies keep '|' characters as they are.
	/// </summary>
	protected override bool ReplacePipeToLineFeed
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Default reads nothing; subclasses fill their fields from the reply.
	/// </summary>
	public virtual void GetResponse(Rising.JSONObject json)
	{
	}

	/// <summary>
	/// ログ内容をだんぷ
	/// </summary>
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
