/*
 * Plays a raid animation through the AnimationTransformController on the same object and provides
 * methods that play staging sound effects by name.
 */
using UnityEngine;

/// <summary>
/// レイド出現・撃破演出
/// </summary>
public class UIAnimationRaidAppearBase : MonoBehaviour
{
    private AnimationTransformController controller;

    // Use this for initialization
    void Start()
    {
        controller = GetComponent<AnimationTransformController>();
        if (controller != null)
        {
            // The callback time is set 0.5s past the controller's Time, for example 2.0 becomes
            // 2.5.
            controller.CallBackTime = controller.Time + 0.5f;
        }
    }

    // アニメーション開始
    public void PlayAnimation(System.Action callback)
    {
        // Without a controller nothing plays and the callback is never run.
        if (controller != null)
        {
            controller.animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;
            controller.Callback = callback;
            controller.AnimationSequence();
        }
    }

    // SE
    public void PlaySeFocus()
    {
        SoundManager.SeStagingPlay("raid_attack");
    }
    public void PlaySeSpark()
    {
        SoundManager.SeStagingPlay("spark_noise03");
    }
    public void PlaySeSymbolCloseUp()
    {
        SoundManager.SeStagingPlay("raid_awake");
    }
}
