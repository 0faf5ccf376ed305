/// <summary>
/// Reply describing a world's state; status and the two area counts arrive from the server.
/// </summary>
public class uQuestWorldInfoData : APIResponseBase
{
	/// <summary>
	/// Values must stay the same as TstWorldData.STATUS, so change or extend both together.
	/// </summary>
	public enum eWorldStatus//TstWorldData.STATUSと同じ値になっています、変更・追加するなら合わせてください
	{
		None = 0,		//存在しない
		Lock = 1,		//ロックされてる
		UnlockNew = 2,	//解禁された事がない
		Unlock = 3,		//解禁された事がある
		Clear = 4,		//クリアしている
	}
	public int worldId;		//! ワールドID
	public eWorldStatus status;	//! ステータス
	public int areaCount;		//! エリア数
	public int areaClearCount;	//!　クリア済みエリア数
	public int openingFlg;	//! ワールドが解放になった時に見せるヌガーの出現フラグ
}
