/// <summary>
/// Api socket parameter base.
/// </summary>
public class APISocketParameterBase
{
	public APISocketParameterBase()
	{
	}

	/// <summary>
	/// Default adds no params, so a base instance sends an empty params object.
	/// </summary>
	public virtual void SetRequest(APISocketMessage message)
	{
	}

	public virtual string ParameterDetail()
	{
		return string.Empty;
	}
}
