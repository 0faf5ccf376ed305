/// <summary>
/// ギルドトロフィーの並び替え種別.
/// </summary>
public enum TrophySortType
{
	TypeGetDateDesc = 0,
	TypeGetDateAsc,
	TypeGradeDesc,
	TypeGradeAsc,
}
