/*
 * A list of quest ids for the door display; it starts as null.
 */
using System.Collections.Generic;

public class uErrandRodoriToDoorQuestId : APIResponseBase
{
	public List<int> rodoriToDoorQuestId = null;    //大鍵クエスト表示ID
}
