/*
 * Wraps a list of per-step records holding quest, step number and clear flag.
 */
using System.Collections.Generic;

public class uDoorQuestDataStepJson : APIResponseBase
{
	public List<uDoorQuestDataStepJsonDataList> jsonDataList;												//クエストJSONデータ
}
