/// <summary>
/// レイドボス出現フラグ (isAnyRaidbossAppear): 0 when no raid boss has appeared.
/// </summary>
public enum eRaidbossAnyFlg
{
	ABSENCE = 0,	// 出現していない
}
