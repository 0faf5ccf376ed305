/*
 * Base for Spine-animated battle avatars: it loads a skeleton data asset into a SkeletonAnimation
 * and plays animations on track 0. SetAvatar picks the asset by id or by the item and orps flags,
 * then rebuilds the skeleton. The SetSkeletonAnimation family runs coroutines that wait until the
 * animation state exists before setting or queueing an animation, optionally chaining a second one
 * after a delay.
 */
using UnityEngine;
using System.Collections;

public class QuestAvatarBase : MonoBehaviour {
    private SkeletonAnimation _skeletonAnim;
    /// <summary>
    /// Looked up lazily and cached on first access.
    /// </summary>
    protected SkeletonAnimation skeletonAnim
    {
        get
        {
            if (_skeletonAnim == null)
            {
                _skeletonAnim = GetComponent<SkeletonAnimation>();
            }
            return _skeletonAnim;
        }
    }

    public int AvatarId = -1;

    /// <summary>
    /// Defaults to this object's own SkeletonAnimation; nothing is loaded until the returned
    /// enumerator is run as a coroutine.
    /// </summary>
    public IEnumerator SetAvatar(int avatarId, bool isItem, bool isOrps, SkeletonAnimation anim = null)
    {
        if (anim == null)
        {
            anim = skeletonAnim;
        }
        return _SetAvatar(avatarId, isItem, isOrps, anim);
    }

	/// <summary>
	/// Zero marks that the raid boss's unscaled size has not been captured yet.
	/// </summary>
	Vector3 _raidOriginalScale = Vector3.zero;

    private IEnumerator _SetAvatar(int avatarId, bool isItem, bool isOrps, SkeletonAnimation skeletonAnim)
    {
        // Load avatar from AssetBundle.
        if (!isItem && !isOrps)
        {
            yield return (RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (SkeletonDataAsset obj) =>
            {
                skeletonAnim.skeletonDataAsset = obj;

				// Ids 10001 to 19999 are raid bosses: id 10005 gives boss id 5 before filtering.
				// Scaling starts from the scale captured on the first such load, so Scale3 = 2
				// doubles that size instead of compounding over repeated loads.
				if (avatarId > 10000 && avatarId < 20000) {
					int _bossId = avatarId - 10000;
					_bossId = UISupporter.FilterRaidbossId (_bossId);
					RaidbossData _data = masterDataManager.Instance.GetRaidbossData (_bossId);
					if (_data != null && _data.Scale3 > 0) {
						if (_raidOriginalScale == Vector3.zero) {
							_raidOriginalScale = skeletonAnim.transform.localScale;
						}
						skeletonAnim.transform.localScale = _raidOriginalScale * _data.Scale3;

						// 強制的に初期スキンを当てる
						skeletonAnim.initialSkinName = "default";
					}
				}
            }));
        }else if(isItem)
        {
            yield return (RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync("Spine/PlaneItem/PlaneItem_SkeletonData", (SkeletonDataAsset obj) =>
            {
                skeletonAnim.skeletonDataAsset = obj;
            }));
        }else
        {
            yield return (RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync("Spine/PlaneItem_02/PlaneItem_02_SkeletonData", (SkeletonDataAsset obj) =>
            {
                skeletonAnim.skeletonDataAsset = obj;
            }));
        }

        // Clears the current animation name when a state exists, then rebuilds the skeleton from
        // the new data asset.
        if (skeletonAnim.state != null)
        {
            skeletonAnim.AnimationName = null;
        }
        skeletonAnim.Reset();
    }

    public bool IsPlaying(string animName)
    {
        if (skeletonAnim == null)
        {
            return false;
        }

        // Only track 0 is checked.
        Spine.TrackEntry _te = skeletonAnim.state.GetCurrent(0);
        if (_te == null)
        {
            return false;
        }

        return _te.animation.name == animName;
    }

    protected void SetSkeletonAnimation(string _anim, bool _is_loop = false, bool _is_inter = false, System.Action<Spine.TrackEntry> _act = null, bool _cancel_overlap = false)
    {
        LogHelper.Log("SetSkeletonAnimation [" + gameObject.name + "] - _anim : " + _anim + " | _is_loop : " + _is_loop + " | _is_inter : " + _is_inter);
        // Coroutines can't start on an inactive object, so requests made while it is inactive are
        // dropped.
        if (gameObject.activeInHierarchy)
        {
            RsUtil.StartCoroutineSafe(this, co_SetSkeletonAnimation(_anim, _is_loop, _is_inter, _cancel_overlap, _act));
        }
    }

    private IEnumerator co_SetSkeletonAnimation(string _anim, bool _is_loop, bool _is_inter, bool _cancel_overlap, System.Action<Spine.TrackEntry> callback = null)
    {
        if (_cancel_overlap && IsPlaying(_anim))
        {
            yield break;
        }
        // If the skeleton was never built, Reset builds it, and the loop then waits frame by frame
        // for the state to appear.
        if (skeletonAnim.state == null)
        {
            skeletonAnim.Reset();
        }
        while(skeletonAnim.state == null)
        {
            yield return null;
        }

        Spine.TrackEntry track = null;
        if (skeletonAnim.state.GetCurrent(0) != null)
        {
            // Interrupting replaces the current animation now; otherwise the new one is queued to
            // follow it with no extra delay.
            if (_is_inter)
            {
                track = skeletonAnim.state.SetAnimation(0, _anim, _is_loop);
            }
            else
            {
                track = skeletonAnim.state.AddAnimation(0, _anim, _is_loop, 0);
            }
        }
        else
        {
            track = skeletonAnim.state.SetAnimation(0, _anim, _is_loop);
        }

        if (callback != null)
        {
            callback(track);
        }
    }

    public void SetExtendMotionLoop(string motionName)
    {
        SetSkeletonAnimation(motionName, true, true);
    }

    public void SetExtendMotion(string motionName, string motionNameNext = null, float delay = 0.0f, bool isLoop = false)
    {
        SetSkeletonAnimation(motionName, false, true);

        if(string.IsNullOrEmpty(motionNameNext))
        {
            return;
        }

        // The delay counts from this call, not from the end of the first motion.
        RsUtil.StartCoroutineSafe(this, _SetExtendMotion(motionNameNext, delay, isLoop));
    }

    private IEnumerator _SetExtendMotion(string motionName, float delay, bool isLoop)
    {
        yield return new WaitForSeconds(delay);

        SetSkeletonAnimation(motionName, isLoop, true);
    }
}
