/*
 * Shows the talk window's text, name, character art and "next page" icon for one of several window
 * layouts, and reports taps on it. SetTitleName resolves the layout from the requested type, title
 * and character ID. It stores that type in m_TalkWindowType, and PutStr, SetIsRun and
 * SetTitleName's own label updates all branch on it. Initialize should run first, because it
 * supplies the tap callback and the "0" character ID that the layout rules treat as no character.
 * A tap reaches the callback only while isEnableClick is set, and each accepted tap switches the
 * button sound to none until SetSoundAccept runs again.
 */
using System;
using UnityEngine;

/// <summary>
/// Parts Talk Window
/// </summary>
public class UIPartsTalkWindow : UIPartsTalkBase
{
    /// <summary>
    /// Root of the window; SetPositionType moves it vertically.
    /// </summary>
    [SerializeField]
    GameObject m_ObjTalkWindow = null;

    /// <summary>
    /// Target that ShakePosition shakes, separate from the object SetPositionType moves.
    /// </summary>
    [SerializeField]
    GameObject m_ObjAnimation = null;

    /// <summary>
    /// Button whose sound effect is swapped between the accept sound and none.
    /// </summary>
    [SerializeField]
    UIButtonTween buttonInput;
    /// <summary>
    /// Its enabled flag, set by SetActiveCollider, decides whether SetIsRun may show a page icon.
    /// </summary>
    [SerializeField]
    BoxCollider m_InputCollider = null;

    /// <summary>
    /// Indexed by the TOGGLE_WINDOW value chosen in SetTitleName.
    /// </summary>
    [SerializeField]
    UICompositeToggle m_ToggleWindow = null;

    [SerializeField]
    UILabel m_LabelOnName = null;
    /// <summary>
    /// One message label per layout; PutStr appends only to the label matching m_TalkWindowType.
    /// </summary>
    [SerializeField]
    UILabel m_LabelMessageOnName = null;
    [SerializeField]
    UILabel m_LabelMessageOffName = null;
    [SerializeField]
    UILabel m_LabelMessageLobby;
    [SerializeField]
    UILabel m_LabelMessageFace = null;
    [SerializeField]
    UILabel m_LabelMessageSp = null;

    /// <summary>
    /// One page icon per layout, paired with the message labels above.
    /// </summary>
    [SerializeField]
    UISprite m_SpritePageIconOnName = null;
    [SerializeField]
    UISprite m_SpritePageIconOffName = null;
    [SerializeField]
    UISprite m_SpritePageIconLobby;
    [SerializeField]
    UISprite m_SpritePageIconFace = null;
    [SerializeField]
    UISprite m_SpritePageIconSp = null;

    /// <summary>
    /// Cleared in SetTitleName for the SP and name-only layouts.
    /// </summary>
    [SerializeField]
    UITexture m_TextureFace = null;
    /// <summary>
    /// Indexes chosen in SetTitleName from the title or character ID.
    /// </summary>
    [SerializeField]
    UICompositeToggle m_ToggleCharaFace = null;
    [SerializeField]
    UICompositeToggle m_ToggleCharaSp = null;

    // Input Callback / クリック時のコールバック
    private Action m_InputCallback = null;

    // 名前ウィンドウ表示状態か/ If True ON_NAME State
    private bool m_WindowOnName = false;

    /// <summary>
    /// Resolved type, which can differ from the requested one. For example, a requested DEFAULT
    /// type ends up stored as OFF_NAME, ON_NAME or FACE.
    /// </summary>
    private TalkCommand.WINDOW_TYPE m_TalkWindowType;

    // 名前 / Title
    private string m_Title;
    // キャラクターID / Character ID
    private string m_CharaId;

    // 入力待ち中か非表示にするか
    private bool m_DrawInputWaitIcon;

    /// <summary>
    /// Cast to int and written to m_ToggleWindow.indexValue, so the order matters (ON_NAME=0
    /// through SP=4) and must match the toggle's entries.
    /// </summary>
    public enum TOGGLE_WINDOW
    {
        ON_NAME,
        OFF_NAME,
        SLIM,
        FACE,
        SP,
    }


    /// <summary>
    /// Gate checked by OnClick_Input; SetSoundAccept sets it to true.
    /// </summary>
    private bool isEnableClick = true;
    
    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize(Action InputCallback)
    {

        // Stored callback that OnClickPostProc invokes on each accepted tap; it may be null.
        m_InputCallback = InputCallback;

        // Set basedepth
        BaseDepth = 100;
        // "0" is treated as no character by SetTitleName, so the first call cannot pick the FACE
        // layout from a stale ID.
        m_CharaId = "0";
        m_DrawInputWaitIcon = true;
    }

