/*
 * Provides the shared lifecycle for scenes loaded additively under an animator take. It loads a
 * level, remembers the objects tagged "AnimationSceneRoot", and shows or hides them. Starting
 * plays the START take with time frozen for one frame. Unloading destroys the roots and drops any
 * message dialog. m_isSceneStart and m_isSceneLoading are shared with subclasses, which poll them
 * to start a scene once its load completes. Calls are expected in this order: load,
 * GetAnimationSceneRoot, StartScene, and finally UnloadScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorTakeSceneBase : AnimatorTakeBase
{
    /// <summary>
    /// Raised when a start is requested before the load has finished, so the start can run later.
    /// </summary>
    protected bool m_isSceneStart = false;
    protected bool m_isSceneLoading = false;
    protected GameObject[] m_animationSceneRoots;
    /// <summary>
    /// While set, the opening's CanSkip refuses. UnloadScene and SkipOff remove it.
    /// </summary>
    protected UIDialogMsg m_uIDialogMsg;

    /// <summary>
    /// Time scale saved just before it is set to 0. AnimatorTimelineResume restores it.
    /// </summary>
    protected float m_keppTimeScale = 0;

    /// <summary>
    /// AnimatorTake内部で管理しているゲームオブジェクトの操作
    /// </summary>
    protected void GetAnimationSceneRoot()
    {
        // ロードしたシーンとルート位置を取得
        m_animationSceneRoots = GameObject.FindGameObjectsWithTag("AnimationSceneRoot");
    }

    /// <summary>
    /// AnimatorTake内部で管理しているゲームオブジェクトの操作
    /// </summary>
    protected void SetAnimationSceneRootActive(bool value)
    {
        foreach(GameObject go in m_animationSceneRoots)
        {
            // Entries destroyed since they were collected compare equal to null in Unity, so they
            // are skipped.
            if(go != null)
            {
                go.SetActive(value);
            }
        }
    }

    /// <summary>
    /// =======================================<br />
    /// シーンの追加読み込み<br />
    /// =======================================
    /// </summary>
    protected virtual void LoadScene(string sceneName, System.Action action = null)
    {
        isLoadedScene = false;
        RsAssetManager.LoadLevelAdditiveAsync(sceneName, (bool success) => {
            // On success the loaded flag is raised and the optional action runs. On failure
            // _AnimatorEvent is fired.
            if(success == true)
            {
                isLoadedScene = true;
                if(action != null)
                {
                    action();
                }
                return;
            }

            // ロード失敗したらなきゃロードした気になって落ちた。
            _AnimatorEvent();

        }, false, true );
        m_isSceneLoading = true;
    }

    /// <summary>
    /// =======================================<br />
    /// シーン破棄<br />
    /// <br />
    /// シーン内で生成したオブジェクト、ロードしたアセットを破棄
    /// </summary>
    public void UnloadScene()
    {
        isLoadedScene = false;
        m_isSceneLoading = false;

        // Each root has its tweens cancelled before it is destroyed. UnloadLevelAdditive is called
        // once for every root found.
        foreach(GameObject obj in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
        {
            if(obj != null)
            {
                AnimatorBase.CancelAMTweens(obj);
                Destroy(obj);

                LogHelper.Log("<color=#888800>Scene Asset Unloading...</color>");
                RsSingleton<RsAssetManager>.Instance.UnloadLevelAdditive();
            }
        }

        if(m_uIDialogMsg != null)
        {
            RsGUIManager.RemoveDialog(m_uIDialogMsg, true, false);
            m_uIDialogMsg = null;
        }
    }

    /// <summary>
    /// =======================================<br />
    /// シーンの開始<br />
    /// <br />
    /// ロードが完了したらシーンを再生
    /// </summary>
    public virtual void StartScene()
    {
        if(isLoadedScene)
        {
            m_isSceneStart = false;
            // Calls the base _StartScene. The opening class overrides StartScene so that its own
            // coroutine runs instead.
            _StartScene();
        }
        else
        {
            m_isSceneStart = true;
        }
    }

    /// <summary>
    /// =======================================<br />
    /// シーンの開始<br />
    /// <br />
    /// これを親から呼び出すと、個別シーンに異常が出る（Windを子と親で二回呼び出してた）
    /// ので、子クラスを参照して直接呼び出さないように！
    /// </summary>
    protected virtual void _StartScene()
    {
        // ローディング表示を確実に消す（シーンによって初期化ガンガンやってるので対応が必要）
        UIDialogLoadingConnect.SetIgnoreHide(false);
        UIDialogLoadingConnect.HideDialog(true, false);

        SetAnimationSceneRootActive(true);
        m_keppTimeScale = Time.timeScale;
        Time.timeScale = 0;
        AnimatorTimeline.Play("START", false);

        CameraFadeBlackIn(2f, null);

        RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

    protected virtual IEnumerator AnimatorTimelineResume()
    {
        int count = 0;
        while(count < 1)
        {
            // Yields exactly once, so time stays frozen for only one frame.
            yield return null;
            count++;
        }
        UnityEngine.Time.timeScale = m_keppTimeScale;
    }

    /// <summary>
    /// 002417: シーンシステム対応＞AMTween付与時の確認追加
    /// </summary>
    protected void CheckUnnecessaryAMTween()
    {
        bool isError = false;
        // 005035 : ウィンディその９【クレーン・リマインド】レイナス選択画面クレーンが掴んだまま底に落下して、リマインド終了後の状況が修正が必要
        if(m_animationSceneRoots == null)
        {
            return;
        }

        foreach(GameObject withAnimTag in m_animationSceneRoots)
        {
            // Passing true includes AMTween components on inactive children.
            AMTween[] amTweens = withAnimTag.GetComponentsInChildren<AMTween>(true);

            foreach(AMTween amt in amTweens)
            {
                // とりあえず、こんな風に出す
                LogHelper.Log("AMTween ERROR ::" + amt.gameObject);
                // Each tween found is only logged. Scene playback continues either way.
                isError = true;
            }
        }

        if(isError)
        {
            // シーンシステム上の仕様で、エラーが出てもシーンを止める事が出来ないので
            // 確認が間に合わなかった場合は治らなくても良いってことにする
        }
    }
}
