// Stand-in for spine-unity: the components that hold a skeleton and play its animations on the frame loop.
// The skeleton data asset is a blank placeholder (see Spine.cs), or its data file's events; nothing is drawn.
using Spine;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    public float defaultMix;
    public AtlasAsset[] atlasAssets = new AtlasAsset[0];
    /// <summary>The stand-in's events of the animations, which its data file gives (the skeleton's art is not here).</summary>
    public KeyedEvent[] events = new KeyedEvent[0];
    SkeletonData skeletonData;

    [System.Serializable]
    public class KeyedEvent
    {
        public string animation;
        public float time;
        public string name;
    }

    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonData != null) return skeletonData;
        skeletonData = new SkeletonData();
        foreach (var keyed in events)
        {
            skeletonData.events.Add((skeletonData.FindAnimation(keyed.animation), keyed.time, new Spine.Event { Data = new EventData { name = keyed.name } }));
        }
        return skeletonData;
    }

    public AnimationStateData GetAnimationStateData() { return new AnimationStateData(GetSkeletonData(false)); }

    /// <summary>Drops the loaded skeleton data.</summary>
    public void Reset() { skeletonData = null; }
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public string initialSkinName;
    public Skeleton skeleton;

    void Awake() { Reset(); }

    /// <summary>Builds the skeleton from the data asset; without one it stays null.</summary>
    public virtual void Reset()
    {
        skeleton = null;
        if (skeletonDataAsset == null) return;
        skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
        if (!string.IsNullOrEmpty(initialSkinName)) skeleton.SetSkin(initialSkinName);
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public Spine.AnimationState state;
    public bool loop;
    public float timeScale = 1;

    public override void Reset()
    {
        base.Reset();
        state = skeleton == null ? null : new Spine.AnimationState(skeleton.data);
    }

    /// <summary>The animation on track 0; setting a new name plays it (looping as loop says), null clears it.</summary>
    public string AnimationName
    {
        get
        {
            var entry = state == null ? null : state.GetCurrent(0);
            return entry == null ? null : entry.animation.name;
        }
        set
        {
            if (state == null || value == AnimationName) return;
            if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
            else state.SetAnimation(0, value, loop);
        }
    }

    // Update() is declared before Update(float): the frame loop sends the first "Update" it finds.
    public virtual void Update() { Update(Time.deltaTime); }

    public virtual void Update(float deltaTime)
    {
        if (state != null) state.Update(deltaTime * timeScale);
    }
}

/// <summary>Follows a bone of the skeleton; the blank skeleton has no bones, so it only holds its settings.</summary>
public class BoneFollower : MonoBehaviour
{
    public SkeletonRenderer skeletonRenderer;
    public string boneName;
}

public class SkeletonUtilityBone : MonoBehaviour
{
    public string boneName;
}

/// <summary>A skeleton's texture atlas: the materials its pages are drawn with (none in the stand-in).</summary>
public class AtlasAsset : ScriptableObject
{
    public Material[] materials = new Material[0];
}
