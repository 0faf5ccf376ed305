using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Base for animated scene controllers: owns the Animator, the skip button wiring, the optional
/// skip confirmation dialog and the text-command sound helpers.
/// </summary>
public class AnimatorBaseControl : MonoBehaviour
{
    [SerializeField]
    public List<SkeletonAnimation> SkeletonAnimation;
    public UIBase baseUI;
    public Action endCallback;
    protected Animator m_anim;
    protected int targetIndex;
    protected SkipController m_skipController;

    protected EventDelegate m_skipClickEvent;
    protected GameObject go;
    private AnimatorBaseControl.SkipCallback m_skipCallbackMethod;
    protected float m_time;
    protected bool m_isSkipDialog;
    protected UIDialogTutorialSkip m_skipdialog;

    private void Awake()
    {
        this.m_skipdialog = null;
        this.m_isSkipDialog = false;
        // The skip button is found by name once per Awake; if no object called "SkipController"
        // exists, every skip call is a no-op.
        this.go = GameObject.Find("SkipController");
        this.m_anim = base.GetComponent<Animator>();
        if (this.m_anim)
        {
        }
    }

    private void OnEnable()
    {
        this.m_skipController = null;
        if (this.go != null)
        {
            this.m_skipController = this.go.GetComponent<SkipController>();
            // Registered by method name, so renaming SkipPlay or hiding it in a subclass changes
            // which method the button reaches.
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
            // Mirrors OnEnable so a disabled controller no longer receives skip clicks.
            this.m_skipController.RemoveClickEvent(this.m_skipClickEvent);
        }
    }

