/*
 * Maps a boolean state onto its object: sprite name, label text and color, widget color,
 * GameObject active flag and collider enable each take their active or deactive setting. The state
 * changes through the actived setter, Toggle, Active or Deactive, and by default cascades to every
 * UICompactToggle below it. Only a root toggle, one with no UICompactToggle above it, runs
 * onChange and drives its collider, so a nested group behaves as one control.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UICompactToggle : MonoBehaviour
{	
	[HideInInspector()][Tooltip("トグル状態=trueの時における、コライダの有効化を設定します.")]
	public bool                   activeCollider			= false;
	[HideInInspector()][Tooltip("トグル状態=falseの時における、コライダの有効化を設定します.")]
	public bool                   deactiveCollider		= false;
    [HideInInspector()]
    public bool 				  initializedInEditor	= false;
	[HideInInspector()][Tooltip("クリック時、トグル状態を変更します.")]
	public bool                   toggleOnClick   		= false;
	
	public UISprite sprite    { get { _sprite = _sprite ?? GetComponent<UISprite>(); return _sprite; } }
	public UILabel  label     { get { _label  = _label  ?? GetComponent<UILabel>(); return _label; } }
	public UIWidget widget    { get { _widget = _widget ?? GetComponent<UIWidget>(); return _widget; } }
	/// <summary>
	/// Searches from the parent upward and keeps the result; m_parentCheck stops repeated searches
	/// when none is found, so a later reparent is not noticed.
	/// </summary>
	public UICompactToggle parent
	{
        get
        {
            if (transform.parent)
            {
                if (!m_parentCheck && m_parentToggle == null)
                {
                    m_parentCheck = true;
                    m_parentToggle = transform.parent.GetComponentInParent<UICompactToggle>();
                }
                return m_parentToggle;
            }
            return null;
        }
	}

	[HideInInspector()]
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [Tooltip("トグル状態=trueの時における、UISpriteの内容を設定します.")][HideInInspector()]
    public string                      activeSprite = string.Empty;
    [Tooltip("トグル状態=falseの時における、UISpriteの内容を設定します.")][HideInInspector()]
    public string                      deactiveSprite = string.Empty;
    [Tooltip("トグル状態=trueの時における、UITextの内容を設定します.")][HideInInspector()]
    public string                      activeText = string.Empty;
    [Tooltip("トグル状態=falseの時における、UITextの内容を設定します.")][HideInInspector()]
    public string                      deactiveText = string.Empty;
	[Tooltip("トグル状態=trueの時における、Widgetの色を設定します.")][HideInInspector()]
	public Color                activeColor = Color.white;
	[Tooltip("トグル状態=falseの時における、Widgetの色を設定します.")][HideInInspector()]
	public Color                deactiveColor = Color.white;
	[Tooltip("トグル状態=trueの時における、ゲームオブジェクトのアクティブ状態を設定します.")][HideInInspector()]
	public bool                 activeActivated = true;
	[Tooltip("トグル状態=falseの時における、ゲームオブジェクトのアクティブ状態を設定します.")][HideInInspector()]
	public bool                 deactiveActivated = true;
	[Tooltip("自分のトグル状態が変更されたとき、子のトグル状態も自動的に変更します.")][HideInInspector()]
	public bool                 includeChildren = true;

    private UISprite			_sprite = null;
	private UILabel	            _label = null;
	private UIWidget            _widget = null;
    private UICompactToggle     m_parentToggle     = null;
    private bool                m_parentCheck   = false;
    private BoxCollider         _col            = null;
	/// <summary>
	/// Adds a collider only when toggleOnClick is set, none exists and this is a root toggle, then
	/// sizes it to the widget so it can receive clicks.
	/// </summary>
	public BoxCollider          col
	{
		get
		{
			if(!_col) {
				_col = GetComponent<BoxCollider>();
                if (toggleOnClick && !_col)
                {
                    if (parent == null)
                    {
                        _col = gameObject.AddComponent<BoxCollider>();
                        if (widget)
                        {
                            widget.autoResizeBoxCollider = true;
                            widget.ResizeCollider();
                        }
                    }
                }
			}
            return _col;
		}
	}
	/// <summary>
	/// Serialized so the state saved in the scene or prefab is what Awake and the actived setter
	/// start from.
	/// </summary>
	[SerializeField][HideInInspector()]
	private bool 				_actived = false;
	private bool				_initialized = false;

    /// <summary>
    /// Reading col here may add the collider for a clickable root toggle before its enable is set
    /// from the saved state.
    /// </summary>
    void Awake()
    {
        if (col)
        {
            col.enabled = actived ? activeCollider : deactiveCollider;
        }
    }

	/// <summary>
	/// The first assignment always applies, even with an unchanged value, because _initialized
	/// starts false; later ones apply only on change. Example: with _actived saved as true, setting
	/// actived = true once runs Active; setting it again does nothing.
	/// </summary>
	public bool actived
	{
		get { return _actived; } 
		set
		{
			if ( !_initialized || _actived != value )
			{
				_initialized = true;
				_actived = value;
	
				if( value ){
	               Active(true, true);
	            } else {
	               Deactive(true, true);
	            }
			}
		}
	}
	/// <summary>
	/// Filled on the first cascade with every descendant toggle, inactive ones included, and never
	/// refreshed; the search also returns this toggle, which the loops skip.
	/// </summary>
	UICompactToggle[] childlen;
	public void Active(bool _recersive = true, bool _callback = true)
	{
		_actived = true;
		gameObject.SetActive(activeActivated);
		// Runs after _actived is updated, so onChange handlers read the new state; children
		// reached through a cascade have a parent toggle and so never run theirs.
		if( _callback && onChange != null ) {
			if( !parent ) {
				EventDelegate.Execute(onChange);
			}
		}
		if( widget ) {
			if( sprite ) {
	            sprite.spriteName = activeSprite;
			}
			if( label ) {
				label.text  = activeText;
				label.color = activeColor;
			}
			widget.color  = activeColor;
			if(col) {
				if( !parent ) {
					col.enabled   = activeCollider;
				}
			}
		}
        // Children are called non-recursively because this list already holds descendants at every
        // depth; recursing would visit grandchildren again.
        if (_recersive && includeChildren) {
			if( childlen == null ) {
				childlen = GetComponentsInChildren<UICompactToggle>(true);
			}
			foreach( UICompactToggle vboxItem in childlen ) {
				if( vboxItem != this ) {
                    vboxItem.Active(false, _callback);
                }
            }
        }
	}
	/// <summary>
	/// Same steps as Active with the deactive settings, except that the GameObject's active flag is
	/// set before _actived changes.
	/// </summary>
	public void Deactive(bool _recersive = true, bool _callback = true)
	{
		gameObject.SetActive(deactiveActivated);
		_actived = false;
		if( _callback && onChange != null ) {
			if( !parent ) {
				EventDelegate.Execute(onChange);
			}
		}
		if( widget ) {
			if( sprite ) {
	            sprite.spriteName = deactiveSprite;
			}
			if( label ) {
				label.text  = deactiveText;
				label.color = deactiveColor;
			}
			widget.color  = deactiveColor;
			if(col) {
				if( !parent ) {
					col.enabled   = deactiveCollider;
				}
			}
		}
        if (_recersive && includeChildren) {
			if( childlen == null ) {
				childlen = GetComponentsInChildren<UICompactToggle>(true);
			}
			foreach( UICompactToggle vboxItem in childlen ) {
				if( vboxItem != this ) {
                    vboxItem.Deactive(false, _callback);
                }
            }
        }
	}
	/// <summary>
	/// Flips the state and marks it initialized, so a following actived assignment of the same
	/// value is skipped.
	/// </summary>
	public void Toggle(bool _recersive = true, bool _callback = true)
	{
		_initialized = true;
		_actived = !_actived;
		if( _actived ){
            Active(_recersive, _callback);
		} else {
            Deactive(_recersive, _callback);
		}
	}
	void OnClick()
	{
		if( toggleOnClick ) {
			Toggle();
		}
	}
	/// <summary>
	/// Collider presets: checkbox mode stays clickable in both states, toggle mode only while off,
	/// button mode only while on; they take effect at the next Active or Deactive.
	/// </summary>
	public void SetCollisionCheckboxMode()
	{
		activeCollider = true;
		deactiveCollider = true;
	}
	public void SetCollisionToggleMode()
	{
		activeCollider = false;
		deactiveCollider = true;
	}
	public void SetCollisionButtonMode()
	{
		activeCollider = true;
		deactiveCollider = false;
	}

}
