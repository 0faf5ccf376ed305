/*
 * Drives a button from the OnPress, OnClick and OnDragOut event messages. Press and release play a
 * shared TweenComp tween toward onPressProp or back to the stored origin. A click plays the
 * onClickProp tween and runs CallbackOnClick only when that tween finishes. Each callback list
 * runs only when its bit is set in callbackMask. Clicks pass through a per-button cooldown and
 * several static states shared by all buttons: one held-button owner (pressId), a global cooldown,
 * a global animation blocker and layer blocking.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class UIButtonTween : MonoBehaviour
{
	//! 押せるかどうかの設定 (UISupporter.SetEnableButtonTween on this button)
	public void SetEnableButtonTween(bool isEnable) { UISupporter.SetEnableButtonTween(this, isEnable); }

    /// <summary>
    /// Overwritten with commandValue at the start of every OnPress that is not converted to a
    /// click, before any rejection, so it reflects the last button touched rather than the last one
    /// accepted.
    /// </summary>
    static public int lastButtonClicked = 0;
    /// <summary>
    /// For notification
    /// </summary>
    static public GameObject Current;
	public enum AnimationPreset {
		NoneAnime,
		CustomAnime,
		ButtonToSmall,
		ButtonToLarge,
		LikeTsumTsum,
		LikeMillionChain,
	}

	public enum BlockType {
		DefaultTime,
		DontBlock,
		Permanent,
		Custom,
	}

	public enum Preset {
		None,
		Custom,
		Accept,
		Cancel,
	}
	public Preset preset = Preset.Accept;
	public List<EventDelegate> CallbackOnClick = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnPress = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnLongPress = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnPressRelease = new List<EventDelegate>();

    /// <summary>
    /// Flags: a callback list runs only when its bit is set, so with the default Click value the
    /// press, long-press and release lists are skipped even when filled.
    /// </summary>
    [System.Flags] public enum CallbackMask
    {
        None = 0,                   //! 本コンポーネントのイベントは存在しない
        Click = 1 << 0,             //! クリック
        Press = 1 << 1,             //! プレス
        LongPress = 1 << 2,         //! 長押し
        PressRelease = 1 << 3,      //! リリース（離している間は処理されない、押したままボタンの範囲外に移動して、リリースでも処理される）
    }
    [RsBitMask(typeof(CallbackMask))]
    public CallbackMask callbackMask = CallbackMask.Click;

    /// <summary>
    /// Tween settings for one phase plus the sound effect played as that tween starts.
    /// </summary>
    [System.Serializable]
	public class TweenProp : TweenComp.BaseProp {
		public SoundManager.SE_ID soundId = SoundManager.SE_ID._NONE;
		public UITweener.Style style = UITweener.Style.Once;
	}
	public TweenProp onPressProp = new TweenProp();
	public TweenProp onClickProp = new TweenProp();
	/// <summary>
	/// Seconds a press must be held before Update runs CallbackOnLongPress once.
	/// </summary>
	public float longTapTime = 1.0f;

	public static readonly float DEFAULT_BLOCK_TIME = 0.3f;
	public static readonly float DEFAULT_GLOBAL_BLOCK_TIME = 0.5f;

    public static float GroupBlockTime = DEFAULT_GLOBAL_BLOCK_TIME;
    /// <summary>
    /// Layer-block state shared by every button: the mode, whether a passing click on another layer
    /// switches the mode back off, and the layer of the click that armed it (-1 when none is
    /// recorded).
    /// </summary>
    public static eGroupBlockMode EnableLayerBlock = eGroupBlockMode.None;
    public static bool AutoLayerUnLock = true;
    public static int pushedLayerNum = -1;
    private static float LayerBlockTime = DEFAULT_GLOBAL_BLOCK_TIME;
    private static float LayerLastClickedTime = 0f;
    public enum eGroupBlockMode
    {
        None = 0,
        Equal,
        Less,
        Great,
    }
    /// <summary>
    /// Arms layer blocking with the given mode and forgets any recorded layer, so the next accepted
    /// click on a layer above 0 records itself.
    /// </summary>
    public static void SetLayer(bool autoUnlock = true,  eGroupBlockMode mode = eGroupBlockMode.None)
    {        
        AutoLayerUnLock = autoUnlock;
        EnableLayerBlock = mode;
        pushedLayerNum = -1;
    }
    /// <summary>
    /// Forgets the recorded layer and turns layer blocking off.
    /// </summary>
    public static void ResetLayer()
    {
        pushedLayerNum = -1;
        EnableLayerBlock = eGroupBlockMode.None;
    }
    /// <summary>
    /// Forgets the recorded layer but keeps the mode, so the next qualifying click re-arms it.
    /// </summary>
    public static void ClearLayer()
    {
        pushedLayerNum = -1;
    }
    /// <summary>
    /// Has side effects: reading it records or clears pushedLayerNum, and only OnClick reads it.
    /// With no recorded layer, a button on a layer above 0 records its layer and passes; layer 0
    /// never records. Example in Less mode: a layer-2 click records 2 and passes; later layer-2 or
    /// layer-3 clicks are blocked; a layer-1 click clears the record, sets the mode to None when
    /// AutoLayerUnLock is on, and passes. Great blocks the recorded layer and lower ones instead,
    /// and Equal blocks only the recorded layer and never clears it itself.
    /// </summary>
    public bool IsLayerBlocking
    {
        get
        {
            switch (EnableLayerBlock)
            {
                // ブロック禁止
                case eGroupBlockMode.None:
                    break;
                case eGroupBlockMode.Equal:
                    if (layer == pushedLayerNum)
                    {
                        return (true);
                    }
                    if (pushedLayerNum < 0)
                    {
                        if (0 < layer)
                        {
                            pushedLayerNum = layer;
                        }
                    }
                    break;
                case eGroupBlockMode.Less:
                    if (0 <= pushedLayerNum)
                    {
                        if (layer >= pushedLayerNum)
                        {
                            return (true);
                        }
                        else
                        {
                            pushedLayerNum = -1;
                            if (AutoLayerUnLock)
                            {
                                EnableLayerBlock = eGroupBlockMode.None;
                            }
                        }                        
                    }
                    else
                    {
                        if (0 < layer)
                        {
                            pushedLayerNum = layer;
                        }
                    }
                    break;
                case eGroupBlockMode.Great:
                    if (0 <= pushedLayerNum)
                    {
                        if (layer <= pushedLayerNum)
                        {
                            return (true);
                        }
                        else
                        {
                            pushedLayerNum = -1;
                            if (AutoLayerUnLock)
                            {
                                EnableLayerBlock = eGroupBlockMode.None;
                            }
                        }
                    }
                    else
                    {
                        if (0 < layer)
                        {
                            pushedLayerNum = layer;
                        }
                    }
                    break;
            }
            return (false);
        }
    }

	//clickの間隔をあける
	public BlockType blockType = BlockType.DefaultTime;
    public float blockTime = DEFAULT_BLOCK_TIME;
    private float m_clickedTime;
    public int layer = 0;   
    /// <summary>
    /// True while the global animation blocker is active, or, unless this button sets
    /// IsDisableGlobalBlock or EnableGlobalBlock is off, within GlobalBlockTime (0.5 s by default)
    /// of the last accepted click on any button.
    /// </summary>
    public bool IsGlobalBlocking
	{
		get
		{
			if(GlobalAnimationBlock ){
				return true;
			}
            if (!IsDisableGlobalBlock)
            {
                if (EnableGlobalBlock && (Time.time - GlobalLastClickedTime) <= GlobalBlockTime)
                {
                    return true;
                }
            }
			return false;
		}
	}

    public static bool EnableGlobalBlock = true;
    [HideInInspector()]
    public bool IsDisableGlobalBlock = false;
    private static float GlobalBlockTime = DEFAULT_GLOBAL_BLOCK_TIME;
    private static float GlobalLastClickedTime = 0f;
    private static bool	_globalAnimationBlock = false;
	private static GameObject	_globalAnimationBlocker;

	/// <summary>
	/// Holds only while the blocker object still exists and is active in the hierarchy, so
	/// destroying or deactivating it lifts the block without a call to SetGlobalAnimationBlock.
	/// </summary>
	private static bool GlobalAnimationBlock
	{
		get
		{
			if(_globalAnimationBlock && _globalAnimationBlocker != null && _globalAnimationBlocker.activeInHierarchy) {
				return true;
			}
			return false;
		}
	}
	public static void SetGlobalAnimationBlock(bool _block, GameObject _obj)
	{
		_globalAnimationBlock = _block;
		_globalAnimationBlocker = _obj;
	}
	/// <summary>
	/// Clears the held-button owner so IsAnyPress stops rejecting clicks and presses on every
	/// button.
	/// </summary>
	public static void ForceResetPressId()
	{
		pressId = 0;
	}
	/// <summary>
	/// Per-button cooldown: true for blockTime seconds after this button's last accepted click
	/// unless blockType is DontBlock.
	/// </summary>
	public bool isBlocking
	{
		get
		{
			if( blockType != BlockType.DontBlock && (Time.time - m_clickedTime ) <= blockTime ) {
				return true;
			}
			return false;
		}
	}
	/// <summary>
	/// Values the click tween starts from and the release tween returns to; Awake fills position
	/// and scale from the transform's local values and alpha with 1.
	/// </summary>
	public float orgAlpha = 1.0f;
	public Vector3 orgPosition = Vector3.zero;
	public Vector3 orgScale = Vector3.one;
	public GameObject followTweenObject;
	public AnimationPreset animPreset = AnimationPreset.ButtonToSmall;
	private float mLongtapStarttime;
	private bool longtaptriggered;
	/// <summary>
	/// Copied into lastButtonClicked on each press; the Accept, Cancel and None presets set it from
	/// RsCommandValue.
	/// </summary>
	public int commandValue = 0;
	public bool callbackOnPress = false;
	/// <summary>
	/// CallbackOnClickを通常処理するか、CallbackOnPressで代用するかどうか
	/// </summary>
	[HideInInspector]
	public bool IsConvertClickFromPress = false;
    /// <summary>
    /// ロックを無視して強制クリックを可能とする場合はtrueにする
    /// </summary>
    [HideInInspector]
    public bool IsIgnoreClickBlock = false;
	#region

	/// <summary>
	/// Setting any preset other than Custom clears and refills the tween settings at once;
	/// ApplyPreset only picks animPreset, so ApplyAnimPreset must run afterwards for its scales and
	/// curves to take effect.
	/// </summary>
	public Preset presetProperty{
		set{
			preset = value;
			if( preset != Preset.Custom ) {
				ApplyPreset();
			}
		}
	}
	public AnimationPreset animPresetProperty{
		set{
			animPreset = value;
			if( animPreset != AnimationPreset.CustomAnime) {
				ApplyAnimPreset();
			}
		}
	}
	public BlockType blockTypeProperty{
		set{
			blockType = value;
			if( blockType != BlockType.Custom ) {
				ApplyBlockType();
			}
		}
	}

	/// <summary>
	/// Reads or switches the box collider, adding one first if none is found.
	/// </summary>
	public bool activeCollider
	{
		get { return col.enabled; }
		set { col.enabled = value; }
	}

	private UISprite uiSprite{
		get{
			if(_uiSprite == null){
				_uiSprite = GetComponent<UISprite>();
			}
			return _uiSprite;
		}
	}
	public UILabel uiLabel{
		get {
			_uiLabel 	= _uiLabel ?? GetComponentInChildren<UILabel>();
			return _uiLabel;
		}
	}
	private UISprite _uiSprite;
	private UILabel _uiLabel;
	private BoxCollider _col;
	
	/// <summary>
	/// RequireComponent normally keeps a BoxCollider present; the AddComponent branch covers a
	/// missing one.
	/// </summary>
	private BoxCollider col
	{
		get
		{
			if (_col == null)
			{
				_col = GetComponent<BoxCollider>() ?? gameObject.AddComponent<BoxCollider>();
			}
			return _col;
		}
	}

	/// <summary>
	/// Unless IsIgnoreClickBlock is set, the click is rejected while any button is held, while the
	/// per-button or global cooldown runs, or when layer blocking applies. An accepted click
	/// restarts every cooldown clock, plays the click sound and runs the click tween from the
	/// origin values. The click callbacks wait for that tween to finish, so they come after it
	/// rather than at the click itself.
	/// </summary>
	public void OnClick()
	{
        // Turns this component back on if it was disabled, so its Update runs again.
        this.enabled = true;
        if (IsIgnoreClickBlock == false)
        {
            // ブロッキング中
            if (IsAnyPress)
            {
                return;
            }
            if (isBlocking)
            {
                return;
            }
            if (IsGlobalBlocking)
            {
                return;
            }
            // Checked last because evaluating it can record or clear the shared layer; with this
            // order a click already rejected by another check leaves the layer state untouched.
            if (IsLayerBlocking)
            {
                return;
            }
        }
		
		// One timestamp feeds this button's cooldown, the shared global cooldown and the layer
		// clock.
		float time = m_clickedTime = GlobalLastClickedTime  = LayerLastClickedTime =  Time.time;
		// The tween component is created by the first press or click and then reused, so press,
		// release and click all drive the same tween.
		tw = tw ?? UITweener.Begin<TweenComp>(gameObject, onClickProp.time);
		onClickProp.ApplyToTweener(tw);
        
		// 最後にクリックしたボタンの名前をログに残す（クラッシュレポート用）
		SmartBeat.SmartBeat.addExtraData("LastClickedButton", this.gameObject.name);
		
		SoundManager.SePlay(onClickProp.soundId, 1.0f, false);
		tw.fromAlpha    = orgAlpha;
		tw.fromPosition = orgPosition;
		tw.fromScale    = orgScale;
		tw.style 		= UITweener.Style.Once;
        tw.followTweenObject = followTweenObject;

		// コールバック登録
        tw.SetOnFinished(new EventDelegate.Callback(CallBack_OnClickFinished));

        tw.ResetToBeginning();
		tw.PlayForward();

		// Restarts the debug stopwatch only in the scene named "main".
		if( Application.loadedLevelName == "main" ) {
			RsSingleton<DebugManager>.Instance.stopwatch.Reset();
			RsSingleton<DebugManager>.Instance.stopwatch.Start();	
		}
	}
    /// <summary>
    /// Clears the held-button owner, whichever button holds it, and runs the click callbacks if
    /// Click is in the mask. It then removes itself from the tween's finish list, so the press and
    /// release tweens, which reuse the same tween, do not rerun the click callbacks when they end.
    /// </summary>
    public void CallBack_OnClickFinished()
    {
        pressId = 0;
        if ((callbackMask & CallbackMask.Click) != 0)
        {
            Current = this.gameObject;
            EventDelegate.Execute(CallbackOnClick);
        }
        if(null != tw) {
			tw.ClearOnFinished();
		}
	}
    // activate
	void OnEnable()
	{
		// Restores the origin scale in case a press tween left the button resized. It also
		// backdates the click time by exactly blockTime, so the cooldown lapses as soon as
		// Time.time moves on; with Permanent this lets a re-enabled button be clicked again.
		transform.localScale = orgScale;
		m_clickedTime = Time.time - blockTime;
	}

	void OnDisable()
	{
		// Releases the held-button ownership if this button holds it; otherwise IsAnyPress would
		// keep rejecting every button's clicks and presses after this one went away mid-press.
		if (pressId == GetInstanceID())
		{
			pressId = 0;
		}
	}

	void OnDestroy()
	{
		if (pressId == GetInstanceID())
		{
			pressId = 0;
		}
	}

    static string objectName;
    static int _pressId = 0;
	/// <summary>
	/// Instance ID of the button whose press still awaits its release, or 0 when none; shared by
	/// every button.
	/// </summary>
	static private int pressId
	{
		get
		{
			return _pressId;
		}
		set
		{
			_pressId = value;
		}
	}
	private static bool IsAnyPress
	{
		get
		{
			return !( pressId == 0 );
		}
	}

	/// <summary>
	/// Only one button may be held at a time. Example: A is pressed (pressId = A); a press on B is
	/// ignored; B's release is ignored because B is not the owner; A's release sets pressId back to
	/// 0. Ownership changes before the cooldown checks, so even a blocked press takes it and a
	/// blocked release frees it.
	/// </summary>
	private void OnPress(bool isPress)
	{
		if (IsConvertClickFromPress) {
			OnClick();
			return;
		}
        lastButtonClicked = commandValue;
        if( IsAnyPress || !isPress ) {
			if(isPress) {
				return;
			}
			if( pressId != GetInstanceID() ) {
				// 大本以外のアウトは拒否
				return;
			}
		}
		pressId = isPress ? GetInstanceID() : 0;
		if(isBlocking){
			return;
		}
		if(IsGlobalBlocking){
			return;
		}
        LogHelper.Log("@@@ press : " + gameObject.name);

		// The long-press timer is armed only when LongPress is in the mask; a release disarms it,
		// so letting go before longTapTime cancels the long press.
		if(isPress){
			mLongtapStarttime = Time.time;
            if ((callbackMask & CallbackMask.LongPress) != 0)
            {
                longtaptriggered = true;
            }
                
		} else {
			longtaptriggered = false;
            
            // Release callbacks run when the mask holds PressRelease, also on drag-out, because
            // OnDragOut sends a release.
            if ((callbackMask & CallbackMask.PressRelease) != 0)
            {
                Current = this.gameObject;
                EventDelegate.Execute(CallbackOnPressRelease);
            }
		}
		// Both branches restart the tween from its current values, so a press interrupted by a
		// release, or the reverse, continues from where it is instead of jumping; the release
		// branch then aims it back at the origin values.
		tw = tw ?? UITweener.Begin<TweenComp>(gameObject, onPressProp.time);
        tw.followTweenObject = followTweenObject;
		if(isPress){
			onPressProp.ApplyToTweener(tw);
			tw.SetStartToCurrentValue();
			tw.ResetToBeginning();
			tw.PlayForward();
			SoundManager.SePlay(onPressProp.soundId, 1.0f, false);
			if( ( callbackMask & CallbackMask.Press ) != 0 ) {
				Current = this.gameObject;
				EventDelegate.Execute(CallbackOnPress);
			}
		} else {
			onPressProp.ApplyToTweener(tw);
			tw.SetStartToCurrentValue();
			tw.ResetToBeginning();
			// サイズはdefaultに戻る
			tw.toAlpha    = orgAlpha;
			tw.toPosition = orgPosition;
			tw.toScale    = orgScale;
			tw.style 	  = UITweener.Style.Once;
			tw.PlayForward();
		}
	}

	void OnDragOut()
	{
		// Dragging off the button counts as a release, so the button returns to its origin and
		// frees the held-button ownership.
		OnPress(false);
	}
	
	/// <summary>
	/// Spaces the values evenly over 0 to 1 with flat tangents; for {0.65, 1, 0} the keys are (0,
	/// 0.65), (0.5, 1) and (1, 0). Fewer than two values give an empty curve.
	/// </summary>
	AnimationCurve CreateAnimationCurve(float[] val)
	{
		AnimationCurve curve = new AnimationCurve();
		if (2 <= val.Length)
		{
			for (int i = 0; i < val.Length; ++i)
			{
				curve.AddKey(new Keyframe((float)i / (float)(val.Length - 1), val[i], 0, 0));
			}
		}
		return curve;
	}

	public void SetOriginByCurrent()
	{
		orgAlpha    = 1.0f;
		orgPosition = transform.localPosition;
		orgScale    = transform.localScale;
	}

	/// <summary>
	/// ApplyPreset runs before ApplyAnimPreset because it clears both tween settings and picks
	/// animPreset; the second call then fills the scales, times and curves for that choice.
	/// blockTime keeps its serialized value, since ApplyBlockType is not called here.
	/// </summary>
	void	Awake()
	{
		SetOriginByCurrent();
		if (preset != Preset.Custom) {
			ApplyPreset();
		}
		if (animPreset != AnimationPreset.CustomAnime) {
			ApplyAnimPreset();
		}
		objectName = gameObject.name;
	}
	private TweenComp tw;

	/// <summary>
	/// Fires the long-press callbacks once per press: the flag is cleared after firing and also on
	/// release.
	/// </summary>
	void Update(){
		if(longtaptriggered){
			if ( ( Time.time - mLongtapStarttime ) > longTapTime ) {
				// 長押し確定
                Current = this.gameObject;
                EventDelegate.Execute(CallbackOnLongPress);
				longtaptriggered = false;
			}
		}
	}
	#endregion

	/// <summary>
	/// Click, Press and LongPress only log the given value with the event name.
	/// </summary>
	public void Click(int a){
		LogHelper.Log( "Click" + a );
	}
	public void Press(int a){
		LogHelper.Log( "Press" + a );
	}
	public void LongPress(int a){
		LogHelper.Log( "LongPress" + a );
	}

	/// <summary>
	/// Permanent uses 100000 s, so after one click the button stays blocked until OnEnable
	/// backdates its click time; Custom keeps blockTime as set.
	/// </summary>
	public void ApplyBlockType(){
		switch (blockType) {
		case BlockType.DefaultTime:
			blockTime = DEFAULT_BLOCK_TIME;
			break;
		case BlockType.DontBlock:
			blockTime = 0.0f;
			break;
		case BlockType.Permanent:
			blockTime = 100000.0f;
			break;
		case BlockType.Custom:
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Clears both tween settings for any preset but Custom, then sets sounds, animPreset and
	/// commandValue; Accept and Cancel make a sound only on click, not on press.
	/// </summary>
	public void ApplyPreset(){
		if( preset != Preset.Custom ) {
			onPressProp.Clear();
			onClickProp.Clear();
		}
		switch (preset) {
		case Preset.Accept:
			onPressProp.soundId = SoundManager.SE_ID._NONE;
			onClickProp.soundId = SoundManager.SE_ID._ACCEPT;
			animPreset = AnimationPreset.ButtonToSmall;
			commandValue = RsCommandValue.OK;
			break;
		case Preset.Cancel:
			onPressProp.soundId = SoundManager.SE_ID._NONE;
			onClickProp.soundId = SoundManager.SE_ID._CANCEL;
			animPreset = AnimationPreset.ButtonToSmall;
			commandValue = RsCommandValue.Cancel;
			break;
		case Preset.None:
			onPressProp.soundId = SoundManager.SE_ID._NONE;
			onClickProp.soundId = SoundManager.SE_ID._NONE;
			animPreset = AnimationPreset.NoneAnime;
			commandValue = RsCommandValue.None;
			break;
		case Preset.Custom:
			break;
		default:
			break;
		}
	}

	//seの初期設定を変更したい時は、これを使う
	public void ChangeSe(SoundManager.SE_ID seId){
		// Silences the press sound and gives the click the chosen sound.
		onPressProp.soundId = SoundManager.SE_ID._NONE;
		onClickProp.soundId = seId;
	}

	/// <summary>
	/// Sets scale, time, delay and curve only; the alpha and position flags are left as they are
	/// except in NoneAnime, which turns every channel off. The press curves end at 1 while the
	/// click curves end at 0, and LikeTsumTsum's click curve alternates sign.
	/// </summary>
	public void ApplyAnimPreset(){
		switch (animPreset) {
		case AnimationPreset.ButtonToSmall:
			onPressProp.scale.Set(0.9f,0.9f,0.9f);
			onPressProp.time = 0.15f;
			onPressProp.delay = 0.0f;
			onPressProp.anim = CreateAnimationCurve(new float[]{0.0f, 1.0f});
			onPressProp.enableScale = true;
			onClickProp.scale.Set(1.2f,1.2f,1.2f);
			onClickProp.time = 0.15f;
			onClickProp.delay = 0.0f;
			onClickProp.anim = CreateAnimationCurve(new float[]{0.65f, 1.0f, 0.0f} );
			onClickProp.enableScale = true;
			break;
		case AnimationPreset.ButtonToLarge:
			onPressProp.scale.Set(1.1f,1.1f,1.1f);
			onPressProp.time = 0.15f;
			onPressProp.delay = 0.0f;
			onPressProp.anim = CreateAnimationCurve(new float[]{0.0f, 1.0f});
			onPressProp.enableScale = true;
			onClickProp.scale.Set(1.3f,1.3f,1.3f);
			onClickProp.time = 0.15f;
			onClickProp.delay = 0.0f;
			onClickProp.anim = CreateAnimationCurve(new float[]{0.8f, 1.0f, 0.0f} );
			onClickProp.enableScale = true;
			break;
		case AnimationPreset.LikeTsumTsum:
			onPressProp.scale.Set(1.1f,1.1f,1.1f);
			onPressProp.time = 0.15f;
			onPressProp.delay = 0.0f;
			onPressProp.anim = CreateAnimationCurve(new float[]{0.0f, 1.0f});
			onPressProp.enableScale = true;
			onClickProp.scale.Set(1.5f,1.5f,1.5f);
			onClickProp.time = 0.25f;
			onClickProp.delay = 0.0f;
			onClickProp.anim = CreateAnimationCurve(new float[]{0.5f, -0.4f, 0.3f, -0.2f, 0.1f, 0.0f} );
			onClickProp.enableScale = true;
			break;
		case AnimationPreset.CustomAnime:
			break;
		case AnimationPreset.NoneAnime:
			onPressProp.enableAlpha = false;
			onPressProp.enablePosition = false;
			onPressProp.enableScale = false;
			onClickProp.enableAlpha = false;
			onClickProp.enablePosition = false;
			onClickProp.enableScale = false;
			break;
		default:
			break;
		}
	}
}
