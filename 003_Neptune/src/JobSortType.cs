/// <summary>
/// ジョブの並び替え種別. It is stored in the local save data as an int.
/// </summary>
public enum JobSortType
{
	TypeInit = 0,
	TypeJobIdDesc,
	TypeJobIdAsc,
	TypeJLvDesc,
	TypeJLvAsc,
}
