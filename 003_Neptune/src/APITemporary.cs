/// <summary>
/// Holds a uLogin reference, which stays null until something assigns it.
/// </summary>
public class APITemporary
{
	public uLogin _uLogin = null;

	public APITemporary()
	{
	}
}
