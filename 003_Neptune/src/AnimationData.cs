/*
 * Serializable settings for one animation step: its in or out kind, delay, duration and on/off
 * switch, plus optional groups for a transform tween, alpha, color, activation, sound, particles,
 * a Spine animation, shake, a component and a method call. Each group pairs an enable flag with
 * its target object and parameters. Nearly every field is hidden from the default inspector.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AnimationData
{
 
	[HideInInspector]
    public enum EditorType  {
		EditMode,
        SaveMode
	}
	[HideInInspector]
    public enum AnimationProcessType {
		StartAnimationIn, //instantiate
        StartAnimationOut, //destroy
	}
	
	[HideInInspector]
    public EditorType editorType;
	
	[HideInInspector]
    public AnimationProcessType animationProcessType;//アニメーションの種類
	[HideInInspector]
	public float dalay ;//遅延時間
	[HideInInspector]
	public float time ;//アニメーションの再生する時間
	[HideInInspector]
	public bool enableAnimation ;//アニメーションのオンオフ

/******トランスフォーム関連******/		
	[HideInInspector]
	public GameObject TransformGameObject ;//アニメーションするオブジェクト
	[HideInInspector]
	public PropertyType propertyType ;//どのトランスフォームを更新するか
    /// <summary>
    /// Read as the value of whichever transform property propertyType selects.
    /// </summary>
    [HideInInspector]
    public Vector3 transformFrom;
    [HideInInspector]
    public Vector3 transformTo;
    [HideInInspector]
    public EaseType transformEaseType;//トランスフォームのイージングタイプ

/******アルファ値関連******/
	[HideInInspector]
	public bool enableAlpha ;//アルファ値の動作のオンオフ
	[HideInInspector]
	public GameObject AlphaGameObject ;//アルファ値のオブジェクト	
	[HideInInspector]
	public float alphaFrom;
	[HideInInspector]
	public float alphaTo ;	
	[HideInInspector]
    public EaseType alphaEaseType;

    /******カラー値関連******/
    [HideInInspector]
    public bool enableColor;//色彩値の動作のオンオフ
    [HideInInspector]
    public GameObject ColorGameObject;
    [HideInInspector]
    public Color colorFrom;
    [HideInInspector]
    public Color colorTo;
    [HideInInspector]
    public EaseType colorEaseType;

    /***** * アクティブ *****/
    [HideInInspector]
    public bool enableActive;
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public GameObject ActiveGameObject;

    /***** サウンド *****/
    [HideInInspector]
    public bool enableSound;
    [HideInInspector]
    public string soundName;

	[HideInInspector]
	public bool enableParticle;
    [HideInInspector]
    public ParticleType particleType;
	[HideInInspector]
	public bool includeChildrenParticle;
    [HideInInspector]
    public bool enableParticleList;
    [HideInInspector]
    public List<ParticleData> particleList;


    /// <summary>
    /// One particle target per entry, each with its own type and children flag, for the list
    /// variant enabled by enableParticleList.
    /// </summary>
    [Serializable]
    public struct ParticleData
    {
        public UnityEngine.GameObject ParticleGameObject;//生成場所
        public ParticleType type;
        public bool includeChildren;
    }

    [HideInInspector]
    public bool enableSpine;
    [HideInInspector]
    public GameObject SpineGameObject;
    [HideInInspector]
    public string animationName;

    /******振動関連******/	
	[HideInInspector]
    public ShakeTargetType shakeTargetType;
    [HideInInspector]
    public bool enableShake;
    [HideInInspector]
    public GameObject ShakeGameObject;
    /// <summary>
    /// shakeTargetType has one value for each way to pick the target: this name or ShakeGameObject.
    /// </summary>
    [HideInInspector]
    public string ShakeGameObjectName;
    [HideInInspector]
    public Vector3 ShekeOffset;

    /******コンポーネント実行関連******/
    [HideInInspector]
    public bool enableComponent;//コンポーネントの使用有無
    [HideInInspector]
    public bool isEnableComponent;//コンポーネントの使用有無
    [HideInInspector]
    public GameObject somethingComponentGo;
    [HideInInspector]
    public string someComponentName;

    /******コンポーネント->MethodDelegate実行関連******/
    [HideInInspector]
    public bool enableMethod;//Methodの使用有無
    /// <summary>
    /// Unlike the fields above, these two lack HideInInspector and show in the default inspector.
    /// </summary>
    public EventDelegate somethingMethod;//Method
    public float delayOffsetMethod;//コルーチン遅延時間

    #region Enum

	[HideInInspector]
	public enum PropertyType  {
        localScale,//できれば使用しない
		localPosition,//HUDのような横スクロールのアニメーションのみ使用
		localEulerAngles,	
		offsetPosition//スクロールの時のみ使用
	}

    /// <summary>
    /// Spelled like iTween's ease type names.
    /// </summary>
    [HideInInspector]
    public enum EaseType
    {
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic
	}
    
    [HideInInspector]
    public enum ShakeTargetType
    {
        ShakeGameObject,
        ShakeGameObjectName
    }

    /// <summary>
    /// Two values turn a renderer-based emission on or off, and two turn emission itself on or off.
    /// </summary>
    [HideInInspector]
    public enum ParticleType
    {
        enableRenderEmission,
        disableRenderEmission,
        enableEmission,
        disableEmission
    }

    #endregion Enum

}
