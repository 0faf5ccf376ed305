/*
 * Shows a Spine avatar on an NGUI widget, with a child SkeletonAnimation that shares the same data
 * asset and plays a talking loop for lip sync. SetSkeleton loads an asset by file name and hands
 * it to InitSkeleton. InitSkeleton assigns it to both skeletons, puts the child one depth above,
 * picks a skin, starts the idle body motion and blinking, and hides the child until StartlipSync.
 * Each render callback applies the draw call's sorting order, render queue and alpha to the main
 * renderer's cached material array, hides the mesh at zero alpha, and passes finalAlpha to the
 * child skeleton.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent( typeof(SkeletonAnimation))]   
public class NGUIForSpineLipSync: NGUIDepth
{
    /// <summary>
    /// SetDefaultMotion maps IDLE to a body idle loop.
    /// </summary>
    public enum MOTION
    {
        IDLE,
    }
    
    [SerializeField]
    private Vector3 m_Scale;
    [SerializeField]
    private SkeletonAnimation m_lipSyncSkeletonAnimation;

    [Header("目パチする速度　小さいほど早いです")]
    [SerializeField]
    private float winkSpeed = 1f;

    [Header("目パチする間隔　小さいほど早いです")]
    [SerializeField]
    private float winkSpan = 1f;

    private string m_FileName = string.Empty; 

    Spine.SkeletonData _skeletonData;

    public Spine.SkeletonData skeletonData
    {
        get { return _skeletonData; }
        set { _skeletonData = value; }
    }

    /// <summary>
    /// Detaches both skeletons' data and destroys the instanced main-renderer materials.
    /// </summary>
    protected override void OnDestroy()
    {
        LogHelper.LogWarning("NGUIForSpineLipSync destory", "#FF99CC");

        if (m_lipSyncSkeletonAnimation != null)
        {
            m_lipSyncSkeletonAnimation.skeletonDataAsset = null;
        }
        m_lipSyncSkeletonAnimation = null;
        if (m_skeletonAnimation != null)
        {
            m_skeletonAnimation.skeletonDataAsset = null;
        }
        m_skeletonAnimation = null;
        _animatorSkeleton = null;
        _meshRenderer = null;
        _skeletonData = null;

        if (StoredMaterials != null)
        {
            foreach (var mat in StoredMaterials)
            {
                Destroy(mat);
            }
            StoredMaterials = null;
        }
        base.OnDestroy();
    }

    SkeletonAnimation m_skeletonAnimation;
    /// <summary>
    /// Finds or adds the component on first read; the setter can point it at another
    /// SkeletonAnimation.
    /// </summary>
    public SkeletonAnimation skeletonAnimation
    {
        get
        {
            m_skeletonAnimation = m_skeletonAnimation ?? gameObject.GetComponent<SkeletonAnimation>() ?? gameObject.AddComponent<SkeletonAnimation>();
            return m_skeletonAnimation;
        }
        set
        {
            m_skeletonAnimation = value;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
    }

    public void SetSkeleton( string filename, Action Callback )
    {
        RsUtil.StartCoroutineSafe(this, co_SetSkeleton(filename, Callback));
    }

    IEnumerator co_SetSkeleton( string filename, Action Callback )
    {
        if (filename != m_FileName)
        {
            SkeletonDataAsset skeletonDataAsset = null;
            bool isLoaded = false;
            RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(filename, x =>
            {
                // The property is checked, and it creates the component if absent, so the asset is
                // applied whenever the loader calls back.
                if (skeletonAnimation != null)
                {
                    skeletonDataAsset = x;
                    m_FileName = filename;
                    InitSkeleton(skeletonDataAsset);
                    if (Callback != null)
                    {
                        Callback();
                    }
                    isLoaded = true;
                }
            });

            while (!isLoaded)
            {
                yield return null;
            }

            // After a new asset, the old material instances are destroyed so the next render
            // captures the new ones.
            if (skeletonDataAsset != null)
            {
                // プラグインによって作られたマテリアルがあった場合 Destroyしてからnewする
                if (StoredMaterials != null)
                {
                    foreach (var mat in StoredMaterials)
                    {
                        Destroy(mat);
                    }
                    StoredMaterials = null;
                }
            }
        }
        else
        {
            if (Callback != null)
            {
                Callback();
            }
        }
    }


    public void InitSkeleton( SkeletonDataAsset skeletonDataAsset )
	{
        LogHelper.LogWarning("NGUIForSpineLipSync Init", "#FF99CC");
        skeletonAnimation.skeletonDataAsset = skeletonDataAsset;

        if (m_lipSyncSkeletonAnimation == null)
        {
            // Created once and reused for later assets.
            m_lipSyncSkeletonAnimation = NGUITools.AddChild<SkeletonAnimation>(gameObject);
            m_lipSyncSkeletonAnimation.name = "LipSync";
        }
        m_lipSyncSkeletonAnimation.skeletonDataAsset = skeletonDataAsset;

        var newAnimationStateData = skeletonDataAsset.GetAnimationStateData();
        // Taken from the asset, so the skin and animation lookups below see the new skeleton.
        this.skeletonData = newAnimationStateData.skeletonData;

        var ngdepth = m_lipSyncSkeletonAnimation.gameObject.GetComponent<NGUIDepth>() ?? m_lipSyncSkeletonAnimation.gameObject.AddComponent<NGUIDepth>();
        // The child sits one depth above this widget.
        ngdepth.depth = this.depth + 1;

        if (GetSpineSkin(skeletonData, "open") != null)
        {
            skeletonAnimation.initialSkinName = "open";
        }
        else {
            skeletonAnimation.initialSkinName = "default";
        }
        skeletonAnimation.Reset();

        SetDefaultMotion(skeletonAnimation, MOTION.IDLE);

        animatorSkeleton.CameraType = AnimatorSkeleton.CAMERA_TYPE.Camera2D;
        SetWink(true);
        // Keeps the child hidden until StartlipSync.
        StoplipSync();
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

    MeshRenderer _meshRenderer;
    public MeshRenderer meshRenderer
    {
        get
        {
            _meshRenderer = _meshRenderer ?? gameObject.GetComponent<MeshRenderer>();
            return _meshRenderer;
        }
    }

    /// <summary>
    /// Does nothing before InitSkeleton has created the child. The animation is set only if a state
    /// exists after Reset.
    /// </summary>
    public void StartlipSync()
    {
        if (m_lipSyncSkeletonAnimation == null)
        {
            return;
        }
        m_lipSyncSkeletonAnimation.gameObject.SetActive(true);
        m_lipSyncSkeletonAnimation.Reset();
        m_lipSyncSkeletonAnimation.loop = true;
        if (m_lipSyncSkeletonAnimation.state != null)
        {
            m_lipSyncSkeletonAnimation.AnimationName = "talk_lp";
        }
    }

    public void StoplipSync()
    {
        if (m_lipSyncSkeletonAnimation == null)
        {
            return;
        }
        m_lipSyncSkeletonAnimation.gameObject.SetActive(false);
        m_lipSyncSkeletonAnimation.Reset();
        m_lipSyncSkeletonAnimation.loop = false;
        if (m_lipSyncSkeletonAnimation.state != null)
        {
            m_lipSyncSkeletonAnimation.AnimationName = null;
        }
    }

    public void SetMotion(string MotionName, bool Loop)
    {
        if (skeletonAnimation != null)
        {
            skeletonAnimation.loop = Loop;
            skeletonAnimation.AnimationName = MotionName;
        }
    }

    public void SetScale(Vector3 Scale)
    {
        m_Scale = Scale;
        this.gameObject.transform.localScale = m_Scale;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

	protected override void OnWillRenderObject()
	{
		if ( !Application.isPlaying )
		{
			return;
		}
		
		if ( !this.drawCall || !this.panel )
		{
			if ( this.alpha != 0 )
			{
				this.alpha = 0;
			}
			this.enabled = false;
			this.enabled = true;
			if ( !this.drawCall )
			{
				return;
			}
		}
        if (skeletonAnimation && skeletonAnimation.skeleton != null)
        {
            // Mesh rendering is switched off while the main skeleton alpha is zero.
            this.meshRenderer.enabled = (skeletonAnimation.skeleton.a > 0 ? true : false);
        }
        if (m_lipSyncSkeletonAnimation && m_lipSyncSkeletonAnimation.skeleton != null)
        {
            m_lipSyncSkeletonAnimation.skeleton.a = finalAlpha;
        }

        // Only MainRenderer is synced, with one material array instead of a per-renderer
        // dictionary.
        Renderer curMainRenderer = MainRenderer;

        curMainRenderer.sortingOrder = drawCall.sortingOrder;

        if (StoredMaterials == null)
        {
            //staticのマテリアルを渡すと、rqが下にセットされてしまう状態なので、インスタンス化しておく
            StoredMaterials = curMainRenderer.materials;
        }
        curMainRenderer.materials = StoredMaterials;

        foreach (var mat in StoredMaterials)
        {
            mat.renderQueue = drawCall.renderQueue;
        }

		UpdateMatAlpha( finalAlpha );
	}

    /// <summary>
    /// Instanced copies from the main renderer, reassigned every render; null until the first
    /// render or after a reload.
    /// </summary>
    Material[] StoredMaterials;

	protected void UpdateMatAlpha( float _alpha )
	{

        Renderer curMainRenderer = MainRenderer;

        if (StoredMaterials == null)
        {
            StoredMaterials = curMainRenderer.materials;
        }
		curMainRenderer.materials = StoredMaterials;
		foreach ( var mat in StoredMaterials)
		{
			mat.SetFloat(NGUIDepth.AlphaId, _alpha );
		}
	}

    /// <summary>
    /// Cancels all pending Invokes, then schedules blinking only when the skeleton exists and both
    /// "open" and "close" skins are defined.
    /// </summary>
    public void SetWink(bool Enable)
    {
        CancelInvoke();
        if (Enable && skeletonAnimation.skeleton != null)
        {
            if (GetSpineSkin(skeletonData, "open") != null && GetSpineSkin(skeletonData, "close") != null)
            {
                InvokeRepeating("_Wink", 3.0f * winkSpan, 5.0f * winkSpan);
            }
        }
    }

    private void _Wink()
    {
        // With winkSpeed 2 and a random lead-in of 1.0, the three skin changes fire at 1.2, 1.3
        // and 1.4 s.
        float delay = UnityEngine.Random.Range(0.0f, 2.5f);
		if( animatorSkeleton != null )
		{
				AMTween.InvokeMethod(animatorSkeleton, AMTween.Hash("delay", delay + 0.1f * winkSpeed, "methodinfo", (animatorSkeleton.GetType().GetMethod("set_SkinName")), "parameters", new object[] { "close" }));
			    AMTween.InvokeMethod(animatorSkeleton, AMTween.Hash("delay", delay + 0.15f * winkSpeed, "methodinfo", (animatorSkeleton.GetType().GetMethod("set_SkinName")), "parameters", new object[] { "close_half" }));
			    AMTween.InvokeMethod(animatorSkeleton, AMTween.Hash("delay", delay + 0.2f * winkSpeed, "methodinfo", (animatorSkeleton.GetType().GetMethod("set_SkinName")), "parameters", new object[] { "open" }));
		}
	}
	
    /// <summary>
    /// Reachable by name; applies the skin to the child skeleton, which must already exist.
    /// </summary>
    public void set_SkinName(string _value)
    {
        LogHelper.Log("ZZZZ set_SkinName  " + _value);
        m_lipSyncSkeletonAnimation.skeleton.SetSkin(_value);
    }

    public Spine.Animation GetSpineAnimation(Spine.SkeletonData Data, string Name)
    {
        if (Data != null)
        {
            return Data.FindAnimation(Name);
        }
        return null;
    }

    public Spine.Skin GetSpineSkin(Spine.SkeletonData Data, string Name)
    {
        if (Data != null)
        {
            return Data.FindSkin(Name);
        }
        return null;
    }

    /// <summary>
    /// Does nothing for a null target or when no body idle animation is found.
    /// </summary>
    public void SetDefaultMotion(SkeletonAnimation Data, MOTION Motion)
    {
        if (Data == null)
        {
            return;
        }

        switch (Motion)
        {
            case MOTION.IDLE:
                {
                    string Name = GetDefaultMotionName(Data);
                    if (Name != null)
                    {
                        Data.loop = true;
                        Data.AnimationName = Name;
                    }
                }
                break;
        }
    }

    private string GetDefaultMotionName(SkeletonAnimation Data)
    {
        // "body_idle_lp2" wins over "body_idle_lp"; names are checked against this component's
        // skeletonData, not the passed skeleton's data.
        string[] Names =
        {
            "body_idle_lp2",
            "body_idle_lp"
        };

        foreach (string Name in Names)
        {
            if (GetSpineAnimation(skeletonData, Name) != null)
            {
                return Name;
            }
        }
     
        return null;
    }
}
