/*
 * Wraps a list of per-step records holding quest, step number and clear flag.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestDataStepJson : APIResponseBase
{
	public List<uErrandRodoriQuestDataStepJsonDataList> jsonDataList;												//クエストJSONデータ
}
