/// <summary>
/// コマンドアビリティの解放段階.
/// </summary>
public enum eCommandAbilityRelease
{
	Release1 = 1,
	Release2,
	Release3,
	Release4,
	Release5,
}
