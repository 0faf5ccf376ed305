using UnityEngine;

/// <summary>
/// Records which ending take the scene should go to, either set directly or armed and then chosen
/// by a tap.
/// </summary>
public class AnimatorEditorController : RsSingleton<AnimatorEditorController>
{
    private string m_endTakeName;
    private string m_nextEndTakeName = string.Empty;

    public string EndTakeName
    {
        get
        {
            return this.m_endTakeName;
        }
        set
        {
            this.m_endTakeName = value;
        }
    }

    private void Start()
    {
        this.m_endTakeName = string.Empty;
    }

    private void OnEnable()
    {
        EasyTouch.On_SimpleTap += new EasyTouch.SimpleTapHandler(this.On_SimpleTap);
    }

    private void OnDisable()
    {
        EasyTouch.On_SimpleTap -= new EasyTouch.SimpleTapHandler(this.On_SimpleTap);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EasyTouch.On_SimpleTap -= new EasyTouch.SimpleTapHandler(this.On_SimpleTap);
    }

    private void On_SimpleTap(Gesture gesture)
    {
        // A tap only counts while a take is armed; it commits the take and disarms so later taps
        // do nothing.
        if (this.m_nextEndTakeName != string.Empty)
        {
            SoundManager.SeStagingPlay("kettei", 1f, false);
            this.m_endTakeName = this.m_nextEndTakeName;
            this.m_nextEndTakeName = string.Empty;
        }
    }

    public void TouchEndAnimation(string takeName)
    {
        LogHelper.Log("[anim:y]TouchEndAnimation : " + takeName);
        // Arms the take; it becomes EndTakeName only on the next simple tap.
        this.m_nextEndTakeName = takeName;
    }

    /// <summary>
    /// Sets the ending directly and cancels any armed tap choice.
    /// </summary>
    public void EndAnimation(string takeName)
    {
        LogHelper.Log("[" + Time.frameCount + "] AnimatorEditorController.EndAnimation(" + takeName + ")");
        this.m_nextEndTakeName = string.Empty;
        this.m_endTakeName = takeName;
    }
}
