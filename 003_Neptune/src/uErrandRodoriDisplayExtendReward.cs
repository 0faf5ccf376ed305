/*
 * A list of extend reward ids that starts as null.
 */
using System.Collections.Generic;

public class uErrandRodoriDisplayExtendReward : APIResponseBase
{
	public List<int> extend_reward_id = null;    //報酬ID配列
}
