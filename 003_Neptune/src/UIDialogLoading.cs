/*
 * Shows a loading gauge. In dummy mode, Init hides bar2 and starts a coroutine that raises bar by
 * one unit per frame from 0 toward a max of 30, then calls OnFin. SetProgress instead drives bar2
 * from a max/current pair and bar from a rate.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogLoading : UIDialog
{
    #region MEMBER

    /// <summary>
    /// ダミーのゲージ
    /// </summary>
    [SerializeField]
    private UIBar bar;
    /// <summary>
    /// 実際のゲージ 0オリジンで表示されるとパフォーマンスが落ちるので一回全表示するようにする。
    /// </summary>
    [SerializeField]
    private UIBar bar2;
    /// <summary>
    /// Defaults to true; when false, Init starts no animation and progress comes only from
    /// SetProgress.
    /// </summary>
    public bool IsDummy = true;
    public Action OnFin;

    #endregion // MEMBER

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        if(this.IsDummy){
            if(this.bar2 != null){
                this.bar2.gameObject.SetActive(false);
            }
            this.bar.ValueMax=30;
            this.bar.Value=0;
            RsUtil.StartCoroutineSafe(this, DummyCoroutine());
        }
        yield break;
    }
    IEnumerator DummyCoroutine(){
        // Loops until bar's ValueRate reaches 1.0, yielding one frame per increment.
        while(this.bar.ValueRate<1.0f){
            ++this.bar.Value;
            yield return null;
        }
        // OnFin is called once, after the gauge is full, and only if a handler was set.
        if(OnFin != null){
            OnFin();
        }
    }
    
    /// <summary>
    /// ローディングバー表示
    /// </summary>
    /// <param name="max"></param>
    /// <param name="current"></param>
    /// <param name="rate"></param>
    public void SetProgress(int max, int current, float rate)
    {
        // bar2 takes the absolute max and current values, while bar takes the rate directly.
        this.bar2.ValueMax = max;
        this.bar2.Value = current;
        this.bar.ValueRate = rate;
    }

    protected override void OnUpdate()
    {
    }
}
