/*
 * Loads a Spine skeleton for an avatar id and puts it on an object's SkeletonAnimation. The
 * coroutine looks up the avatar's skeleton data in masterDataManager and waits frame by frame
 * until AvatarUtil's asynchronous load callback fires. It then assigns the loaded asset, clears
 * the animation name if a state exists and resets the animation. Missing master data or a null
 * loaded asset is logged as an error, and the object is left unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeLineAvatar : MonoBehaviour 
{
	void SetAvatar(GameObject gameObject, int avatarId)
	{
		if(gameObject != null)
		{
			RsUtil.StartCoroutineSafe(this, co_SetAvatar(gameObject, avatarId));
		}
	}
	
	IEnumerator co_SetAvatar(GameObject go, int avatarId)
	{
		SkeletonDataAsset sklData = null;
		if(go == null)
		{
			yield break;
		}
		
		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if (avatarSkeletonData == null)
		{
			LogHelper.LogErrorFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}
		
		if (sklData == null)
		{
			bool isLoaded = false;
			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarSkeletonData.Filename, delegate(SkeletonDataAsset x)
				{
					sklData = x;
					isLoaded = true;
				}
			);
			
			while (isLoaded == false)
			{
				yield return null;
			}
		}
		
		SkeletonAnimation _sklAnim = go.GetComponent<SkeletonAnimation>();
		if (sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			if (_sklAnim.state != null)
			{
				_sklAnim.AnimationName = null;
			}
			_sklAnim.Reset();
		}
		else
		{
			LogHelper.LogErrorFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, avatarSkeletonData.Filename);
		}
	}
}
