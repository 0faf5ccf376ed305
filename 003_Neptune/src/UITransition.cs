/*
 * Moves one UI object between an initial, a shown and a hidden look through a single TweenUI.
 * Start takes the object's current look as the shown data and snaps it to the initial look. Show,
 * Hide and Init each act only when the state actually changes, and then tween from the current
 * values to that state's data. The initial and hidden data can come from a preset asset, which is
 * passed through UITransitionData.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class UITransition : MonoBehaviour
{
	private TweenUI tw;
	/// <summary>
	/// The tweener is created on first access with a one-second duration and left disabled, so it
	/// stays idle until Play enables it.
	/// </summary>
	public TweenUI Tween { get { if (tw == null) { tw = UITweener.Begin<TweenUI>(gameObject, 1f); tw.enabled = false; } return tw; } }

	#region Preset関係
	[HideInInspector]
	public UITransitionState state;

    public bool useRuntimePreset;
    [SerializeField]
    private UITransitionDataAsset _presetAsset;
	public UITransitionDataAsset presetAsset {
		get {
			return _presetAsset;
		}
		set {
			// Assigning a different asset turns off the runtime preset and copies the asset's
			// settings in at once.
			if (_presetAsset != value) {
				_presetAsset = value;
				useRuntimePreset = false;
				PresetApply(true);
			}
		}
	}
    #endregion

    /// <summary>
    /// シーン遷移のエフェクト設定
    /// </summary>
    public void AdjustTransitionConfig()
    {
        var asset = RsSingleton<RsGUIManager>.Instance.TransisionAssetForScreen;
        // Assigning the asset already triggers PresetApply. The lines below then overwrite all
        // three data sets with the asset's init preset, including the hidden data that PresetApply
        // had set from preset_Hide.
        presetAsset = asset;
        if (null != asset)
        {
            asset.value.preset_Init.value.ApplyTo(tweenUIData_Init, true);
            asset.value.preset_Init.value.ApplyTo(tweenUIData_Show, true);
            asset.value.preset_Init.value.ApplyTo(tweenUIData_Hide, true);
        }

        tweenUIData_Init.duration = UISupporter.TRANSISION_FADE_IN_NEED_TIME;
        tweenUIData_Show.duration = UISupporter.TRANSISION_FADE_IN_NEED_TIME;
        tweenUIData_Hide.duration = UISupporter.TRANSISION_FADE_OUT_NEED_TIME;
    }

    void Awake()
    {
    }

	/// <summary>
	/// start直後なら、sleep時の透明化をして、非表示状態 => 表示状態のトランジッションを行う
	/// (初期化直後の出力を抑えられる)
	/// </summary>
	void Start () 
	{
		state = UITransitionState.None;
		// The shown look has to be captured before Init moves the object away from it.
		SetOriginalByCurrent();

        Init(false);
	}
	


	public enum UITransitionState
	{
		None,
		Init,
		Show,
		Hide,
	}
	
	[HideInInspector]
	public List<EventDelegate> OnShown = new List<EventDelegate>();
    
	[HideInInspector]
	public List<EventDelegate> OnHidden = new List<EventDelegate>();
	
	[HideInInspector]
	public UITransitionData transitionData = new UITransitionData();

	//	グループのキーのようなもの => 静的データ(初期・Hide)の参照
	public TweenUIData tweenUIData_Init = new TweenUIData();
	public TweenUIData tweenUIData_Hide = new TweenUIData();

	// Showの動的データ
	private TweenUIData tweenUIData_Show = new TweenUIData();

	/// <summary>
	/// Targetのデータ
	/// </summary>
	public void PresetApply(bool _isCopy = false)
	{
		// Assetの適応 => 静的TransitionDataへ
		if (presetAsset) {
			presetAsset.value.ApplyTo(transitionData, _isCopy);
		}

		// 静的TransitionData => 静的TweenUIDataへ
		if (transitionData.preset_Init) {
			transitionData.preset_Init.value.ApplyTo(tweenUIData_Init, _isCopy); ;
		}
		if (transitionData.preset_Hide) {
			transitionData.preset_Hide.value.ApplyTo(tweenUIData_Hide, _isCopy); ;
		}
	}
	/// <summary>
	/// 表示状態のデータを更新する
	/// </summary>
	public void SetOriginalByCurrent()
	{
		Tween.SetTweenDataByCurrent(tweenUIData_Show);
	}

	public void Show(bool _anim = false)
	{
		if (state != UITransitionState.Show)
		{
			state = UITransitionState.Show;
			// Init=>Showの変化をShow用のデータに加算
			tweenUIData_Init.OverrideTweenTo(tweenUIData_Show);

			// Animation runs only while this component is enabled; otherwise the end state is
			// applied at once.
			Play(_anim && enabled, tweenUIData_Show, OnShown);
		}
	}
	
	public void Hide(bool _anim = false)
	{
		if (state != UITransitionState.Hide)
		{
			state = UITransitionState.Hide;
            Play(_anim && enabled, tweenUIData_Hide, OnHidden);
        }
    }

	private void Init(bool _anim = false)
	{
		if (state != UITransitionState.Init)
		{
			state = UITransitionState.Init;
            Play(_anim && enabled, tweenUIData_Init, null);
		}
	}

	private void Play(bool _anim, TweenUIData _endValue, List<EventDelegate> _callback)
	{
        Tween.SetStartToCurrentValue();
        // Playback goes from wherever the object is now, so a transition started mid-tween
        // continues smoothly instead of jumping.
        Tween.SetEndToDataValue(_endValue, true);
        tw.onFinished = _callback;
        if (_anim)
		{
			Tween.ResetToBeginning();
			Tween.PlayForward();
			IsPlaying = true;
		}
		else
		{
            // Without animation the end state is sampled directly and the callbacks run right
            // away, so listeners are told in both paths.
            Tween.Sample(1, true);
			IsPlaying = false;
			if (tw.onFinished != null)
			{
				EventDelegate.Execute(tw.onFinished);
			}
		}
	}
	
	/// <summary>
	/// The tweener being enabled is what drives its playback, so this flag both reports and starts
	/// or stops it.
	/// </summary>
	public bool IsPlaying { get { return Tween.enabled; } set { Tween.enabled = value; } }
}

// ------------------------------------------------ Preset
[Serializable]
public class UITransitionData : BasePresetData<UITransitionData>
{
    public bool UseInit;

    public TweenUIDataAsset preset_Init;
    public TweenUIDataAsset preset_Hide;

    /// <summary>
    /// The isCopy flag is not used; the three fields are always assigned across.
    /// </summary>
    public override void ApplyTo(UITransitionData o, bool isCopy = false)
    {
        o.UseInit = UseInit;
        o.preset_Init = preset_Init;
        o.preset_Hide = preset_Hide;
    }

    public override bool IsEqual(UITransitionData o)
    {
        return o.UseInit == UseInit &&
               o.preset_Init == preset_Init &&
               o.preset_Hide == preset_Hide;
    }
}
public class UITransitionDataAsset : BasePresetAsset<UITransitionData>
{

}
