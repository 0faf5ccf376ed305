/// <summary>
/// isAnyRaidbossAppear of the raid boss occurrence: 0 when no raid boss has appeared.
/// </summary>
public enum eRaidbossAnyFlg
{
	ABSENCE = 0,
}
