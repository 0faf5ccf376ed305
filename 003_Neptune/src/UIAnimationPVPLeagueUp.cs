/*
 * Stages a league rank-up reveal. The old rank emblem hops and drops off screen, the new one falls
 * in and settles, then the rank-up banner, rank name, reward panel and touch prompt appear in
 * turn. StartLeagueUpAnimation schedules each stage at cumulative sums of the time fields. Each
 * stage then tweens positions, scales, alphas and colors through AMTween, with delays relative to
 * its own start, and fires particle effects and SEs alongside. InitializeAnimation restores the
 * starting state; StartAnimation does not call it.
 */
using System.Reflection;
using UnityEngine;

public class UIAnimationPVPLeagueUp : AnimatorBase
{
	// Parameters.
	[SerializeField]
	public UICompositeToggle Toggle_Type;
	[SerializeField]
	public UITexture Texture_OldRankIcon;
	[SerializeField]
	public UITexture Texture_NewRankIcon;
	[SerializeField]
	public UILabel Label_NewRankName;
	[SerializeField]
	public UILabel Label_NewRankNote;
	
	[SerializeField]
	private GameObject LeagueUp;
	[SerializeField]
	private GameObject EmblemOld;
	[SerializeField]
	private GameObject EmblemNew;
	[SerializeField]
	private GameObject LeagueName;
	[SerializeField]
	private GameObject Reward;
	[SerializeField]
	private GameObject TouchObject;
	[SerializeField]
	private GameObject EmblemOldTexture;
	[SerializeField]
	private GameObject FX_EmblemNew;
	[SerializeField]
	private GameObject FX_CircleLight;
	[SerializeField]
	private GameObject FX_LeagueUp;
	[SerializeField]
	private GameObject FX_LightsDownward;
	[SerializeField]
	private GameObject FX_LightsUpward;
	
	/// <summary>
	/// These are gaps between stages, not absolute times. With the defaults the stages start at
	/// 1.0, 1.5, 2.5, 3.0, 3.2 and 3.4 s.
	/// </summary>
	private float timeMoveOldEmblem = 1f;
	private float timeMoveNewEmblem = 0.5f;
	private float timeShowLeagueUp = 1f;
	private float timeShowLeagueName = 0.5f;
	private float timeShowReward = 0.2f;
	private float timeShowTouchObject = 0.2f;
	
	// ここから発光のSE開始時間
	public float delaySeSpeedLines = 1.2f;

	// アニメーション演出開始時間。発光開始から約0.8秒の遅延あり
	public float delayNewRankSimbol = 2.2f;

	// 「RANK UP!!!」開始時間
	public float delaySeRankUpText = 2.4f;

	// 盾にキラッとの演出が完了するまで約0.7秒あり
	public float delaySeSpark = 2.8f;

	// Methods.
	
