/*
 * Adds a SkeletonAnimation extension that reports whether its Spine skeleton data holds an
 * animation with a given name.
 */
using UnityEngine;
using Spine.Unity;

    public static class SkeletonAnimationExtention
{
    /// <summary>
    /// モーションを所持しているかチェック
    /// </summary>
    /// <param name="animName">アニメーション名</param>
    public static bool hasAnimation(this SkeletonAnimation skeletonAnim, string animName)
    {
        if (skeletonAnim == null || skeletonAnim.skeletonDataAsset == null)
        {
            return false;
        }

        var skeletonData = skeletonAnim.skeletonDataAsset.GetSkeletonData(true);
        if (skeletonData == null)
        {
            return false;
        }

        // Linear search with an exact, case-sensitive name match. A missing asset or missing data
        // gives false instead of throwing.
        return skeletonData.Animations.Find(item => item.Name == animName) != null;
    }
}
