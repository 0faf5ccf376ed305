/*
 * Sets IsChangedFaceHeader on the shared manager after a nickname edit reply.
 */
using UnityEngine;

public class APIResponseUserNicknameEdit : APIResponseBase
{
	public override void PostProc (string activityId) {

		masterDataManager.Instance.IsChangedFaceHeader = true;
	}
}
