/*
 * Response holding one integer list of extend reward IDs, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaOmega72LineUp : APIResponseBase 
{
	public List<int> extendRewardIds = new List<int>();
}
