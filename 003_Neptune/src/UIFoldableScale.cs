/*
 * Folds a widget between closeScale and full scale with one TweenScale. Setting state only marks a
 * change, and Update starts the tween when the requested state differs from the displayed one. As
 * a result, Open followed by Close in the same frame shows nothing. Start builds the tween, snaps
 * it to the current state without animating, and puts a UIUniformScale between each soft-clipped
 * child panel and its parent. OnCompleteCallback runs when the tween finishes.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class UIFoldableScale : MonoBehaviour
{
	[Tooltip("折りたたみ／展開Tweenのアニメーションカーブ.")]
	public AnimationCurve curve = AnimationCurve.Linear (0, 0, 1, 1);
	
	[Tooltip("折りたたまれた状態のスケール.")]
	public Vector3 closeScale = Vector3.zero;
    
    [Tooltip("現在の折りたたみ／展開状態.")][SerializeField] private bool _state;
    /// <summary>
    /// The setter only raises _isChanged; the tween itself is started later in Update.
    /// </summary>
    public bool state { get { return _state; } set { _state = value; _isChanged = true; } }
    private bool _isChanged = false;
    private bool _displayedState = false;

    [Tooltip("折りたたみ／展開Tweenに要する時間.")] public float time;
    [Tooltip("折りたたみ／展開Tweenのディレイ時間.")] public float delay;

    public System.Action OnCompleteCallback;

	private TweenScale _tw;
    private UIWidget _uiWidget;
    private UIWidget uiWidget { get { _uiWidget = _uiWidget ?? GetComponent<UIWidget>(); return _uiWidget; } }
	private void Start(){
        // The tween maps factor 0 to closeScale and factor 1 to Vector3.one, so an open state
        // samples 1 and a closed state samples 0, and the tween is then disabled until a change
        // arrives.
        _tw = _tw ?? UITweener.Begin<TweenScale>(gameObject, time);
		_tw.from = closeScale;
		_tw.to = Vector3.one;
		// NGUI calls this method by name when the tween ends, and it forwards to
		// OnCompleteCallback.
		_tw.callWhenFinished = "OnCompleteTween";

        _displayedState = state;
        var f = (_state) ? 1.0f : 0.0f;
        _tw.tweenFactor = f;
        _tw.Sample(f, true);
        _tw.enabled = false;

        //Add UIUniformScale for UIClipPanel
        var panels = GetComponentsInChildren<UIPanel>(true);
        foreach (var panel in panels)
        {
            // Only soft-clipping panels whose parent has no UIUniformScale yet are wrapped, so
            // running Start again does not nest a second wrapper.
            if (
                panel.clipping == UIDrawCall.Clipping.SoftClip
                && panel.transform.parent.GetComponent<UIUniformScale>() == null
                )
            {
                var us = NGUITools.AddChild<UIUniformScale>(panel.transform.parent.gameObject);
                us.trans = panel.transform.parent;
                us.name = "_UniformScale";
                // Reparents the panel under the new _UniformScale child and resets the panel's
                // local scale to one.
                panel.transform.parent = us.transform;
                panel.transform.localScale = Vector3.one;
            }
        }
	}
    /// <summary>
    /// Starts true, so the first state change plays with zero duration and delay unless Open, Close
    /// or Toggle sets it to false before the next Update.
    /// </summary>
    private bool oneTimeNoAnim = true;
	void Update(){
        
        if (_isChanged && _displayedState != state)
        {
            _isChanged = false;
            _displayedState = state;
            _tw.from = closeScale;

            if (oneTimeNoAnim)
            {
                _tw.duration = 0;
                _tw.delay = 0;
                oneTimeNoAnim = false;
            }
            else{
                _tw.duration = time;
                _tw.delay = delay;
            }
            _tw.animationCurve = curve;
            // Toggle reverses the tween's direction from its current factor, so the tween stays in
            // step only because it is toggled once per change of displayed state.
            _tw.Toggle();
        }

        if (uiWidget && uiWidget.cachedTransform.hasChanged)
        {
            var hasChangedScale = uiWidget.cachedTransform.localScale;
            if (0.0f < hasChangedScale.x && 0.0f < hasChangedScale.y)
            {
                uiWidget.alpha = 1;
            }
            else
            {
                uiWidget.alpha = 1;
            }
        }
    }

    /// <summary>
    /// Open, Close and Toggle all overwrite oneTimeNoAnim with their argument, so a call with the
    /// default false clears any earlier request to skip the animation.
    /// </summary>
    [ContextMenu("Open")]
    public void Open(bool OneTimeNoAnim = false)
	{
        state = true;
        oneTimeNoAnim = OneTimeNoAnim;
	}
    [ContextMenu("Close")]
    public void Close(bool OneTimeNoAnim = false)
	{
        state = false;
        oneTimeNoAnim = OneTimeNoAnim;
	}
	[ContextMenu("Toggle")]
	public void Toggle(bool OneTimeNoAnim = false)
	{
        state = !state;
        oneTimeNoAnim = OneTimeNoAnim;
	}

	private void OnCompleteTween()
    {
        if (OnCompleteCallback != null)
        {
            OnCompleteCallback();
        }
    }
}
