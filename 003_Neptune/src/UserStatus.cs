/// <summary>
/// The user's status values the job selection names.
/// </summary>
public class UserStatus
{
	public enum eJobType
	{
		NONE = 0,
		FIGHTER = 1,
		MONK = 2,
		WIZARD = 3,
		SHOOTER = 4,
	}
}
