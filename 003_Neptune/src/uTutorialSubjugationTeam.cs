/// <summary>
/// チュートリアル用討伐戦参加チーム情報
/// </summary>
public class uTutorialSubjugationTeam : APIResponseBase
{
	/// <summary>
	/// An instance is held as the subjugationTeam field of uTutorialUseInfo; these fields carry no
	/// logic here.
	/// </summary>
	public int subjugationTeamId;						 // 討伐戦参加チームID
	public int subjugationEventId;
	public int teamId;
	public int selectionRank;
	public int selectionPoint;
	public int selectionGroupId;
}
