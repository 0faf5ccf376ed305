/*
 * Copies the comment stored by APIRequestUserCommentEdit.PreProc into the cached playerInfo
 * description.
 */
using UnityEngine;

public class APIResponseUserCommentEdit : APIResponseBase
{

	public override void PostProc (string activityId) {
		masterDataManager.Instance.UserStatus.playerInfo.description = masterDataManager.Parameter.m_nUserComment;
	}

}
