/*
 * Keeps this object's SkeletonAnimation showing the avatar named by avatarId. Start applies it
 * once, and Update applies it again whenever the field changes, for example from the inspector.
 * Each change starts a coroutine that looks up the skeleton file in master data, then either takes
 * it from the AvatarUtil cache or waits for an async load, and finally assigns the asset and
 * resets the animation. Rapid changes start overlapping coroutines, and whichever finishes last
 * sets the avatar.
 */
using UnityEngine;
using System.Collections;


public class AvatarSelecton : MonoBehaviour {
	private int m_lastAvatarId;

	[SerializeField]
	public int avatarId = 1;
	
	// Use this for initialization
	void Start () {
		SetAvatar(avatarId);
		m_lastAvatarId = avatarId;
	}
	
	// Update is called once per frame
	void Update () {
		if(avatarId != m_lastAvatarId) {
			m_lastAvatarId = avatarId;
			SetAvatar(avatarId);
		}
	}

	void SetAvatar(int avatarId) {
		RsUtil.StartCoroutineSafe(this, co_SetAvatar(gameObject, avatarId));
	}

	IEnumerator co_SetAvatar (GameObject go, int avatarId)
	{
		SkeletonDataAsset sklData = null;

		if (go == null)
			yield break;

		LogHelper.Log ("dev_log @@@@@ go.name = " + go.name + " | avatarId = " + avatarId);
		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData (avatarId);
		if (avatarSkeletonData == null) {
			LogHelper.LogErrorFormat ("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}

		sklData = RsSingleton<AvatarUtil>.Instance.GetCache(avatarSkeletonData.Filename);

		if (sklData == null) {
			bool isLoaded = false;
			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync (avatarSkeletonData.Filename, (SkeletonDataAsset x) => {
				sklData = x;
				isLoaded = true;
			});

			// Polls once per frame until the load callback fires; if it never fires, the coroutine
			// never ends.
			while (!isLoaded) {
				yield return null;
			}
		}

		SkeletonAnimation _sklAnim = go.GetComponent<SkeletonAnimation> ();
		if (sklData != null) {
			_sklAnim.skeletonDataAsset = sklData;
			// When a state already exists, the current animation name is cleared before Reset
			// rebuilds the skeleton.
			if (_sklAnim.state != null) {
				_sklAnim.AnimationName = null;
			}

			_sklAnim.Reset ();
		} else {
			LogHelper.LogErrorFormat ("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, avatarSkeletonData.Filename);
		}
	}
}
