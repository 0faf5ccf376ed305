/// <summary>
/// ギルドメンバーの並び替え種別. The member list casts its popup index to it.
/// </summary>
public enum MemberSortType
{
	TypeBattlePower = 0,	// 戦闘力順
	TypeJoinTime,			// 加入順
	TypeLoginTime,			// ログイン順
}
