using System;

/// <summary>
/// The settings of one AnimationTransform: an AnimationData under the name the transform's callers
/// give it.
/// </summary>
[Serializable]
public class AnimationTransformData : AnimationData
{
}
