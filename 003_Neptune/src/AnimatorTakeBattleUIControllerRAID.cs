/*
 * Static switches for the RAID battle UI, all acting on AnimatorTakeBattleUIPartsRAID.Instance,
 * and doing nothing when no instance exists. Hide makes the panel transparent and moves the
 * animation object out of place. ViewTop, HideTop and ViewAnimation each make the panel opaque
 * again, return the animation object to the origin and start one AnimationSequence: top-in,
 * top-out or the animation object's own. Each call goes through Instance again, so while none
 * exists the property repeats its scene search and logs a warning.
 */
using UnityEngine;

public static class AnimatorTakeBattleUIControllerRAID
{
    /// <summary>
    /// The panel alpha drops to 0, and ControllerAnimation is parked 2000 local units up; the other
    /// three methods put it back at Vector3.zero.
    /// </summary>
    public static void Hide()
    {
        if (AnimatorTakeBattleUIPartsRAID.Instance)
        {
            UIPanel uipanel = AnimatorTakeBattleUIPartsRAID.Instance.GetComponent<UIPanel>();
            if (uipanel != null)
            {
                uipanel.alpha = 0.0f;
            }

            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation.transform.localPosition = Vector3.up * 2000f;
            }
        }
    }

    /// <summary>
    /// ControllerTopIn is activated before its sequence runs. It must carry an
    /// AnimationTransformController, since that result is not null-checked, while UIScreenRaidTop
    /// is optional and runs its own sequence when present.
    /// </summary>
    public static void ViewTop()
    {
        if (AnimatorTakeBattleUIPartsRAID.Instance)
        {
            UIPanel uipanel = AnimatorTakeBattleUIPartsRAID.Instance.GetComponent<UIPanel>();
            if (uipanel != null)
            {
                uipanel.alpha = 1.0f;
            }

            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopIn)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopIn.SetActive(true);
                AnimationTransformController controller = AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopIn.GetComponent<AnimationTransformController>();
                controller.AnimationSequence();
                UIScreenRaidTop controllerRaidTop = AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopIn.GetComponent<UIScreenRaidTop>();
                if (controllerRaidTop != null)
                {
                    controllerRaidTop.AnimationSequence();
                }
            }

            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Like ViewTop but for ControllerTopOut, and without the UIScreenRaidTop step; ControllerTopIn
    /// is not deactivated here.
    /// </summary>
    public static void HideTop()
    {
        if (AnimatorTakeBattleUIPartsRAID.Instance)
        {
            UIPanel uipanel = AnimatorTakeBattleUIPartsRAID.Instance.GetComponent<UIPanel>();
            if (uipanel != null)
            {
                uipanel.alpha = 1.0f;
            }

            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopOut)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopOut.SetActive(true);
                AnimationTransformController controller = AnimatorTakeBattleUIPartsRAID.Instance.ControllerTopOut.GetComponent<AnimationTransformController>();
                controller.AnimationSequence();
            }
            
            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Unlike ViewTop, this does not activate its object; it only repositions ControllerAnimation
    /// and starts its AnimationTransformController sequence.
    /// </summary>
    public static void ViewAnimation()
    {
        if (AnimatorTakeBattleUIPartsRAID.Instance)
        {
            UIPanel uipanel = AnimatorTakeBattleUIPartsRAID.Instance.GetComponent<UIPanel>();
            if (uipanel != null)
            {
                uipanel.alpha = 1.0f;
            }

            if (AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation)
            {
                AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation.transform.localPosition = Vector3.zero;
                AnimationTransformController controller = AnimatorTakeBattleUIPartsRAID.Instance.ControllerAnimation.GetComponent<AnimationTransformController>();
                controller.AnimationSequence();
            }
        }
    }
}