	/// <summary>
	/// 初期化アニメーション
	/// </summary>
	public void InitializeAnimation()
	{		
		{
			// The banner, name, reward and touch prompt start at alpha 0, and the show steps fade
			// each one back to 1.
			LeagueUp.GetComponent<UIWidget>().alpha = 0;
		}
		
		{
			LeagueName.GetComponent<UIWidget>().alpha = 0;
		}
		
		{
			Reward.GetComponent<UIWidget>().alpha = 0;
		}
		
		{
			TouchObject.GetComponent<UIWidget>().alpha = 0;
		}
		
		{
			EmblemOldTexture.GetComponent<UITexture>().color = Color.white;
		}
		
		{
			// The new emblem waits above at y 800, the from value of its drop. The old emblem
			// rests at y 119, the height where the new one will settle.
			EmblemNew.transform.localPosition = new Vector3(0, 800, 0);
		}
		
		{
			EmblemOld.transform.localPosition = new Vector3(0, 119, 0);
		}
		
		{
			// The touch prompt is also deactivated. ShowTouchObject reactivates it before fading
			// it in.
			TouchObject.SetActive(false);
		}
		
		{
			FX_EmblemNew.SetActive(false);
		}
		
		{
			// All four particle effects get the false call here and the true call from the stages.
			FX_LightsUpward.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
		
		{
			FX_LightsDownward.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
		
		{
			FX_CircleLight.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
		
		{
			FX_LeagueUp.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	[ContextMenu("Start Animation")]
	public void StartAnimation()
	{
		StartLeagueUpAnimation();		
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	private void StartLeagueUpAnimation()
	{							
		// Each delay is the running sum of the gaps, so changing one gap shifts every later stage.
		AMInvoke(MoveOldEmblem, timeMoveOldEmblem);
		
		AMInvoke(MoveNewEmblem, timeMoveOldEmblem + timeMoveNewEmblem);
		
		AMInvoke(ShowLeagueUp, timeMoveOldEmblem + timeMoveNewEmblem + timeShowLeagueUp);
		
		AMInvoke(ShowLeagueName, timeMoveOldEmblem + timeMoveNewEmblem + timeShowLeagueUp + timeShowLeagueName);
		
		AMInvoke(ShowReward, timeMoveOldEmblem + timeMoveNewEmblem + timeShowLeagueUp + timeShowLeagueName + timeShowReward);
		
		AMInvoke(ShowTouchObject, timeMoveOldEmblem + timeMoveNewEmblem + timeShowLeagueUp + timeShowLeagueName + timeShowReward + timeShowTouchObject);
	}
	
	// 1.0秒後	
	/// <summary>
	/// 現在のランクシンボルの移動
	/// </summary>
	private void MoveOldEmblem()
	{
		{	
			// The old emblem hops from y 119 to 230 in 0.1 s, then from 0.1 s drops to y -800 over
			// 0.2 s while darkening to 0.1 grey. The downward lights and the speed-lines SE start
			// with the hop.
			float delay = 0.0f;
			float time = 0.1f;
			
			Vector3 startValue = new Vector3(0, 119, 0);
			Vector3 endValue = new Vector3(0, 230, 0);
			
			Component component = EmblemOld.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
			
			AMInvoke(ShowBackgroundEffectDownward, delay);
			
			AMInvoke(PlaySeSpeedLines, delay);
		}
		
		{	
			float delay = 0.1f;
			float time = 0.2f;
			
			var startValue = new Vector3(0, 230, 0);
			var endValue = new Vector3(0, -800, 0);
			
			Component component = EmblemOld.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeInQuad"));		

			
			Component componentTexture = EmblemOldTexture.GetComponent(typeof(UITexture));
			PropertyInfo propertyInfoTexture = componentTexture.GetType().GetProperty("color");
			AMTween.PropertyTo(componentTexture, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfoTexture, "from", Color.white, "to", new Color(0.1f, 0.1f, 0.1f, 1f), "easetype", "easeInQuad"));		

		}			
	}
	
	/// <summary>
	/// 新しいランクシンボルの移動
	/// </summary>
	private void MoveNewEmblem()
	{
		{	
			// The new emblem falls from y 800 to 110 in 0.2 s, then eases up to 119, the old
			// emblem's resting height, by 0.3 s.
			float delay = 0.0f;
			float time = 0.2f;
			
			var startValue = new Vector3(0, 800, 0);
			var endValue = new Vector3(0, 110, 0);
			
			Component component = EmblemNew.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
		}
		
		{	
			float delay = 0.2f;
			float time = 0.1f;
			
			// The upward lights run from 0.2 s to 1.2 s after this step.
			AMInvoke(ShowBackgroundEffectUpward, delay);
			
			AMInvoke(HideBackgroundEffectUpward, delay + 1f);
			
			var startValue = new Vector3(0, 110, 0);
			var endValue = new Vector3(0, 119, 0);
			
			Component component = EmblemNew.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
		}
		
		{	
			float delay = 0.3f;
			float time = 0.2f;
			
			var startValue = new Vector3(2, 2, 1);
			var endValue = new Vector3(0.8f, 0.8f, 1);
			
			// Scale 2 is applied at once, so the emblem is drawn at double size during its fall.
			// It shrinks to 0.8 between 0.3 and 0.5 s and springs back to 1 by 0.6 s.
			EmblemNew.transform.localScale = startValue;
			
			Component component = EmblemNew.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localScale");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeInQuad"));		
			
			AMInvoke(PlaySeNewRankSimbol, 0.4f);
		}
		
		{	
			// At 0.5 s, i.e. 2.0 s into the sequence with the default gaps, the circle light and
			// emblem effect start and the downward lights started by MoveOldEmblem stop.
			float delay = 0.5f;
			
			Component fxCircleLightParticleActivation = FX_CircleLight.GetComponent(typeof(ParticleActivation));
			// PlayOneShot is looked up by reflection so that AMTween.InvokeMethod can call it with
			// true after the delay.
			MethodInfo PlayOneShotMethodInfo = fxCircleLightParticleActivation.GetType().GetMethod("PlayOneShot");
			AMTween.InvokeMethod(fxCircleLightParticleActivation, AMTween.Hash("delay", delay, "methodinfo", PlayOneShotMethodInfo, "parameters", new object[] {
				true,}));
			
			AMInvoke(ShowEmblemEffect, delay);
			
			AMInvoke(HideBackgroundEffectDownward, delay);
			
			
			float time = 0.1f;
			
			var startValue = new Vector3(0.8f, 0.8f, 1);
			var endValue = new Vector3(1f, 1f, 1);
			
			Component component = EmblemNew.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localScale");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
		}		
	}
	
	/// <summary>
	/// 「リーグアップ」の表示
	/// </summary>
	private void ShowLeagueUp()
	{
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			Component component = LeagueUp.GetComponent(typeof(UIWidget));
			PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1, "easetype", "easeInQuad"));		
		}
		
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			// The banner fades in while shrinking from 3x to 0.8x in 0.2 s, then overshoots back
			// to 1x by 0.3 s. The league-up effect and the spark SE fire at once.
			var startValue = new Vector3(3, 3, 1);
			var endValue = new Vector3(0.8f, 0.8f, 1);
			
			LeagueUp.transform.localScale = startValue;
			
			Component component = LeagueUp.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localScale");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeInQuad"));		
			
			AMInvoke(PlaySeRankUpText, delay);
		}
		
		{	
			float delay = 0.2f;
			float time = 0.1f;
			
			var startValue = new Vector3(0.8f, 0.8f, 1);
			var endValue = new Vector3(1f, 1f, 1);
			
			Component component = LeagueUp.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localScale");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
		}
		
		{	
			float delay = 0.0f;
			
			Component fxLeagueUpParticleActivation = FX_LeagueUp.GetComponent(typeof(ParticleActivation));
			MethodInfo PlayOneShotMethodInfo = fxLeagueUpParticleActivation.GetType().GetMethod("PlayOneShot");
			AMTween.InvokeMethod(fxLeagueUpParticleActivation, AMTween.Hash("delay", delay, "methodinfo", PlayOneShotMethodInfo, "parameters", new object[] {
				true,}));
			
			AMInvoke(PlaySeSpark, delay);
		}
		
	}
	
	/// <summary>
	/// ランク名の表示
	/// </summary>
	private void ShowLeagueName()
	{
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			// The rank name fades from 0 to 1 over 0.2 s, starting 3.0 s into the sequence with
			// the default gaps.
			Component component = LeagueName.GetComponent(typeof(UIWidget));
			PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1, "easetype", "easeInQuad"));		
		}
	}
	
	
	/// <summary>
	/// 報酬の表示
	/// </summary>
	private void ShowReward()
	{
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			Component component = Reward.GetComponent(typeof(UIWidget));
			PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1, "easetype", "easeInQuad"));		
		}
		
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			// The reward slides in from x -650 to the centre at y -278 while fading in. The
			// tween's from value supplies its start position.
			var startValue = new Vector3(-650, -278, 0);
			var endValue = new Vector3(0, -278, 0);
			
			Component component = Reward.GetComponent(typeof(Transform));
			PropertyInfo propertyInfo = component.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startValue, "to", endValue, "easetype", "easeOutQuad"));		
		}
		
	}
	
	/// <summary>
	/// タッチオブジェクトの表示
	/// </summary>
	private void ShowTouchObject()
	{
		// Activation comes first because InitializeAnimation deactivated the object. The fade then
		// runs from alpha 0.
		TouchObject.SetActive(true);
		
		{	
			float delay = 0.0f;
			float time = 0.2f;
			
			Component component = TouchObject.GetComponent(typeof(UIWidget));
			PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1, "easetype", "easeInQuad"));		
		}				
	}
	
	/// <summary>
	/// 新しいランクシンボルのエフェクト表示
	/// </summary>
	private void ShowEmblemEffect()
	{
		FX_EmblemNew.SetActive(true);
	}
	
	/// <summary>
	/// Started when the old emblem hops and stopped by MoveNewEmblem at its 0.5 s mark.
	/// </summary>
	private void ShowBackgroundEffectDownward()
	{
		FX_LightsDownward.GetComponent<ParticleActivation>().PlayOneShot(true);
	}
	
	private void HideBackgroundEffectDownward()
	{
		FX_LightsDownward.GetComponent<ParticleActivation>().PlayOneShot(false);
	}
	
	private void ShowBackgroundEffectUpward()
	{
		FX_LightsUpward.GetComponent<ParticleActivation>().PlayOneShot(true);
	}
	
	private void HideBackgroundEffectUpward()
	{
		FX_LightsUpward.GetComponent<ParticleActivation>().PlayOneShot(false);
	}
	
	private void PlaySeSpeedLines()
	{
		SoundManager.SeStagingPlay("tutorial_c_07_up_whoosh");
	}
	
	private void PlaySeNewRankSimbol()
	{
		SoundManager.SeStagingPlay("change");
	}
	
	private void PlaySeRankUpText()
	{
		SoundManager.SeStagingPlay("tutorial_c_04_master");
	}
	
	private void PlaySeSpark()
	{
		SoundManager.SeStagingPlay("spark_noise03");
	}
		
}
