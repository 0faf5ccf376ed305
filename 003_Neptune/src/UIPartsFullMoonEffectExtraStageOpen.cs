/*
 * Exposes UIFullMoon.GetAnimationTime for its own controller so callers can wait that long.
 */
using UnityEngine;

public class UIPartsFullMoonEffectExtraStageOpen : MonoBehaviour {

    [SerializeField]
    private AnimationTransformController controller;

    public float GetAnimationTime()
    {
        return UIFullMoon.GetAnimationTime(controller);
    }
}
