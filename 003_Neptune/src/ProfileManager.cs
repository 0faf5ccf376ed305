/// <summary>
/// The signed-in user's profile data, as the last API responses left it on masterDataManager.
/// </summary>
public class ProfileManager
{
	private static readonly ProfileManager instance = new ProfileManager();

	public static ProfileManager Instance
	{
		get { return instance; }
	}

	public uUserCardList GetUserCardInfo()
	{
		return masterDataManager.Instance.UserCardList;
	}
}
