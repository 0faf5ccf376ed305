/*
 * Response carrying a plain list of integers, with no receive handling.
 */
using System.Collections.Generic;

public class uLoginBonusBlueCrystalList : APIResponseBase
{
	public List<int> list;
}
