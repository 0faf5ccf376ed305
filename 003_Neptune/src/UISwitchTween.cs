/*
 * Switches a set of target objects between an active and an inactive look by driving one cached
 * tween per target, playing a sound and running callbacks on each switch. On Awake it snapshots
 * each target's starting position and scale, applies the named presets, and snaps to the inactive
 * look if the component starts inactive. Active and Deactive only act on a real state change and
 * then flip the flag. StartTween treats each property's end values as relative to the stored
 * original, so the same settings work for targets placed anywhere.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIのTweenデータをまとめた物
/// </summary>
public class UISwitchTween : MonoBehaviour
{
	public AnimationPreset animPreset;

	public int commandValue;

	/// <summary>
	/// トゥイーンの有効状態(初期値)
	/// </summary>
	public bool active = true;

	/// <summary>
	/// プリセットの指定
	/// </summary>
	public Preset preset = Preset.Custom;

	/// <summary>
	/// トゥイーンの対象オブジェクト
	/// </summary>
	public List<GameObject> TargetObjectList = new List<GameObject>();

	/// <summary>
	/// 有効時に呼び出されるコールバック
	/// </summary>
	public List<EventDelegate> CallbackOnActive = new List<EventDelegate>();

	/// <summary>
	/// 無効時に呼び出されるコールバック
	/// </summary>
	public List<EventDelegate> CallbackOnDeactive = new List<EventDelegate>();

	/// <summary>
	/// 有効時の設定
	/// </summary>
	public TweenProp onActiveProp = new TweenProp();

	/// <summary>
	/// 無効時の設定
	/// </summary>
	public TweenProp onDeactiveProp = new TweenProp();

	#region 元の値
	/// <summary>
	/// 初期状態の各ターゲットオブジェクトの情報
	/// </summary>
	public List<OriginalSetup> TargetObjectOriginalSetupList = new List<OriginalSetup>();
	#endregion

	/// <summary>
	/// The order matters: originals are captured before any tween moves the targets, and
	/// ApplyPreset runs first because Preset.None switches animPreset to NoneAnime, which then lets
	/// ApplyAnimPreset turn off every channel.
	/// </summary>
	void Awake()
	{
		SetOriginByCurrent();

		if (preset != Preset.Custom) {
			ApplyPreset();
		}

		if (animPreset != AnimationPreset.CustomAnime) {
			ApplyAnimPreset();
		}

		// Passing false gives a zero duration, so an object that starts inactive snaps to the
		// inactive look with no visible animation.
		if (!active) {
			StartTween(onDeactiveProp, false);
		}
	}

	/// <summary>
	/// ターゲット情報を、オーナーゲームオブジェクトの初期状態に設定する
	/// </summary>
	public void SetOriginByCurrent()
	{
		// Entries are added in the same order as TargetObjectList, because StartTween pairs the
		// two lists by index.
		foreach (var Target in TargetObjectList)
		{
			var od = new OriginalSetup();
			od.orgAlpha = 1f;
			od.orgPosition = Target.transform.localPosition;
			od.orgScale = Target.transform.localScale;
			TargetObjectOriginalSetupList.Add(od);
		}
	}

	/// <summary>
	/// 有効化する
	/// </summary>
	public void Active(bool Animation = true)
	{
		if (active) return;
		StartTween(onActiveProp, Animation);	// Tween開始
		SoundManager.SePlay(onActiveProp.soundId,1.0f,false);

		// コールバック
		EventDelegate.Execute(CallbackOnActive);

		// 反転
		active = !active;
	}

	/// <summary>
	/// 無効化する
	/// </summary>
	public void Deactive(bool Animation = true)
	{
		if (!active) return;
		StartTween(onDeactiveProp, Animation);	// Tween開始
		SoundManager.SePlay(onDeactiveProp.soundId, 1.0f, false);
		// コールバック
		EventDelegate.Execute(CallbackOnDeactive);

		// 反転
		active = !active;
	}

	/// <summary>
	/// トゥイーン開始
	/// </summary>
	private void StartTween(TweenProp Prop, bool Animation)
	{
		if (TargetObjectList == null)
			return;

		for (int i = 0; i < TargetObjectList.Count; i++)
		{
			var Target = TargetObjectList[i];
			var od = TargetObjectOriginalSetupList[i];

			if (Target == null || od == null)
				continue;

			// The tweener is created on first use and cached in the setup entry, so later switches
			// reuse it and start from wherever the previous tween left off.
			TweenComp tw = od.tw = od.tw ?? UITweener.Begin<TweenComp>(Target, Prop.time);
			Prop.ApplyToTweener(tw);												// Tween設定
			tw.SetStartToCurrentValue();
			tw.ResetToBeginning();
			// The end values are made relative to the original: with an original scale of (2,2,1)
			// and a toScale of (0.5,0.5,1), the target ends at (1,1,1).
			tw.toAlpha *= od.orgAlpha;
			tw.toPosition += od.orgPosition;
			tw.toScale = Vector3.Scale( tw.toScale, od.orgScale);

			// A zero duration makes PlayForward jump straight to the end values.
			tw.duration = Animation ? tw.duration : 0f;
			tw.PlayForward();	// Tween開始
		}
	}

	/// <summary>
	/// 名前でプリセットを指定
	/// </summary>
	public void ApplyPreset() {
		// プリセットを指定したらリセット
		if (preset != Preset.Custom)
		{
			// The reset happens before the switch, so a named preset starts from cleared settings
			// rather than mixing with Inspector values.
			onActiveProp.Clear();
			onDeactiveProp.Clear();
		}

		// プリセット設定
		switch (preset)
		{
		case Preset.None:
			onActiveProp.soundId = SoundManager.SE_ID._NONE;
			onDeactiveProp.soundId = SoundManager.SE_ID._NONE;
			animPreset = AnimationPreset.NoneAnime;
			commandValue = RsCommandValue.None;
			break;
		case Preset.Custom:
			break;
		}
	}

	public void ApplyAnimPreset()
	{
		LogHelper.Log("ApplyAnimPreset");
		//アニメプリセットを指定したらリセット禁止
		switch (animPreset)
		{
		case AnimationPreset.CustomAnime:
			break;
		case AnimationPreset.NoneAnime:
			onActiveProp.enableAlpha = false;
			onActiveProp.enablePosition = false;
			onActiveProp.enableScale = false;

			onDeactiveProp.enableAlpha = false;
			onDeactiveProp.enablePosition = false;
			onDeactiveProp.enableScale = false;
			break;
		}
	}

	/// <summary>
	/// Spreads the values evenly over time 0 to 1 with flat tangents: {0, 1, 0} gives keys at 0,
	/// 0.5 and 1. Fewer than two values give an empty curve.
	/// </summary>
	private AnimationCurve CreateAnimationCurve(float[] val)
	{
		AnimationCurve ret = new AnimationCurve();
		if (2 <= val.Length)
		{
			for (int i = 0; i < val.Length; i++)
			{
				ret.AddKey(new Keyframe((float)i / (float)(val.Length - 1), val[i], 0f, 0f));
			}
		}

		return ret;
	}

	

	
	/// <summary>
	/// Tween設定
	/// </summary>
	[System.Serializable]
	public class TweenProp : TweenComp.BaseProp {
        public SoundManager.SE_ID soundId;
        public UITweener.Style style;
	}

	/// <summary>
	/// Per-target snapshot taken in SetOriginByCurrent, plus the cached tweener for that target.
	/// </summary>
	public class OriginalSetup
	{
		public TweenComp tw;
		public float orgAlpha = 1f;
		public Vector3 orgPosition = Vector3.zero;
		public Vector3 orgScale = Vector3.one;
	}

	
	public enum AnimationPreset{
		NoneAnime = 0,
		CustomAnime = 1,
	}

	/// <summary>
	/// プリセット
	/// </summary>
	public enum Preset {
		None = 0,
		Custom = 1,
	}
}
