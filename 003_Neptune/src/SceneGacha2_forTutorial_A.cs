/*
 * Plays the tutorial gacha timeline and controls a tap-area collider around it: the collider
 * starts off, InitAnimation turns it back on and stops the timeline, and StartAnimation cancels
 * tweens, plays the "START" take from a configured frame, then schedules the collider to be turned
 * off again.
 */
using UnityEngine;

public class SceneGacha2_forTutorial_A : AnimatorBase
{
    private const string TakeName = "START";

    [SerializeField]
    private int _Frame_StartAnimation;

    [SerializeField]
    private GameObject ObjCollider;

    [SerializeField]
    private GameObject CancelGameObject;

    void Start()
    {
        // Colliderを切る
        ObjCollider.SetActive(false);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void InitAnimation()
    {
        // Colliderを再び有効にする
        ObjCollider.SetActive(true);
        // 停止
        AnimatorTimeline.Pause();
        // Pause then Stop leaves the timeline halted before the collider is used again.
        AnimatorTimeline.Stop();
    }

    /// <summary>
    /// Startアニメーションから始める
    /// </summary>
    public void StartAnimation()
    {
        CancelAndPlay(TakeName, _Frame_StartAnimation);
        // Turns the tap area off through AMInvoke with the value 1, after the take has been
        // started.
        AMInvoke(AnimationCollider, 1);
    }

    public void AnimationCollider()
    {
        ObjCollider.SetActive(false);
    }

    private void CancelAndPlay(string takeName, int frame)
    {
        if (CancelGameObject)
        {
            // Cancels running tweens on the configured object first so they do not overlap the
            // restarted take.
            AnimatorBase.CancelAMTweens(CancelGameObject);
        }

        AnimatorTimeline.PlayFromFrame(takeName, frame, false);
    }
}
