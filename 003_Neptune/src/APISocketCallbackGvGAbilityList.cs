using System.Collections.Generic;

/// <summary>
/// Api socket callback gv g ability list.
/// </summary>
public class APISocketCallbackGvGAbilityList : APISocketCallbackBase
{
	/// <summary>
	/// One entry per ability, each with execute counts and money.
	/// </summary>
	public List<APISocketCallbackGvGAbilityItem> abilityList;
}

/// <summary>
/// Callba gvg ability item
/// </summary>
public class APISocketCallbackGvGAbilityItem : APISocketCallbackBase
{
	/// <summary>
	/// executeNum counts uses so far against maxExecuteNum.
	/// </summary>
	public int abilityId;
	public int executeNum;
	public int maxExecuteNum;
	public int money;
}
