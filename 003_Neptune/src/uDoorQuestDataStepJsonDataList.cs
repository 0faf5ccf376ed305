/// <summary>
/// One door quest step: quest id, step number and clear flag, all integers.
/// </summary>
public class uDoorQuestDataStepJsonDataList : APIResponseBase
{
	public int quest_id;																											// クエストID
	public int step_num;																											// ステップNo
	public int is_clear;																											// クリア済み
}
