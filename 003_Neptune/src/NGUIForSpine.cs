/*
 * Shows a Spine skeleton as an NGUI widget. Setting an avatar id starts a coroutine hosted by the
 * GUI manager singleton. That coroutine looks up the skeleton's file in master data, loads it
 * asynchronously, assigns the asset, picks a skin and starts the idle motion. In play mode, each
 * render callback copies the NGUI draw call's sorting order and render queue onto the skeleton's
 * renderers, and pushes the widget's final alpha into both the skeleton tint and its materials.
 * Material arrays are cached per renderer so the same instances are reused each frame; they are
 * destroyed on reload or destroy. Motions and blinking are sequenced by delayed reflective calls
 * through AMTween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

public class NGUIForSpine : NGUIDepth
{
	/// <summary>
	/// Named motion presets; SetMotion(MOTION) maps each one to a single looping animation or to a
	/// timed chain of animation names.
	/// </summary>
	public enum MOTION
	{
		IDLE,
		FIGHT,
		WIN,
		WIN_LP,
		BACK_JUMP,
		SKILL_POSE,
		LOSE_LP,
		TOP_JUMP
	}

    /// <summary>
    /// Master-data key for the skeleton; zero or below makes co_ApplyParam skip loading and only
    /// run its callback.
    /// </summary>
    [Tooltip("アバターID")]
    [SerializeField]
    private int avatarId = 0;

    /// <summary>
    /// When true, Awake derives the enforced scale from the widget size instead of the transform's
    /// current scale.
    /// </summary>
    [Tooltip("ウィジェットのスケールを自動的に適用")]
    [SerializeField]
    private bool autoScaleByWidget = true;

    /// <summary>
    /// Read only in Awake; SetScale does not apply it.
    /// </summary>
    public float ScaleFactor = 1f;

    public int AvatarId
    {
        get { return avatarId; }
        // Every assignment starts a full reload through ApplyParam with no completion callback;
        // SetAvatarId returns the coroutine and takes one.
        set
        {
            avatarId = value;
            ApplyParam();
        }
    }

    /// <summary>
    /// Renderer.materials hands out per-renderer copies that Unity does not free with the renderer,
    /// so each cached instance is destroyed explicitly here.
    /// </summary>
    protected override void OnDestroy()
    {
        LogHelper.LogWarning("NGUIForSprite Destroy", "#FF99CC");
        if (_skeletonAnimation != null)
        {
            _skeletonAnimation.skeletonDataAsset = null;
        }
        _skeletonAnimation = null;
        _animatorSkeleton = null;
        _skeletonData = null;

        if (dicStoreMaterials != null)
        {
            foreach (KeyValuePair<Renderer, Material[]> kvp in dicStoreMaterials)
            {
                foreach (Material mat in kvp.Value)
                {
                    Destroy(mat);
                }
            }
            dicStoreMaterials = null;
        }
        base.OnDestroy();
    }

    SkeletonAnimation _skeletonAnimation;
    /// <summary>
    /// Finds or adds the component on first read, so this property is never null while the object
    /// lives; code that must not create it checks _skeletonAnimation instead.
    /// </summary>
    public SkeletonAnimation skeletonAnimation
    {
        get
        {
            _skeletonAnimation = _skeletonAnimation ?? gameObject.GetComponent<SkeletonAnimation>() ?? gameObject.AddComponent<SkeletonAnimation>();
            return _skeletonAnimation;
        }
    }

    AnimatorSkeleton _animatorSkeleton;
    public AnimatorSkeleton animatorSkeleton
    {
        get
        {
            _animatorSkeleton = _animatorSkeleton ?? gameObject.GetComponent<AnimatorSkeleton>() ?? gameObject.AddComponent<AnimatorSkeleton>();
            return _animatorSkeleton;
        }
    }

    /// <summary>
    /// Used for skin and animation lookups by name; set only by co_ApplyParam, and while it is null
    /// every lookup returns null.
    /// </summary>
    Spine.SkeletonData _skeletonData;

    public Spine.SkeletonData skeletonData
    {
        get { return _skeletonData; }
        set { _skeletonData = value; }
    }

    /// <summary>
    /// Scale that OnUpdate writes back whenever the transform changes; captured in Awake and
    /// replaced by SetScale.
    /// </summary>
    private Vector3 m_Scale = new Vector3();
    /// <summary>
    /// Last color pushed to the skeleton; OnUpdate compares it with the widget color to detect
    /// changes.
    /// </summary>
    private Color m_Color;

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (Application.isPlaying == false)
        {
            return;
        }

        if (gameObject.transform.hasChanged)
        {
            gameObject.transform.localScale = m_Scale;
        }
        if (m_Color != color)
        {
            SetColor(color);
        }
    }

    /// <summary>
    /// Captured once per renderer from Renderer.materials and written back each render, so
    /// render-queue and alpha changes land on the same instances. It is null until the first render
    /// or a reload.
    /// </summary>
    private Dictionary<Renderer, Material[]> dicStoreMaterials = null;

    protected override void OnWillRenderObject()
    {
        if (_skeletonAnimation == null)
        {
            return;
        }
        if (Application.isPlaying == false)
        {
            return;
        }

        // Without a draw call or panel, the widget is faded to zero and toggled off and on, which
        // runs its disable and enable handling. It continues only if a draw call exists.
        if (!drawCall || !panel)
        {
            if (alpha != 0)
            {
                alpha = 0;
            }
            enabled = false;
            enabled = true;
            if (!drawCall)
            {
                return;
            }
        }

        if (dicStoreMaterials == null)
        {
            dicStoreMaterials = new Dictionary<Renderer, Material[]>();
        }

        // For example, a draw call at queue 3005 puts every cached material on that renderer at
        // 3005, so the skeleton interleaves with NGUI widgets.
        foreach (Renderer r in Renderers)
        {
            r.sortingOrder = drawCall.sortingOrder;

            // Materials are captured only the first time a renderer is seen, because reading
            // r.materials again would create more copies.
            if (!dicStoreMaterials.ContainsKey(r))
            {
                dicStoreMaterials.Add(r, r.materials);
            }

            r.materials = dicStoreMaterials[r];

            foreach (Material mat in dicStoreMaterials[r])
            {
                mat.renderQueue = drawCall.renderQueue;
            }
        }
        if (skeletonAnimation && skeletonAnimation.skeleton != null)
        {
            skeletonAnimation.skeleton.a = finalAlpha;
        }

        UpdateMatAlpha(finalAlpha);
    }

	/// <summary>
	/// File last loaded through SetSkeleton; a repeat request for the same name only runs the
	/// callback.
	/// </summary>
	private string m_FileName = string.Empty;
	/// <summary>
	/// Unlike co_ApplyParam, this path leaves skeletonData, the skin, the motion and the material
	/// cache untouched.
	/// </summary>
	public void SetSkeleton( string filename, Action Callback )
	{
        LogHelper.LogWarning("NGUIForSprite Set", "#FF99CC");
        RsUtil.StartCoroutineSafe(this, co_SetSkeleton(filename, Callback));
    }

	private IEnumerator co_SetSkeleton( string filename, Action Callback )
	{
		if ( filename != m_FileName)
		{
			bool isLoaded = false;
            SkeletonDataAsset skeletonDataAsset;
            RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(filename, x =>
            {
                // The backing field is checked, so the SkeletonAnimation must already exist;
                // otherwise isLoaded stays false and the loop below keeps waiting.
                if (_skeletonAnimation != null)
				{
                    skeletonDataAsset = x;
					m_FileName = filename;
					this.InitSkeleton( skeletonDataAsset );
				
					if ( Callback != null )
					{
						Callback();
					}
					isLoaded = true;
				}
			} );

			while ( !isLoaded )
			{
				yield return null;
			}
		}else{
			if( Callback != null )
			{
				Callback();
			}
		}
	}

	/// <summary>
	/// Reset rebuilds the skeleton from the newly assigned asset.
	/// </summary>
	public void InitSkeleton( SkeletonDataAsset skeletonDataAsset )
	{
		skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
        skeletonAnimation.Reset();
	}

	/// <summary>
	/// Expects dicStoreMaterials to be non-null, which OnWillRenderObject ensures before calling
	/// it.
	/// </summary>
	protected void UpdateMatAlpha( float _alpha )
	{
		foreach ( Renderer r in Renderers )
		{
            if (!dicStoreMaterials.ContainsKey(r))
            {
                dicStoreMaterials.Add(r, r.materials);
            }

            r.materials = dicStoreMaterials[r];

			foreach ( Material mat in dicStoreMaterials[r])
			{
				mat.SetFloat(NGUIDepth.AlphaId, _alpha );
			}
		}
	}

    public override float alpha
	{ 
		get
		{ 
			return base.alpha;
		}

		set
		{
			// finalAlpha is pushed to the skeleton at once, so fades appear without waiting for
			// the next render callback.
			base.alpha = value;
            if (skeletonAnimation && skeletonAnimation.skeleton != null)
			{
                skeletonAnimation.skeleton.a = finalAlpha;
			}
		}
	}

    protected override void Awake()
    {
        base.Awake();
        ApplyParam();

        if (autoScaleByWidget)
        {
            // For a 200x100 widget with ScaleFactor 1, this gives (200, 100, 150); z is the mean
            // of width and height.
            m_Scale = new Vector3(localSize.x, localSize.y, (localSize.x + localSize.y) * 0.5f) * ScaleFactor;
        }
        else
        {
            m_Scale = transform.localScale * ScaleFactor;
        }
    }

    /// <summary>
    /// Bypasses the AvatarId setter. onLoadFin also runs when the id is zero or below, or when the
    /// master-data lookup fails.
    /// </summary>
    public Coroutine SetAvatarId(int avatarId, Action onLoadFin = null)
    {
        this.avatarId = avatarId;
        return ApplyParam(onLoadFin);
    }

    Coroutine ApplyParam(Action onLoadFin = null)
    {
        return RsUtil.StartCoroutineSafe(RsSingleton<RsGUIManager>.Instance, co_ApplyParam(onLoadFin));
    }

    IEnumerator co_ApplyParam(Action onLoadFin = null)
    {
        // The id is read once, so changing it mid-load does not affect this run.
        var skeleton_id = avatarId;
        if (skeleton_id <= 0)
        {
            if (onLoadFin != null) onLoadFin();
            yield break;
        }

        if (skeletonAnimation != null)
        {
            // An unknown id skips loading and goes straight to the callback.
            var avatar_skeleton_data = masterDataManager.Instance.GetAvatarSkeletonData(skeleton_id);
            if (avatar_skeleton_data != null)
            {
                SkeletonDataAsset skeleton_data_asset = null;
                var _isLoaded = false;
                RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatar_skeleton_data.Filename, x =>
                {
                    if (_skeletonAnimation != null)
                    {
                        skeleton_data_asset = x;
                        _isLoaded = true;
                    }
                });
                while (_isLoaded == false)
                {
                    yield return null;
                }
                // A null asset only logs an error, and the previous skeleton stays in place.
                if (skeleton_data_asset != null)
                {
                    // プラグインによって作られたマテリアルがあった場合 Destroyしてからnewする
                    if (dicStoreMaterials != null)
                    {
                        foreach (KeyValuePair<Renderer, Material[]> kvp in dicStoreMaterials)
                        {
                            var _listMat = kvp.Value;
                            foreach (Material mat in _listMat)
                            {
                                Destroy(mat);
                            }
                        }
                    }
                    // A fresh cache makes the next render capture the new skeleton's renderer
                    // materials.
                    dicStoreMaterials = new Dictionary<Renderer, Material[]>();

                    // skeletonData must be set before SetSkin and SetMotion, which look names up
                    // in it.
                    skeletonData = skeleton_data_asset.GetSkeletonData(true);
                    skeletonAnimation.skeletonDataAsset = skeleton_data_asset;
                    animatorSkeleton.CameraType = AnimatorSkeleton.CAMERA_TYPE.Camera2D;

                    // Blinking is scheduled only when an "open" skin exists; otherwise SetSkin
                    // falls back to "default".
                    if (SetSkin("open"))
                    {
                        SetWink(true);
                    }
                    SetMotion(MOTION.IDLE);

                    SetColor(color);
                }
                else
                {
                    LogHelper.LogError("Could not load skeleton data. [" + avatar_skeleton_data.Filename + "]");
                }
            }
        }

        if (onLoadFin != null)
        {
            onLoadFin();
        }
    }

	#region Spine
	public Spine.Animation GetSpineAnimation( Spine.SkeletonData Data, string Name )
	{
		if ( Data != null )
		{
			return Data.FindAnimation( Name );
		}
		return null;
	}
	public Spine.Skin GetSpineSkin( Spine.SkeletonData Data, string Name )
	{
		if ( Data != null )
		{
			return Data.FindSkin( Name );
		}
		return null;
	}
	/// <summary>
	/// Returns false and falls back to "default" when SkinName is missing, including while
	/// skeletonData is null.
	/// </summary>
	public bool SetSkin( string SkinName )
	{
		bool Ret = false;

		if ( GetSpineSkin( skeletonData, SkinName ) != null )
		{
            skeletonAnimation.initialSkinName = SkinName;
            skeletonAnimation.Reset();
            Ret = true;
        }
		else
		{
            skeletonAnimation.initialSkinName = "default";
            skeletonAnimation.Reset();
        }
		return Ret;
	}
	/// <summary>
	/// Only toggles the blink timer; the skin itself is unchanged.
	/// </summary>
	public void SetSkin( bool Wink )
	{
		SetWink( Wink );
	}

	/// <summary>
	/// The name is not checked against skeletonData.
	/// </summary>
	public void SetMotion( string MotionName, bool Loop )
	{
		if ( skeletonAnimation != null )
		{
            skeletonAnimation.loop = Loop;
            skeletonAnimation.AnimationName = MotionName;
		}
	}

	public void SetScale( Vector3 Scale )
	{
		m_Scale = Scale;
		this.gameObject.transform.localScale = m_Scale;
	}

	/// <summary>
	/// Updating m_Color stops OnUpdate from re-applying the color; only RGB goes to the skeleton,
	/// because alpha follows the alpha path.
	/// </summary>
	public void SetColor( Color Col )
	{
		this.color = Col;
		m_Color = color;
        if (skeletonAnimation != null && skeletonAnimation.skeleton != null)
        {
            skeletonAnimation.skeleton.r = color.r;
            skeletonAnimation.skeleton.g = color.g;
            skeletonAnimation.skeleton.b = color.b;
        }
	}

	public void SetWink( bool Enable )
	{
		// CancelInvoke clears every pending Invoke on this component. Blinking then starts after 3
		// s and repeats every 5 s.
		CancelInvoke();
		if ( Enable )
		{
			InvokeRepeating( "_Wink", 3.0f, 5.0f );
		}
	}

	private void _Wink()
	{
		// With a random offset of 1.0, the skin becomes "close" at 1.10 s, "close_half" at 1.15 s
		// and "open" at 1.20 s. The setter is resolved by reflection on AnimatorSkeleton.
		float delay = UnityEngine.Random.Range( 0.0f, 2.5f );
		AMTween.InvokeMethod( animatorSkeleton, AMTween.Hash( "delay", delay + 0.1f, "methodinfo", (animatorSkeleton.GetType().GetMethod( "set_SkinName" )), "parameters", new object[]{ "close" } ) );
		AMTween.InvokeMethod( animatorSkeleton, AMTween.Hash( "delay", delay + 0.15f, "methodinfo", (animatorSkeleton.GetType().GetMethod( "set_SkinName" )), "parameters", new object[]{ "close_half" } ) );
		AMTween.InvokeMethod( animatorSkeleton, AMTween.Hash( "delay", delay + 0.2f, "methodinfo", (animatorSkeleton.GetType().GetMethod( "set_SkinName" )), "parameters", new object[]{ "open" } ) );
	}

	public void SetMotion( MOTION Motion )
	{
		switch ( Motion )
		{
			case MOTION.IDLE:
			{
				string[] Names =
				{
					"idle_lp",
					"idle_lp1",
				};
				// Plays the first idle animation the skeleton defines; if neither exists, the
				// current animation continues.
				foreach ( string Name in Names )
				{
					if ( GetSpineAnimation( skeletonData, Name ) != null )
					{
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = Name;
						break;
					}
				}
			}
			break;
			case MOTION.FIGHT:
			{
				// "levelup" at 0.3 s, "skillpose" at 1.4 s and "skillpose_lp" at 3.4 s; the loop
				// flag is left as it was.
				float DELAY = 0.3f;
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0 + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "levelup" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 1.1f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "skillpose" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 3.1f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "skillpose_lp" } ) );
			}
			break;
			case MOTION.WIN:
			{
				// "win" at 0.1 s, then "win_lp" at 1.7 s.
				float DELAY = 0.1f;
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0 + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "win" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 1.6f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "win_lp" } ) );
			}
			break;
			case MOTION.WIN_LP:
			{
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = "win_lp";
				}
			break;
			case MOTION.LOSE_LP:
			{
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = "lose_lp";
				}
			break;
			case MOTION.BACK_JUMP:
			{
				// "skillpose" at once, "jump_step" at 0.7 s, "jump_backward_lp" at 1.0 s.
				float DELAY = 0.0f;
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0 + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "skillpose" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0.7f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "jump_step" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 1.0f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "jump_backward_lp" } ) );
			}
			break;
			case MOTION.SKILL_POSE:
			{
				// Uses the property, which creates the component if missing, rather than the other
				// cases' GetComponent lookup; returns to "idle_lp" after 0.8 s.
				float DELAY = 0.0f;
				AMTween.InvokeMethod( skeletonAnimation, AMTween.Hash( "delay", 0 + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "skillpose" } ) );
				AMTween.InvokeMethod( skeletonAnimation, AMTween.Hash( "delay", 0.8f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "idle_lp" } ) );
			}
			break;
			case MOTION.TOP_JUMP:
			{
				// "jobchange_0" at once, "skillpose" at 0.5 s, "idle_battle_lp" at 1.5 s.
				float DELAY = 0.0f;
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0 + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "jobchange_0" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 0.5f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "skillpose" } ) );
				AMTween.InvokeMethod( this.gameObject.GetComponent( "SkeletonAnimation" ), AMTween.Hash( "delay", 1.5f + DELAY, "methodinfo", (typeof( SkeletonAnimation ).GetMethod( "set_AnimationName" )), "parameters", new object[]{ "idle_battle_lp" } ) );
			}
			break;
		}
	}
    /// <summary>
    /// The old instances are not destroyed; the next render recaptures from the renderers.
    /// </summary>
    public void ResetStoredMaterials()
    {
        dicStoreMaterials = new Dictionary<Renderer, Material[]>();
    }
	#endregion
}
