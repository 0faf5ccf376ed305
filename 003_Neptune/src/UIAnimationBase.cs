using UnityEngine;

/// <summary>
/// UIのアニメーション演出用
/// </summary>
public class UIAnimationBase : AnimatorBase
{
}
