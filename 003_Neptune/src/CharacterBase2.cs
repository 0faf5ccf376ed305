/*
 * Base behaviour for a Spine-animated character. It drives track 0 of the SkeletonAnimation with a
 * looping behavior animation and one-shot action animations, and moves and tints the object with
 * named iTween tweens. MoveTo and ColorTo each stop their previous tween, flush its pending
 * completion callback, then start a new one. Those callbacks run once from OnCompleteMove and
 * OnCompleteColor. tgtPos keeps the last requested destination so relative moves build on it.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using Spine;
using System;

[RequireComponent(typeof(SkeletonAnimation))]
public class CharacterBase2 : MonoBehaviour {

    //================================================================================
    // 変数(Private)
    //================================================================================

    SkeletonAnimation _skeletonAnim;

    /// <summary>
    /// Name of the looping animation last set through behavior; the action setter queues it again
    /// after each one-shot.
    /// </summary>
    string _behabior = string.Empty;

    /// <summary>
    /// Handler slot subclasses use to subscribe to, and later remove themselves from, the state's
    /// End event.
    /// </summary>
    protected Spine.AnimationState.StartEndDelegate actionEndCallback;

	/// <summary>
	/// Destination of the latest MoveTo, or the position last assigned through Position.
	/// </summary>
	Vector3 tgtPos;
	public System.Action actOnCompleteMove;		// 移動終了時のコールバック

	/// <summary>
	/// Set when a move tween starts; OnCompleteMove runs the callback only while this is set, and
	/// clears it only when a callback ran.
	/// </summary>
	bool IsMoveTweenProcessing;					// 移動中判定
	protected System.Action actOnCompleteColor;	// 色変更終了時のコールバック

	bool IsColorTweenProcessing;				// 色変更中判定

    /// <summary>
    /// Passes add and remove straight to the Spine animation state's End event.
    /// </summary>
    protected event Spine.AnimationState.StartEndDelegate eventActionEndCallback
    {
        add { skeletonAnim.state.End += value; }
        remove { skeletonAnim.state.End -= value; }
    }
    public SkeletonAnimation skeletonAnim
    {
        get
        {
            // Fetched lazily so the property also works before Awake has run.
            if (_skeletonAnim == null) _skeletonAnim = GetComponent<SkeletonAnimation>();
            return _skeletonAnim;
        }
    }
    public string behavior
    {
        get
        {
            return _behabior;
        }
        set
        {
            // Assigning the stored name does nothing, so a running loop is not restarted.
            if (behavior == value) return;

            // An empty name only forgets the stored loop; the animation on track 0 keeps playing,
            // and later actions queue no loop.
            if (value == string.Empty)
            {
                _behabior = string.Empty;
            }
            else
            {
                skeletonAnim.state.SetAnimation(0, value, true);
                _behabior = value;
            }
        }
    }

    /// <summary>
    /// The getter reports whatever is current on track 0, one-shot or loop, and an empty string
    /// when the track is empty.
    /// </summary>
    public string action
    {
		get 
		{
			if(skeletonAnim.state.GetCurrent(0) == null)
			{
				return string.Empty;
			}
			return skeletonAnim.state.GetCurrent(0).Animation.Name;
		}

        set
        {
            if (action == value) return;//変化が無ければなにもしない

            if (value == string.Empty)
            {
                return;
            }
            //とりあえずアクションを付与して変化無しを更新する
            skeletonAnim.state.SetAnimation(0, value, false);
            // Example: with behavior "idle", setting action "attack" plays attack once and queues
            // idle to loop when it finishes. With no behavior stored, nothing is queued.
            if (_behabior != string.Empty)
            {
                skeletonAnim.state.AddAnimation(0, _behabior, true, 0);
            }
        }
    }

	protected virtual void Awake()
    {
        _skeletonAnim = this.GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        if(skeletonAnim != null && skeletonAnim.state != null)
        {
            // Sends Spine's keyed animation events to OnAnimationEvent, which subclasses override.
            skeletonAnim.state.Event += OnAnimationEvent;
        }
    }

	#region Position

	public Vector3 Position {
		// Setting the position also resets the move target, so later MoveForwardTo calls start
		// from here.
		set { transform.position = value; tgtPos = value; }
		get { return transform.position; }
	}

	// 移動キャンセル
	protected void CancelMove() {
		// The waiting callback still runs even though the move never reached its end.
		iTween.StopByName(this.gameObject, "move");

		// OnComplete
		OnCompleteMove();
	}
	
	// 移動
	public void MoveTo(
		Vector3 _to,
		[Optional, DefaultParameterValue(0.0f)]	float			_time,
		[Optional, DefaultParameterValue(0.0f)]	float			_delay,
		[Optional, DefaultParameterValue(iTween.EaseType.spring)]	iTween.EaseType		_ease) {

		// Set
		tgtPos = _to;

		// Tween
		iTween.StopByName(this.gameObject, "move");
		// Flushing here runs the callback of an interrupted move and clears actOnCompleteMove. A
		// callback for this move must therefore be assigned after MoveTo returns.
		OnCompleteMove();
		// iTween calls OnCompleteMove on this object when the tween finishes, after the delay plus
		// the time.
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"name",       "move",
			"position",   _to,
			"time",       _time,
			"delay",      _delay,
			"oncomplete", "OnCompleteMove",
			"easetype",   _ease
		));

		// Anination
		IsMoveTweenProcessing = true;
	}

	#endregion


	#region ViewColor

	protected void ColorTo(
		Color							_to,
		[Optional, DefaultParameterValue(0.0f)]	float			_time,
		[Optional, DefaultParameterValue(0.0f)]	float			_delay,
		[Optional, DefaultParameterValue(iTween.EaseType.spring)]	iTween.EaseType		_ease) {

		if(this.gameObject == null) {
			return;
        }
		
		// Get current
        Skeleton sk = skeletonAnim.skeleton;
		// Opaque white is the start colour when the skeleton is not available.
		Color from = new Color(1f, 1f, 1f, 1f);
        if (sk!=null)
        {
            from = new Color(sk.R, sk.G, sk.B, sk.A);
        }
		
		// Tween
		iTween.StopByName(this.gameObject, "color");
		// As with moves, this clears actOnCompleteColor, so its callback must be assigned after
		// ColorTo returns.
		OnCompleteColor();
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"name",        "color",
			"from",        from,
			"to",          _to,
			"time",        _time,
			"delay",       _delay,
			"easetype",    _ease,
			"onupdate",    "OnUpdateColor",
			"oncomplete",  "OnCompleteColor"
		));

		// Anination
		IsColorTweenProcessing = true;
	}

	#endregion

	/// <summary>
	/// Example: with tgtPos (0,0,0), two quick calls with _add (1,0,0) target (1,0,0) and then
	/// (2,0,0), even if the first move has not arrived.
	/// </summary>
	protected void MoveForwardTo(
		Vector3							_add,
		[Optional, DefaultParameterValue(0.0f)]	float			_time,
		[Optional, DefaultParameterValue(0.0f)]	float			_delay,
		[Optional, DefaultParameterValue(iTween.EaseType.spring)]	iTween.EaseType		_ease) {
		
		// Move
		MoveTo(tgtPos + _add, _time, _delay, _ease);
	}


	//================================================================================
	// Delegates

	void OnCompleteMove() {

		// The callback is taken and cleared first so it runs at most once, even if it starts
		// another move.
		var ac = actOnCompleteMove;
        actOnCompleteMove = null;
        if (IsMoveTweenProcessing&& (object)ac != null)
        {
            IsMoveTweenProcessing = false;
            ac();
        }
	}

	void OnUpdateColor(Color x) {
       
        skeletonAnim.skeleton.R = x.r;
        skeletonAnim.skeleton.G = x.g;
        skeletonAnim.skeleton.B = x.b;
        skeletonAnim.skeleton.A = x.a;
    }

	void OnCompleteColor() {

		var ac = actOnCompleteColor;
		// Unlike moves, the flag and the callback are cleared whether or not a callback exists.
		bool wasProcessing = IsColorTweenProcessing;
		actOnCompleteColor = null;
		IsColorTweenProcessing = false;
		if(wasProcessing && (object)ac != null) {
			ac();
		}
		return;
	}


    // <summary>
    // Change SkeletonTimeScale
    // <param name="_scl">Time scale.</param>
    // </summary>

    public void ChangeSkeletonTimeScale(float _scl = 1.0f)
    {
        // Scales Spine playback speed; 1 is normal speed and 0 freezes the skeleton.
        skeletonAnim.timeScale = _scl;
    }

    /// <summary>
    /// OnAnimationEvent
    /// <param name="state">State.</param>
    /// <param name="trackIndex">Track index.</param>
    /// <param name="e">E.</param>
    /// </summary>
    protected virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
     
    }

}