    /// <summary>
    /// 呼出元から「演出終了」の通知を受けたら「決定」タップを有効にする
    /// </summary>
    public void NoticeFinTalkWindow()
    {
        LogHelper.Log("talk_log >>>>> NoticeFinTalkWindow");
        
        // アクセスSEをセットする
        SetSoundAccept();
    }
    
    /// <summary>
    /// 決定SEをセットする
    /// </summary>
    public void SetSoundAccept()
    {
        LogHelper.Log("talk_log >>>>> SetSoundAccept");

        // Re-enables tap handling together with restoring the accept sound.
        isEnableClick = true;
        
        // アクセスSEをセットする
        UISupporter.ChangeButtonSeForAccept(buttonInput);
    }
    
    /// <summary>
    /// SEなしへ差し替える
    /// </summary>
    public void SetSoundNone()
    {
        LogHelper.Log("talk_log >>>>> SetSoundNone");

        // SeNoneにしておく
        UISupporter.ChangeButtonSeForNone(buttonInput);
    }

    private void OnDestroy()
    {
        // Drops the reference to the face texture when the component is destroyed.
        m_TextureFace = null;
    }

    // Update
    public void Update()
    {
        
    }

    // テキストを追加する / Add a text
    public void PutStr(string Message)
    {
        // Appends rather than replaces, so successive calls build up one page until PutNewPage
        // clears it. DEFAULT shares the ON_NAME label.
        switch(m_TalkWindowType)
        {
        case TalkCommand.WINDOW_TYPE.DEFAULT:
        case TalkCommand.WINDOW_TYPE.ON_NAME:
            m_LabelMessageOnName.text += Message;      
            break;
        case TalkCommand.WINDOW_TYPE.OFF_NAME:
            m_LabelMessageOffName.text += Message;
            break;
        case TalkCommand.WINDOW_TYPE.SLIM:
             m_LabelMessageLobby.text += Message;
            break;
        case TalkCommand.WINDOW_TYPE.FACE:
            m_LabelMessageFace.text += Message;
            break;
        case TalkCommand.WINDOW_TYPE.SP:
            m_LabelMessageSp.text += Message;
            break;
        }
    }

    // 1P分のテキストを全消去 / Delete All text
    public void PutNewPage()
    {
        // Clears every label, not just the active one, so text left in a previous layout does not
        // reappear after a layout switch.
        m_LabelMessageOnName.text = string.Empty;
        m_LabelMessageOffName.text = string.Empty;
        m_LabelMessageLobby.text = string.Empty;
        m_LabelMessageFace.text = string.Empty;
        m_LabelMessageSp.text = string.Empty;
    }

