/*
 * Shows Unity log messages on screen in debug builds through one self-created MonoBehaviour that
 * persists across scene loads. Static methods reach it through GetInstance, which builds the
 * GameObject on first use. They feed entries into a queue of at most 100, which OnGUI draws either
 * as one tappable line or as a scrolling list with stack traces. An error or exception log, or
 * LogErrorPause, freezes the queue and calls StopApplication, which deactivates the rest of the
 * scene and leaves only the list visible. In release builds the object is deactivated and the
 * queue never exists, so every logging call does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログ表時コントローラ
/// </summary>
public class NpDebugDisplayController : MonoBehaviour
{
    /// <summary>
    /// ログウィンドウ文字サイズ
    /// </summary>
    private const int FONT_SIZE = 50;

    /// <summary>
    /// ログウィンドウ基準サイズ
    /// </summary>
    private const float BASE_SCREEN_SIZE_W = 1024.0f;


    /// <summary>
    /// 自身への参照キャッシュ
    /// </summary>
    private static NpDebugDisplayController s_This = null;
    /// <summary>
    /// ログキュー
    /// </summary>
    private Queue<LogData> m_StrQueue;
    /// <summary>
    /// Y軸スクロール位置
    /// </summary>
    private Vector2 m_ScrollPosition;
    /// <summary>
    /// 常時表示フラグ
    /// </summary>
    private bool m_IsAlways;
    /// <summary>
    /// ストップ
    /// </summary>
    private bool m_IsStop;
    /// <summary>
    /// 一行表示フラグ
    /// </summary>
    private bool m_IsOneLine = true;

    /// <summary>
    /// コールバック用ログデータ構造体
    /// </summary>
    public class LogData
    {
        public string log;      ///< ログ
        public string stack;    ///< スタック
        public LogType type;    ///< ログ種別

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="logStr">ログ</param>
        /// <param name="stackStr">スタック</param>
        /// <param name="logType">ログ種別</param>
        public LogData(string logStr, string stackStr, LogType logType)
        {
            this.log = logStr;
            this.stack = stackStr;
            this.type = logType;
        }
    }


    /// <summary>
    /// ログコールバックを登録する
    /// </summary>
    /// <param name="IsAlways">常時表示フラグ</param>
    public static void RegisterLogCallBack(bool IsAlways = false)
    {
        // m_IsAlways decides whether the one-line view draws anything; when it is false, nothing
        // is shown until a stopping error switches to the list.
        GetInstance().m_IsAlways = IsAlways;
        GetInstance().RegistCallBack();
    }

    /// <summary>
    /// ログコールバックを解除する
    /// </summary>
    public static void UnregisterLogCallBack()
    {
        Application.logMessageReceived -= GetInstance().CallbackLog;
    }

    /// <summary>
    /// ログ表示追加
    /// </summary>
    /// <param name="str"></param>
    public static void Log(string str)
    {
        // Entries added directly take the current managed stack from System.Environment.StackTrace
        // and pass false, so unlike LogErrorPause they never stop the application.
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Log), false);
    }
    /// <summary>
    /// ログ表示追加 (ワーニング)
    /// </summary>
    /// <param name="str"></param>
    public static void LogWarning(string str)
    {
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Warning), false);
    }
    /// <summary>
    /// ログ表示追加 (エラー)
    /// </summary>
    /// <param name="str"></param>
    public static void LogError(string str)
    {
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Error), false);
    }
    /// <summary>
    /// ログ表示追加 (エラーで停止)
    /// </summary>
    /// <param name="str"></param>
    public static void LogErrorPause(string str)
    {
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Error), true);
    }


    /// <summary>
    /// インスタンスを取得する
    /// </summary>
    /// <returns></returns>
    private static NpDebugDisplayController GetInstance()
    {
        // AddComponent runs Awake at once on the new active object, and Awake assigns s_This, so
        // the value returned below is the new instance.
        if (s_This == null)
        {
            var controllerObject = new GameObject("NpDebugDisplayController");
            controllerObject.AddComponent<NpDebugDisplayController>();
        }

        return s_This;
    }

    /// <summary>
    /// 生成された時に呼ばれる
    /// </summary>
    private void Awake()
    {
        if (s_This == null)
        {
            s_This = this;

            DontDestroyOnLoad(gameObject);
            // In non-debug builds the queue is left null, which makes AddLogData and OnGUI skip
            // all their work.
            if (!Debug.isDebugBuild)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                m_StrQueue = new Queue<LogData>();

                m_IsStop = false;
                m_IsOneLine = true;
            }
        }
        else
        {
            // A second instance, such as one placed in a scene, is destroyed, so s_This keeps
            // pointing at the first.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 削除される際呼ばれる
    /// </summary>
    private void OnDestroy()
    {
        Application.logMessageReceived -= CallbackLog;
        // Clearing s_This lets the next GetInstance call build a fresh controller.
        s_This = null;
    }

    /// <summary>
    /// 文字列追加
    /// </summary>
    /// <param name="data"></param>
    public void AddLogData(LogData data, bool isStop)
    {
        // Once stopped, every later entry is ignored, so the entry that caused the stop stays the
        // newest one in the list.
        if (!m_IsStop)
        {
            m_IsStop = isStop;

            if (m_StrQueue != null)
            {
                m_StrQueue.Enqueue(data);
                // The queue holds at most 100 entries: enqueuing the 101st drops the oldest.
                if (m_StrQueue.Count > 100)
                {
                    m_StrQueue.Dequeue();
                }
            }

            if (isStop && m_StrQueue != null)
            {
                StopApplication();
            }
        }
    }

    /// <summary>
    /// GUI描画用コールバック
    /// </summary>
    void OnGUI()
    {
        if (m_StrQueue == null)
        {
            return;
        }

        // GUI.color is restored afterwards because the multi-line view sets it to white.
        Color oldColor = GUI.color;

        if (m_IsOneLine)
        {
            if (m_IsAlways)
            {
                OneLineFunc();
            }
        }
        else
        {
            MultiLineFunc();
        }

        GUI.color = oldColor;
    }

    /// <summary>
    /// 一行表示する
    /// </summary>
    private void OneLineFunc()
    {
        // Font size scales with screen width against a 1024 base: at a width of 2048 it is 2048 /
        // 1024 * 50 = 100, and at 512 it is 25.
        GUIStyle style = new GUIStyle();
        GUIStyleState styleState = new GUIStyleState();

        //DEBUG MESSAGE
        style.fontSize = (int)((float)Screen.width / BASE_SCREEN_SIZE_W * FONT_SIZE);
        style.wordWrap = true;

        LogData[] logs = m_StrQueue.ToArray();
        if (logs.Length > 0)
        {
            //DEBUG MESSAGE
            styleState.textColor = TypeGUIColor(logs[logs.Length - 1].type);
            style.normal = styleState;

            // Only the newest entry is shown, in its type's color, in a 40-pixel strip across the
            // top; tapping it switches to the full list.
            if (GUI.Button(new Rect(0, 0, (float)Screen.width, 40.0f), logs[logs.Length - 1].log, style))
            {
                m_IsOneLine = false;
            }
        }
    }

    /// <summary>
    /// 複数行を表示する
    /// </summary>
    private void MultiLineFunc()
    {
        // While stopped, the full-screen box and the Close button are skipped, so the list cannot
        // be dismissed and is drawn over the camera background set by StopApplication.
        if (!m_IsStop)
        {
            GUI.color = Color.white;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
        }
        GUI.color = Color.white;

        // Window
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));

        //Y Scroll
        m_ScrollPosition = GUILayout.BeginScrollView(m_ScrollPosition);
        GUILayout.BeginVertical();

        GUIStyle style = new GUIStyle();
        GUIStyleState styleState = new GUIStyleState();

        //DEBUG MESSAGE
        style.fontSize = (int)((float)Screen.width / BASE_SCREEN_SIZE_W * FONT_SIZE);
        style.wordWrap = true;

        LogData[] logs = m_StrQueue.ToArray();
        // Entries are listed newest first, each message followed by its stack trace.
        for (int i = (logs.Length - 1); i >= 0; i--)
        {
            //DEBUG MESSAGE
            styleState.textColor = TypeGUIColor(logs[i].type);
            style.normal = styleState;

            GUILayout.Label(logs[i].log + "\n" + logs[i].stack, style);
        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();

        if (!m_IsStop)
        {
            if (GUILayout.Button("Close"))
            {
                m_IsOneLine = true;
            }
        }

        GUILayout.EndArea();
    }

    /// <summary>
    /// TypeによるGUI表示色取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private Color TypeGUIColor(LogType type)
    {
        // Types outside the switch keep white; Error and Exception share the same light red.
        Color col = Color.white;
        switch (type)
        {
            case LogType.Log:
                col = Color.white;
                break;
            case LogType.Warning:
                col = Color.yellow;
                break;
            case LogType.Error:
                col = new Color(1, 0.35f, 0.35f, 1);
                break;
            case LogType.Assert:
                col = Color.cyan;
                break;
            case LogType.Exception:
                col = new Color(1, 0.35f, 0.35f, 1);
                break;
        }

        return col;
    }

    /// <summary>
    /// コールバック登録
    /// </summary>
    public void RegistCallBack()
    {
        //cb追加
        Application.logMessageReceived += CallbackLog;
    }

    /// <summary>
    /// コールバック
    /// </summary>
    /// <param name="log"></param>
    /// <param name="stack"></param>
    /// <param name="type"></param>
    private void CallbackLog(string log, string stack, LogType type)
    {
        // Only Error and Exception entries from Unity's log stream request a stop; warnings,
        // asserts and plain logs are just queued.
        bool isStop = (type == LogType.Error) || (type == LogType.Exception);

        //タッチイベントエラーでは停止しない
        if (isStop && log.StartsWith("Stale touch detected"))
        {
            isStop = false;
        }

        AddLogData(new LogData(log, stack, type), isStop);
    }


    /// <summary>
    /// エラーが発生したときに、アプリケーションを終了させる
    /// </summary>
    private void StopApplication()
    {
        // FindObjectsOfType returns only active objects, so every other active GameObject is
        // deactivated, leaving this controller's object as the only thing rendering.
        Object[] objs = FindObjectsOfType(typeof(GameObject));
        for (int idx = 0; idx < objs.Length; ++idx)
        {
            if( ((GameObject)objs[idx]) != this.gameObject )
            {
                ((GameObject)objs[idx]).SetActive(false);
            }
        }

        // A camera is added to this object if it has none, clearing to solid dark blue so the
        // stopped log list has a plain background.
        Camera cam = this.gameObject.GetComponent<Camera>();
        if (cam == null)
        {
            cam = this.gameObject.AddComponent<Camera>();
        }
        cam.backgroundColor = new Color(0.1f, 0.1f, 0.6f, 1);
        cam.clearFlags = CameraClearFlags.SolidColor;

        // Leaving one-line mode makes OnGUI draw the full list, without a Close button because
        // m_IsStop is set.
        m_IsOneLine = false;
    }
}