    /// <summary>
    /// Maps positional values to the given keys after stripping spaces; ',' and ':' both separate.
    /// Missing positions map to null, extras are dropped. Example: "bgm01, false" with
    /// name/loop/volume gives name="bgm01", loop="false", volume=null.
    /// </summary>
    protected Dictionary<string, string> InputParse(string param, params string[] types)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        param = param.Replace(" ", string.Empty);
        string[] values = param.Split(new char[] { ',', ':' });
        int index = 0;
        foreach (string type in types)
        {
            string value = null;
            if (index < values.Length)
            {
                value = values[index];
            }
            // Add throws if the same key is passed twice in types.
            result.Add(type, value);
            index++;
        }
        return result;
    }

    /// <summary>
    /// Uses the component-model converter for T; values it rejects leave result at default(T) and
    /// return false.
    /// </summary>
    protected static bool TryParse<T>(object value, out T result)
    {
        result = default(T);
        TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
        if (converter == null || !converter.IsValid(value))
        {
            return false;
        }
        result = (T) converter.ConvertFrom(value);
        return true;
    }

    /// <summary>
    /// Null or unconvertible text yields defaultValue, so command fields may be omitted or
    /// malformed.
    /// </summary>
    public static T Parse<T>(string val, T defaultValue)
    {
        if (val == null)
        {
            return defaultValue;
        }
        T result;
        if (!TryParse<T>(val, out result))
        {
            return defaultValue;
        }
        return result;
    }

    private float ReadTimeFromAnimator(string clipname)
    {
        if (this.m_anim != null)
        {
            RuntimeAnimatorController controller = this.m_anim.runtimeAnimatorController;
            AnimationClip clip = Array.Find<AnimationClip>(controller.animationClips, c => c.name.Equals(clipname));
            if (clip != null)
            {
                return clip.length;
            }
        }
        return 0f;
    }

    /// <summary>
    /// A null clip name restarts the current state of layer 0 at normalizedTime (0 = start, 1 =
    /// end).
    /// </summary>
    public virtual void PlayAnimation(string clipname, float normalizedTime = 0f)
    {
        if (this.m_anim)
        {
            if (clipname != null)
            {
                this.m_anim.Play(clipname, -1, normalizedTime);
            }
            else
            {
                AnimatorStateInfo stateInfo = this.m_anim.GetCurrentAnimatorStateInfo(0);
                this.m_anim.Play(stateInfo.fullPathHash, -1, normalizedTime);
            }
        }
    }

    /// <summary>
    /// Same as PlayAnimation but time is in seconds.
    /// </summary>
    public virtual void PlayAnimationFixedTime(string clipname, float time)
    {
        if (this.m_anim)
        {
            if (clipname != null)
            {
                this.m_anim.PlayInFixedTime(clipname, -1, time);
            }
            else
            {
                AnimatorStateInfo stateInfo = this.m_anim.GetCurrentAnimatorStateInfo(0);
                this.m_anim.PlayInFixedTime(stateInfo.fullPathHash, -1, time);
            }
        }
    }

    /// <summary>
    /// Negative m_time tells co_skip to stop the animation and end the scene instead of jumping; -1
    /// and -2 are both treated the same there.
    /// </summary>
    public void SkipLast()
    {
        this.m_isSkipDialog = true;
        this.m_time = -1f;
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOn(SkipController.SkipSizeType.Default);
        }
    }

    public void SkipLastNoDialog()
    {
        this.m_isSkipDialog = false;
        this.m_time = -2f;
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOn(SkipController.SkipSizeType.Default);
        }
    }

    /// <summary>
    /// time is the point in seconds that a skip jumps to; a negative value ends the scene instead.
    /// </summary>
    public void SkipOn(float time)
    {
        this.m_isSkipDialog = true;
        this.m_time = time;
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOn(SkipController.SkipSizeType.Default);
        }
    }

    public void SkipOnNoDialog(float time)
    {
        this.m_isSkipDialog = false;
        this.m_time = time;
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOn(SkipController.SkipSizeType.Default);
        }
    }

    public void SkipOff()
    {
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOff();
        }
        // Closes a confirmation dialog left open when skipping is turned off.
        RsGUIManager.RemoveDialog(this.m_skipdialog, true, false);
    }

    /// <summary>
    /// With the dialog enabled the skip only happens on confirm; both confirm and cancel clear
    /// m_skipdialog so it is not removed twice.
    /// </summary>
    protected virtual void SkipPlay()
    {
        if (this.m_isSkipDialog)
        {
            this.m_skipdialog = RsGUIManager.ReqDialog<UIDialogTutorialSkip>("Tutorial/UIDialogTutorialSkip", true, null, null);
            if (this.m_skipdialog)
            {
                this.m_skipdialog.BootAsMovieSkip(() =>
                {
                    this.co_skip();
                    this.m_skipdialog = null;
                }, () =>
                {
                    this.m_skipdialog = null;
                });
            }
        }
        else
        {
            this.co_skip();
        }
    }

    /// <summary>
    /// Hides the button first so a second tap cannot skip again, then jumps to m_time or, if it is
    /// negative, finishes the scene.
    /// </summary>
    protected void co_skip()
    {
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOff();
        }
        SoundManager.SeAllStop(0.5f);
        SoundManager.SeStagingPlay("kettei", 1f, false);
        if (this.m_time >= 0f)
        {
            this.PlayAnimationFixedTime(null, this.m_time);
        }
        else
        {
            if (this.m_anim)
            {
                this.m_anim.Stop();
            }
            this.AnimationEnd();
        }
    }

    public virtual void AnimationStart()
    {
    }

    /// <summary>
    /// Destroys the owning UI, hides skip and its dialog, then fires endCallback last so the
    /// callback sees the scene already torn down.
    /// </summary>
    public virtual void AnimationEnd()
    {
        if (this.baseUI)
        {
            if (this.m_anim)
            {
                this.m_anim.Stop();
            }
            this.baseUI.ReqDestroy(true, false);
        }
        if (this.m_skipController != null)
        {
            this.m_skipController.SkipOff();
        }
        RsGUIManager.RemoveDialog(this.m_skipdialog, true, false);
        if (this.endCallback != null)
        {
            this.endCallback();
        }
    }

    public void SetTargetCharacter(int index = 0)
    {
        this.targetIndex = index;
    }

    /// <summary>
    /// Command form "name,index". An omitted index keeps the current target, and a given index
    /// becomes the new target for later calls.
    /// </summary>
    public void SetAnimationName(string job)
    {
        Dictionary<string, string> param = this.InputParse(job, new string[] { "name", "index" });
        int index = Parse<int>(param["index"], this.targetIndex);
        string name = param["name"];
        this.targetIndex = index;
        // The index is not range-checked here, unlike SetSortingOrder.
        if (this.SkeletonAnimation[this.targetIndex] != null)
        {
            try
            {
                this.SkeletonAnimation[this.targetIndex].AnimationName = name;
            }
            catch
            {
                LogHelper.LogWarning("Animation name is invalid.");
            }
        }
    }

    /// <summary>
    /// Acts on the target set by SetTargetCharacter or SetAnimationName; out-of-range targets, or
    /// ones without a SortingLayer, are ignored.
    /// </summary>
    public void SetSortingOrder(int _order)
    {
        if (this.SkeletonAnimation.Count <= this.targetIndex)
        {
            return;
        }
        if (this.SkeletonAnimation[this.targetIndex] == null)
        {
            return;
        }
        SortingLayer sortingLayer = this.SkeletonAnimation[this.targetIndex].GetComponent<SortingLayer>();
        if (sortingLayer == null)
        {
            return;
        }
        sortingLayer.OrderInLayer = _order;
    }

    /// <summary>
    /// Command form "name,loop,volume,fadetime"; defaults loop=true, volume=1, fadetime=0. Names
    /// are resolved under "Sounds/".
    /// </summary>
    public void Bgm(string job)
    {
        Dictionary<string, string> param = this.InputParse(job, new string[] { "name", "loop", "volume", "fadetime" });
        string soundName = param["name"];
        bool loop = Parse<bool>(param["loop"], true);
        float volume = Parse<float>(param["volume"], 1f);
        float fadeTime = Parse<float>(param["fadetime"], 0f);
        SoundManager.BgmPlay("Sounds/" + soundName, loop, volume, fadeTime);
        this.DebugSoundNameTag(soundName);
    }

    /// <summary>
    /// Same fields as Bgm, but fadetime defaults to 3 seconds.
    /// </summary>
    public void BgmCrossFade(string job)
    {
        Dictionary<string, string> param = this.InputParse(job, new string[] { "name", "loop", "volume", "fadetime" });
        string soundName = param["name"];
        bool loop = Parse<bool>(param["loop"], true);
        float volume = Parse<float>(param["volume"], 1f);
        float fadeTime = Parse<float>(param["fadetime"], 3f);
        SoundManager.BgmCrossFade("Sounds/" + soundName, fadeTime, loop, volume);
        this.DebugSoundNameTag(soundName);
    }

    public void BgmLoop(string name)
    {
        SoundManager.BgmPlay("Sounds/" + name, true, 1f, 0f);
        this.DebugSoundNameTag(name);
    }

    public void StopBgm(float fadeouttime)
    {
        SoundManager.BgmStop(fadeouttime);
    }

    /// <summary>
    /// Command form "id,loop,volume"; defaults loop=false, volume=1. Returns the handle from
    /// SoundManager.
    /// </summary>
    public uint PlayStagingSE(string job)
    {
        Dictionary<string, string> param = this.InputParse(job, new string[] { "id", "loop", "volume" });
        string id = param["id"];
        bool loop = Parse<bool>(param["loop"], false);
        float volume = Parse<float>(param["volume"], 1f);
        this.DebugSoundNameTag("se_" + id);
        return SoundManager.SeStagingPlay(id, volume, loop);
    }

    public uint PlayLoopStagingSE(string id)
    {
        this.DebugSoundNameTag("se_" + id);
        return SoundManager.SeStagingPlay(id, 1f, true);
    }

    public void StopStagingSE(string id)
    {
        SoundManager.SeStagingStop(id, 1f);
    }

    /// <summary>
    /// Command form "queueid,id,volume". Stops whatever is on the queue first so voice lines on one
    /// queue never overlap.
    /// </summary>
    public uint PlayStagingVoiceSE(string job)
    {
        Dictionary<string, string> param = this.InputParse(job, new string[] { "queueid", "id", "volume" });
        string id = param["id"];
        int queueId = Parse<int>(param["queueid"], 0);
        float volume = Parse<float>(param["volume"], 1f);
        this.DebugSoundNameTag("se_" + id);
        SoundManager.SeQueueStop((uint) queueId, 0f);
        return SoundManager.SeStagingQueuePlay((uint) queueId, id, volume);
    }

    private void DebugSoundNameTag(string s)
    {
        LogHelper.Log("Tag / " + s);
    }

    private delegate void SkipCallback();
}