    // タイトル＆キャラ画像を変更する
    public void SetTitleName(string Title, string CharaId, TalkCommand.WINDOW_TYPE Type)
    {
        int toggeleWindow = 0;

        // 保存 / Save
        m_Title = Title;
        // Stored before the branches so that SLIM and SP keep the requested type, while the later
        // branches overwrite it.
        m_TalkWindowType = Type;

        // 顔無し表示
        if (m_TalkWindowType == TalkCommand.WINDOW_TYPE.SLIM)
        {
            toggeleWindow = (int)TOGGLE_WINDOW.SLIM;
        }
        // SP表示への切り替え
        else if (m_TalkWindowType == TalkCommand.WINDOW_TYPE.SP)
        {
            toggeleWindow = (int)TOGGLE_WINDOW.SP;

            if (m_CharaId != CharaId)
            {
            }

            m_TextureFace.mainTexture = null;
        }
        // 名無し表示
        else if (Title == "0" || string.IsNullOrEmpty(Title))
        {
            toggeleWindow = (int)TOGGLE_WINDOW.OFF_NAME;

            m_TalkWindowType = TalkCommand.WINDOW_TYPE.OFF_NAME;
        }
        // 名前のみ表示
        else if (CharaId == "0" || string.IsNullOrEmpty(CharaId))
        {
            toggeleWindow = (int)TOGGLE_WINDOW.ON_NAME;

            m_TalkWindowType = TalkCommand.WINDOW_TYPE.ON_NAME;

            m_TextureFace.mainTexture = null;
        }
        else
        {
            // Both title and ID are present, so any requested type other than SLIM or SP becomes
            // FACE.
            toggeleWindow = (int)TOGGLE_WINDOW.FACE;

            m_TalkWindowType = TalkCommand.WINDOW_TYPE.FACE;            
        }

        // Saved after the branches so that SetTalkWindowType can replay the same ID later.
        m_CharaId = CharaId;

        m_ToggleWindow.indexValue = toggeleWindow;

        // Only the name layouts write the name label; the other layouts show no title text.
        switch (m_TalkWindowType)
        {
            case TalkCommand.WINDOW_TYPE.DEFAULT:
            case TalkCommand.WINDOW_TYPE.ON_NAME:
                m_LabelOnName.text = Title;
                break;

            case TalkCommand.WINDOW_TYPE.OFF_NAME:
                break;

            case TalkCommand.WINDOW_TYPE.SLIM:
                break;

            case TalkCommand.WINDOW_TYPE.FACE:
                // A match on either the title or the ID selects the index. IDs not listed here
                // fall back to index 0.
                if (Title == "ノア" || m_CharaId == "18")
                {
                    m_ToggleCharaFace.indexValue = 0;
                }
                else if (Title == "サクラ" || m_CharaId == "19")
                {
                    m_ToggleCharaFace.indexValue = 1;
                }
                else if (Title == "ラピス" || m_CharaId == "13")
                {
                    m_ToggleCharaFace.indexValue = 2;
                }
                else if (Title == "ガイ" || m_CharaId == "14")            
                {
                    m_ToggleCharaFace.indexValue = 3;
                }
                else if (m_CharaId == "16")
                {
                    m_ToggleCharaFace.indexValue = 4;
                }
                else if (m_CharaId == "17")
                {
                    m_ToggleCharaFace.indexValue = 5;
                }
                else
                {
                    m_ToggleCharaFace.indexValue = 0;
                }
                break;

            case TalkCommand.WINDOW_TYPE.SP:
                // Same mapping as the FACE case, applied to the SP toggle.
                if (Title == "ノア" || m_CharaId == "18")
                {
                    m_ToggleCharaSp.indexValue = 0;
                }
                else if (Title == "サクラ" || m_CharaId == "19")
                {
                    m_ToggleCharaSp.indexValue = 1;
                }
                else if (Title == "ラピス" || m_CharaId == "13")
                {
                    m_ToggleCharaSp.indexValue = 2;
                }
                else if (Title == "ガイ" || m_CharaId == "14")
                {
                    m_ToggleCharaSp.indexValue = 3;
                }
                else if (m_CharaId == "16")
                {
                    m_ToggleCharaSp.indexValue = 4;
                }
                else if (m_CharaId == "17")
                {
                    m_ToggleCharaSp.indexValue = 5;
                }
                else
                {
                    m_ToggleCharaSp.indexValue = 0;
                }
                break;
        }
    }

    // 立ち絵をそのままにして、ウィンドウを切り替える
    public void SetTalkWindowType(TalkCommand.WINDOW_TYPE Type)
    {
        // 保存されたタイトル＆アイコンで変更
        SetTitleName(m_Title, m_CharaId, Type);
    }

    // 入力待ち中かどうかセットする
    public void SetIsRun(bool IsRun, bool IsEnd = false)
    {
        // While text is still running, or while icon drawing is off, every page icon is hidden.
        if (IsRun || m_DrawInputWaitIcon == false)
        {
            m_SpritePageIconOnName.gameObject.SetActive(false);
            m_SpritePageIconOffName.gameObject.SetActive(false);
            m_SpritePageIconLobby.gameObject.SetActive(false);
            m_SpritePageIconFace.gameObject.SetActive(false);
            m_SpritePageIconSp.gameObject.SetActive(false);
        }
        else
        {
            // If the collider is disabled or IsEnd is true, the icons are left in whatever state
            // they were already in.
            if (m_InputCollider.enabled && !IsEnd)
            {
                switch (m_TalkWindowType)
                {
                    case TalkCommand.WINDOW_TYPE.DEFAULT:
                    case TalkCommand.WINDOW_TYPE.ON_NAME:
                        m_SpritePageIconOnName.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.OFF_NAME:
                        m_SpritePageIconOffName.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.SLIM:
                        m_SpritePageIconLobby.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.FACE:
                        m_SpritePageIconFace.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.SP:
                        m_SpritePageIconSp.gameObject.SetActive(true);
                        break;
                }

                // Turning the active label's GameObject off and then on makes Unity run its
                // disable and enable handling again.
                switch (m_TalkWindowType)
                {
                    case TalkCommand.WINDOW_TYPE.DEFAULT:
                    case TalkCommand.WINDOW_TYPE.ON_NAME:
                        m_LabelMessageOnName.gameObject.SetActive(false);
                        m_LabelMessageOnName.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.OFF_NAME:
                        m_LabelMessageOffName.gameObject.SetActive(false);
                        m_LabelMessageOffName.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.SLIM:
                        m_LabelMessageLobby.gameObject.SetActive(false);
                        m_LabelMessageLobby.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.FACE:
                        m_LabelMessageFace.gameObject.SetActive(false);
                        m_LabelMessageFace.gameObject.SetActive(true);
                        break;
                    case TalkCommand.WINDOW_TYPE.SP:
                        m_LabelMessageSp.gameObject.SetActive(false);
                        m_LabelMessageSp.gameObject.SetActive(true);

                        break;
                }
            }
        }
    }

