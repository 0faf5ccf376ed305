/*
 * Edit dialog for the comment stored in masterDataManager.guildWork. Init loads the stored
 * comment, cleaned for display, into the input and the previous-value buffer, and shows the
 * remaining-character count. When CanEdit is false, Init switches the header and button toggles
 * and hides the input, counter and notice. CommentChanged runs on edits to clean the text, reject
 * edits that make the label too tall, refresh the counter and flag whether the text differs from
 * the stored one. Saving writes the text back, then calls EndCallback and closes after a fade-out.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSelfIntroduction : UIDialog
{
    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICompositeToggle Toggle_Header;

    [SerializeField]
    private UICompositeToggle Toggle_Btn;

    [SerializeField]
    private UICompositeToggle Toggle_ChangeBtn;

    [SerializeField]
    private UILabel Label_LimitCount;

    [SerializeField]
    private UIInput inputComment;

    [SerializeField]
    private GameObject Label_SubNotice;

    [SerializeField]
    private UILabel Label_Comment;

    [SerializeField]
    private UICompositeToggle Toggle_labelComment;

    [HideInInspector]
    public System.Action EndCallback;

    /// <summary>
    /// Character limit used for the counter text, which shows LimitCount minus the current length.
    /// A 150-character comment with the default 200 shows 50 left.
    /// </summary>
    [HideInInspector]
    public int LimitCount = 200;

    [HideInInspector]
    public bool CanEdit = true;

    private string m_textComment = string.Empty;

    /// <summary>
    /// Last accepted comment. CommentChanged puts it back when a new edit makes the comment label
    /// overflow its height.
    /// </summary>
    private string m_beforeComment = string.Empty;

    protected override IEnumerator Init()
    {
        m_textComment = InputMessageController.CorrectStringForDisplay(masterDataManager.guildWork.Comment);
        if (inputComment != null)
        {
            inputComment.value = m_textComment;
            inputComment.defaultText = masterDataManager.guildWork.DefaultComment;
        }
        m_beforeComment = m_textComment;
        int remaining = LimitCount - m_textComment.Length;
        if (Label_LimitCount != null)
        {
            Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + remaining + "文字)";
        }
        if (Toggle_ChangeBtn != null)
        {
            Toggle_ChangeBtn.booleanValue = false;
        }
        if (!CanEdit)
        {
            if (Toggle_Header != null)
            {
                Toggle_Header.booleanValue = true;
            }
            if (Toggle_Btn != null)
            {
                Toggle_Btn.booleanValue = true;
            }
            if (inputComment != null)
            {
                inputComment.gameObject.SetActive(false);
            }
            if (Label_LimitCount != null)
            {
                Label_LimitCount.gameObject.SetActive(false);
            }
            if (Label_SubNotice != null)
            {
                Label_SubNotice.gameObject.SetActive(false);
            }
        }
        else if(Toggle_Btn != null)
        {
            Toggle_Btn.booleanValue = false;
        }
        yield return null;
        canvas.CanvasIn();
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

    public void CommentChanged()
    {
        LogHelper.Log("dev_log @@@@@ CommentChanged=" + inputComment.value);
        string comment = inputComment.value;
        comment = InputMessageController.CorrectUserInput(comment);
        if (RsUtil.IsNullOrEmpty(comment))
        {
            Toggle_labelComment.booleanValue = true;
        }
        else
        {
            Toggle_labelComment.booleanValue = false;
        }
        // If an edit makes Label_Comment taller than 336, the edit is discarded and the previous
        // accepted text is restored. This caps the comment by rendered height as well as by
        // length.
        if (Label_Comment != null && Label_Comment.height > 336)
        {
            comment = m_beforeComment;
        }
        inputComment.value = comment;
        m_textComment = inputComment.value;
        m_beforeComment = m_textComment;
        int remaining = LimitCount - m_textComment.Length;
        if (Label_LimitCount != null)
        {
            Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + remaining + "文字)";
        }
        if (Toggle_ChangeBtn != null)
        {
            // The change button is on only while the edited text differs from the comment stored
            // in guildWork.
            Toggle_ChangeBtn.booleanValue = m_textComment != masterDataManager.guildWork.Comment;
        }
    }

    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, StartEndAnim());
    }

    private IEnumerator StartEndAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
        // The base close runs only after the fade-out coroutine finishes, so the dialog stays up
        // during the animation.
        base.OnClick_BackButton();
    }

    private void OnClick_SaveText()
    {
        masterDataManager.guildWork.Comment = inputComment.value;
        // An empty input stores the input's default text instead. That default comes from
        // guildWork.DefaultComment, set in Init.
        if (RsUtil.IsNullOrEmpty(inputComment.value))
        {
            masterDataManager.guildWork.Comment = inputComment.defaultText;
        }
        if (EndCallback != null)
        {
            // EndCallback runs after the comment is written and before the close animation starts.
            EndCallback();
        }
        OnClick_BackButton();
    }
}
