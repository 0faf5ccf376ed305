using UnityEngine;

/// <summary>
/// Skip variant that never shows a dialog and hands the skip to the Animator's "skip" trigger.
/// </summary>
public class AnimatorGachaControl : AnimatorBaseControl
{
    private void Awake()
    {
        this.m_skipdialog = null;
        this.m_isSkipDialog = false;
        this.go = GameObject.Find("SkipController");
        this.m_anim = base.GetComponent<Animator>();
        if (this.m_anim)
        {
        }
    }

    /// <summary>
    /// Repeats the base registration because the base OnEnable is private and not run for this
    /// subclass.
    /// </summary>
    private void OnEnable()
    {
        this.m_skipController = null;
        if (this.go != null)
        {
            this.m_skipController = this.go.GetComponent<SkipController>();
            this.m_skipClickEvent = new EventDelegate(this, "SkipPlay");
            if (this.m_skipController)
            {
                this.m_skipController.SetClickEvent(this.m_skipClickEvent);
            }
        }
    }

    private void OnDisable()
    {
        if (this.m_skipController != null)
        {
            this.m_skipController.RemoveClickEvent(this.m_skipClickEvent);
        }
    }

    protected override void SkipPlay()
    {
        if (null != m_skipController)
        {
            m_skipController.SkipOff();
        }
        // No confirm sound and no AnimationEnd here; the state machine handling "skip" must finish
        // the scene.
        SoundManager.SeAllStop(0.5f);

        if (null != m_anim)
        {
            m_anim.SetTrigger("skip");
        }
    }
}
