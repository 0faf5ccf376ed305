/*
 * Switches both Spine curtain skeletons together by assigning the same animation name to each,
 * plays the matching sound, and can run a callback after a fixed delay. SetCurtainStatus picks a
 * resting loop with no sound or callback. OpenCurtain and CloseCurtain share one pending callback,
 * which ExecuteCallback clears before invoking.
 */
using System;
using UnityEngine;

public class UIAnimationJokerHouseCurtain : AnimatorBase
{
  #region Member variables

  /// <summary>
  /// 左カーテン
  /// </summary>
  [SerializeField]
  private SkeletonAnimation CurtainLeft;
  
  /// <summary>
  /// 右カーテン
  /// </summary>
  [SerializeField]
  private SkeletonAnimation CurtainRight;

  /// <summary>
  /// カーテンを開く
  /// </summary>
  [SerializeField]
  private bool m_Debug_isCurtainOpen;

  /// <summary>
  /// Holds only one pending action; an open or close call made before the first callback fires
  /// replaces it.
  /// </summary>
  private Action _callback;

  #endregion

  public void Start()
  {
  }

  /// <summary>
  /// カーテンの状態セットアップ
  /// </summary>
  /// <param name="isOpen"></param>
  public void SetCurtainStatus (bool isOpen)
  {
    // Selects a looping clip for the resting state, so it can be used to show open or closed
    // curtains without playing a transition.
    if (isOpen)
    {
      this.CurtainLeft.AnimationName = "curten_open_lp";
      this.CurtainRight.AnimationName = "curten_open_lp";
    }
    else
    {
      this.CurtainLeft.AnimationName = "curten_lp";
      this.CurtainRight.AnimationName = "curten_lp";
    }
  }

  /// <summary>
  /// カーテンを開く演出再生
  /// </summary>
  /// <param name="callback"></param>
  public void OpenCurtain(Action callback = null)
  {
    this.CurtainLeft.AnimationName ="curten_open_01";
    this.CurtainRight.AnimationName ="curten_open_01";

    PlaySeOpenCurtain();

    if (null != callback)
    {
      _callback = callback;
      //演出が終わる時間
      float startMoveTime = 1f;
      // The callback runs after a fixed 1 s and does not wait on the skeleton itself.
      AMInvoke(this.ExecuteCallback,  startMoveTime);
    }
  }

  /// <summary>
  /// カーテンを閉じる演出再生
  /// </summary>
  /// <param name="callback"></param>
  public void CloseCurtain(Action callback = null)
  {
    
    this.CurtainLeft.AnimationName = "curten_close_01";
    this.CurtainRight.AnimationName = "curten_close_01";

    PlaySeCloseCurtain();

    if (null != callback)
    {
      _callback = callback;
      //演出が終わる時間
      float startMoveTime = 1.3f;
      // Closing waits 1.3 s before the callback.
      AMInvoke(this.ExecuteCallback,  startMoveTime);
    }
  }

  [ContextMenu("Debug Set Curtain Status")]
  private void Debug_SetCurtainStatus()
  {
    this.SetCurtainStatus(this.m_Debug_isCurtainOpen);
  }

  [ContextMenu("Open Curtain")]
  private void Debug_OpenCurtain()
  {
    this.OpenCurtain();
  }

  [ContextMenu("Close Curtain")]
  private void Debug_CloseCurtain()
  {
    this.CloseCurtain();
  }

  private void PlaySeOpenCurtain() {
    SoundManager.SeStagingPlay("curtain_op", 1f, false);
  }

  private void PlaySeCloseCurtain()
  {
    SoundManager.SeStagingPlay("curtain_close", 1f, false);
  }

  /// <summary>
  /// The field is cleared before invoking, so a callback that starts another curtain call can store
  /// its own action without it being wiped.
  /// </summary>
  private void ExecuteCallback()
  {
    if (null != _callback)
    {
      Action callback = _callback;
      _callback = null;
      callback();
    }
  }
}
