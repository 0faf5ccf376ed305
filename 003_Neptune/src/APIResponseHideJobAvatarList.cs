/*
 * A reply holding just job avatar IDs, with no PostProc override.
 */
using System.Collections.Generic;

/// <summary>
/// 所持していなければ隠すアバターの一覧
/// </summary>
public class APIResponseHideJobAvatarList : APIResponseBase
{
	public List<int> jobAvatarIds;
}