    // OnInputClick
    void OnClick_Input()
    {
        // Logs the gate state before checking it; taps made while the gate is false are ignored.
        LogHelper.Log("talk_log >>>>> OnClick_Input : " + isEnableClick);
        if(isEnableClick)
        {
            OnClickPostProc();
        }
    }

    /// <summary>
    /// Runs the shared tap handling: the sound is switched to none first, then the callback runs.
    /// </summary>
    private void OnClickPostProc()
    {
        // SEの差し替え
        SetSoundNone();

        // コールバック / Send the callback
        if (m_InputCallback != null)
        {
            m_InputCallback();
        }
    }

    // 入力待ち時の判定を有効にするかどうか / inspection of input state activates?
    public void SetActiveCollider(bool Active)
    {
        LogHelper.Log("talk_log >>>>> SetActiveCollider : " + Active);
        // Read by SetIsRun to decide whether the page icon appears.
        m_InputCollider.enabled = Active;
    }

    // UIの位置を指定の位置に移動する / Move position
    public void SetPositionType(TalkCommand.POSITION PosType, float FreePosY)
    {
        // Each position maps to a fixed local Y, with X and Z at 0. FREE uses FreePosY, and any
        // value not listed falls to the default of -310.
        switch (PosType)
        {
            case TalkCommand.POSITION.TOP:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, 420.0f, 0.0f);
                break;
            case TalkCommand.POSITION.CENTER:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                break;
            case TalkCommand.POSITION.BOTTOM:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -450.0f, 0.0f);
                break;
            case TalkCommand.POSITION.CENTER_TOP:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, 210.0f, 0.0f);
                break;

            default:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -310.0f, 0.0f);
                break;

            case TalkCommand.POSITION.RAID_TUTORIAL:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -110.0f, 0.0f);
                break;

            case TalkCommand.POSITION.FREE:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, FreePosY, 0.0f);
                break;

            case TalkCommand.POSITION.LOBBY:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -240.0f, 0.0f);
                break;

            case TalkCommand.POSITION.LOGIN_BONUS_RODRY:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);
                break;

            case TalkCommand.POSITION.CASTLE:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -150.0f, 0.0f);
                break;

            case TalkCommand.POSITION.SMITH:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, 30.0f, 0.0f);
                break;

            case TalkCommand.POSITION.COLOSSEUM:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -40.0f, 0.0f);
                break;

            case TalkCommand.POSITION.GUILD_INFO:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, 138.0f, 0.0f);
                break;

            case TalkCommand.POSITION.COIN_PARK:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -55.0f, 0.0f);
                break;

            case TalkCommand.POSITION.BLACK_MARKET:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -50.0f, 0.0f);
                break;

            case TalkCommand.POSITION.RAID_SUBJUGATION:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
                break;

            case TalkCommand.POSITION.STORY:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -90.0f, 0.0f);
                break;

            case TalkCommand.POSITION.RARERAID_OP:
                m_ObjTalkWindow.transform.localPosition = new Vector3(0.0f, -390.0f, 0.0f);
                break;
        }
    }

    // UIを震わせる / Shake the UI
    public void ShakePosition(float OffsetX, float OffsetY, float Time)
    {
        // Shakes in local space on x and y for Time seconds, using iTween's hash arguments.
        iTween.ShakePosition(m_ObjAnimation, iTween.Hash(
            "x", OffsetX,
            "y", OffsetY,
            "time", Time,
            "isLocal", true));
    }

    // 入力待ち中か表示するのか非表示にするか
    public void SetDrawInputWaitIcon(bool Flag)
    {
        // When false, SetIsRun hides every page icon whatever the input state.
        m_DrawInputWaitIcon = Flag;
    }
}
