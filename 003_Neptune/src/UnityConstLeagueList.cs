/*
 * An API response carrying a single list of integer league values.
 */
using System.Collections.Generic;
using JsonFx.Json;


public class UnityConstLeagueList : APIResponseBase
{
	public List<int> leagueList;
}
