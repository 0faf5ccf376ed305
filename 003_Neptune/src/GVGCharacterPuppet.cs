/*
 * Drives one skeleton-animated character in a GVG scene through scripted idle, entry, attack,
 * damage, counter and trap sequences. Each sequence sets m_state, then schedules timed
 * localPosition tweens and animation-name switches through AMTween, along with delayed callbacks
 * through AMInvoke that spawn effects, play sounds and finally return the puppet to a resting
 * pose. Public Initialize* methods recentre the puppet, cancel pending invokes and start a
 * sequence either now or after a delay. CommandOrder starts a sequence immediately.
 * SetAnimatorTakeGVGTop must be called before any sound or hit callback fires, because those read
 * voice rates and send notices through that reference.
 */
using UnityEngine;

public class GVGCharacterPuppet : AnimatorTakeBase
{
	private int m_jobId = 0;
	private int m_avatarId = 0;
	/// <summary>
	/// Added to the base forward distance of 17 before scaling by localScale.x in every
	/// forward-moving sequence.
	/// </summary>
	private	float	m_Offset;
	public enum State
	{
		IDOL_NORMAL,
		IDOL_BATTLE,
		IN_TRAPTRIGGERED,
		IN_ATTACK,
		IN_INDAMAGE,
		NON_PARTICIPATION,
		IN_PARTICIPATION,
	};
	/// <summary>
	/// Set at the start of each sequence method and public so other code can see the current phase.
	/// Both counter sequences report IN_ATTACK.
	/// </summary>
	public State m_state = State.IDOL_NORMAL;
	private	AnimatorTakeGVGTop	m_animatorTakeGVGTop;
	/// <summary>
	/// Chooses the resting pose after damage and trap sequences. When true the puppet returns to
	/// the lit battle idle; when false it returns to the dimmed non-participation pose. It is set
	/// by the battle-idle and participation starts and cleared by non-participation.
	/// </summary>
	private bool m_isParticipation;
	private bool m_isLowPoint;
	private MeshRenderer m_meshRenderer = null;
	public enum Command
	{
		ATTACK_OUT_BEFORE,
		ATTACKED_REACTION,
		COUNTER_DAMAGE_FORM_ATTACK,
		COUNTER_ATTACK,
	};
	
	/// <summary>
	/// Only PlaySE checks this flag. The attack and damage sound methods play regardless of it.
	/// </summary>
	private bool m_IsSePlay = true;
	
	/// <summary>
	/// Resets the tint to full white, undoing the dim colour of non-participation, and loops the
	/// calm idle.
	/// </summary>
	private void _startAnimationIdle()
	{
		m_state = State.IDOL_NORMAL;
		SkeletonAnimation animationManager = base.gameObject.GetComponent<SkeletonAnimation>();
		animationManager.skeleton.R = 1.0f;
		animationManager.skeleton.G = 1.0f;
		animationManager.skeleton.B = 1.0f;
		animationManager.skeleton.A = 1.0f;
		animationManager.AnimationName = "idle_lp";
	}
	
	/// <summary>
	/// Entering battle idle also marks the puppet as participating, so later damage sequences come
	/// back here.
	/// </summary>
	private void _startAnimationBattleIdle()
	{
		m_state = State.IDOL_BATTLE;
		m_isParticipation = true;
		SkeletonAnimation animationManager = base.gameObject.GetComponent<SkeletonAnimation>();
		animationManager.skeleton.R = 1.0f;
		animationManager.skeleton.G = 1.0f;
		animationManager.skeleton.B = 1.0f;
		animationManager.skeleton.A = 1.0f;
		animationManager.AnimationName = "idle_battle_lp";
	}

	/// <summary>
	/// Trap sequence on a 1.85 s timeline: the puppet dashes forward to the base point by 0.2 s,
	/// attacks at 0.2 s, is knocked back from 0.45 s, returns home from 1.65 s, then settles into
	/// the pose chosen by m_isParticipation.
	/// </summary>
	private void _startAnimationTrapTriggered()
	{
		m_state = State.IN_TRAPTRIGGERED;
		float positionBase;
		// Forward distance in local units. With m_Offset 3 and localScale.x 0.5 this is (17 + 3) ×
		// 0.5 = 10.
		float positionValue = 17.0f + m_Offset;
		positionBase = positionValue * base.transform.localScale.x;
		Component trans = base.gameObject.GetComponent("Transform");
		System.Reflection.PropertyInfo _propertyInfo = trans.GetType().GetProperty("localPosition");
		// Snaps to the origin before tweening so the tween's from value matches the real start.
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			"delay", 0.0f,
			"time", 0.2f,
			 "propertyinfo", _propertyInfo				
			,"from", new Vector3(.0f, .0f)				
			,"to", new Vector3(positionBase, .0f)		
			,"easetype", "easeInOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.0f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.2f			
				,"methodinfo", method				
				,"parameters", new object[]{ "attack_00"}
			));
		}
		float valueBase = 17.0f + m_Offset;
		positionBase = valueBase * base.transform.localScale.x;
		// Knockback targets are measured back from the forward point. With a base of 10 and a
		// scale of 0.5, positionAtk = 10 − 1.5 = 8.5 and positionDmg = 10 − 2.5 = 7.5.
		float positionAtk = positionBase + -3.0f * base.transform.localScale.x;
		float positionDmg = positionBase + -5.0f * base.transform.localScale.x;
		trans = base.gameObject.GetComponent("Transform");
		_propertyInfo = trans.GetType().GetProperty("localPosition");
		// This reset runs at call time, not at 0.45 s. The delayed tweens below carry their own
		// from values.
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.45f			
			,"time", 0.1f			
			,"propertyinfo", _propertyInfo		
			,"from", new Vector3(positionBase, .0f)				
			,"to", new Vector3(positionAtk, .0f)		
			,"easetype", "easeInExpo"		
		));
		// Starts at 0.55 s, when the 0.1 s tween ends, and runs until 1.45 s, leaving a 0.2 s hold
		// before the return tween.
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
		 	"delay", 0.55f
			 ,"time", 0.9f
			,"propertyinfo", _propertyInfo			   
			,"from", new Vector3(positionAtk,.0f)				
			,"to", new Vector3(positionDmg, .0f)				
			,"easetype", "easeOutBack"
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 1.65f			
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo			   
			,"from", new Vector3(positionDmg, .0f)				
			,"to", new Vector3(.0f, .0f)				
			,"easetype", "easeInOutCubic"
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.45f			
				,"methodinfo", method				
				,"parameters", new object[]{ "damage_00_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.05f			
				,"methodinfo", method				
				,"parameters", new object[]{ "guard_00_lp"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.65f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.85f			
				,"methodinfo", method				
				,"parameters", new object[]{ "idle_battle_lp"}
			));
		}
		// Effect 900 appears at once, at the start of the dash.
		AMInvoke(TrapTriggeredApperDamageEffect, 0.0f);

		// 1.85 s is when the return tween (1.65 + 0.2) finishes and the idle_battle_lp switch
		// fires.
		if (m_isParticipation)
			AMInvoke(_startAnimationBattleIdle,1.85f);
		else
			AMInvoke(_startAnimationNonParticipation, 1.85f);
	}

	/// <summary>
	/// Spawns effect 900 through ApperDamageEffect and overrides the raised spawn position it was
	/// given with the puppet's origin.
	/// </summary>
	private void TrapTriggeredApperDamageEffect()
	{
		GameObject fx = ApperDamageEffect(900);// Bottom Damege
		if (fx != null)
		{
			fx.transform.localPosition = new Vector3(.0f, .0f, .0f);
		}
	}

	/// <summary>
	/// Entry sequence: marks the puppet as participating, attaches the entry effect as a child with
	/// a DeadTime of 2 s, and switches to battle idle after 0.5 s.
	/// </summary>
	private void _startAnimationParticipation()
	{
		m_state = State.IN_PARTICIPATION;
		m_isParticipation = true;
		GameObject fx = GetCacheInstance(gameObject, FX_GVGTOP_ENTRY, FX_BY_YOURSELF, true);
		DeadTime deadTime = fx.AddComponent<DeadTime>();
		deadTime.deadTime = 2.0f;
		fx.transform.parent = gameObject.transform;
		fx.transform.localPosition = new Vector3(.0f, .0f, .0f);
		AMInvoke(_startAnimationBattleIdle, 0.5f);
	}

	/// <summary>
	/// Same loop as battle idle, but tinted to (0.3, 0.35, 0.4) so the character appears darkened.
	/// Alpha stays at 1.
	/// </summary>
	private void _startAnimationNonParticipation()
	{
		m_state = State.NON_PARTICIPATION;
		m_isParticipation = false;
		SkeletonAnimation animationManager = base.gameObject.GetComponent<SkeletonAnimation>();
		animationManager.skeleton.R = 0.3f;
		animationManager.skeleton.G = 0.35f;
		animationManager.skeleton.B = 0.40f;
		animationManager.skeleton.A = 1.0f;
		animationManager.AnimationName = "idle_battle_lp";	
	}

	/// <summary>
	/// Outgoing attack on a 1.5 s timeline: the puppet dashes out by 0.2 s, starts the attack with
	/// its sound and HIT_ATTACK notice at 0.2 s, jumps back from 1.2 s, is home by 1.45 s, and
	/// enters battle idle at 1.5 s.
	/// </summary>
	private void _startAnimationAttack()
	{
		m_state = State.IN_ATTACK;
		
		float positionBase;
		float valueBase = 17.0f + m_Offset;
		positionBase = valueBase * base.transform.localScale.x;
		Component trans = base.gameObject.GetComponent("Transform");
		System.Reflection.PropertyInfo _propertyInfo = trans.GetType().GetProperty("localPosition");
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.0f			
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo	
			,"from", new Vector3(.0f, .0f)		
			,"to", new Vector3(positionBase, .0f)		
			,"easetype", "easeInOutCubic"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 1.25f			
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo	
			,"from", new Vector3(positionBase, .0f)		
			,"to", new Vector3(.0f, .0f)		
			,"easetype", "easeOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.0f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			{
				int randomValue =  Random.Range(0, 2);
				if (randomValue == 0) {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.2f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_00"}
					));
					AMInvoke(_PlaySeAttack00, 0.2f);
				} else if (randomValue == 0) {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.2f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_01"}
					));
					AMInvoke(_PlaySeAttack01, 0.2f);
				} else {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.2f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_02"}
					));
					AMInvoke(_PlaySeAttack02, 0.2f);
				}
		}
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				"delay", 0.2f			
				,"methodinfo", method				
				,"parameters", new object[]{ "attack_00"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.0f			
				,"methodinfo", method				
				,"parameters", new object[]{ "idle_battle_lp"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.2f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_backward_lp_s"}
			));
		}
		// The hit notice reaches AnimatorTakeGVGTop at the moment the attack animation starts.
		AMInvoke(_sendHitAttackNotification, 0.2f);
		// Returns to battle idle without consulting m_isParticipation.
		AMInvoke(_startAnimationBattleIdle, 1.5f);
	}

	/// <summary>
	/// Hit taken in place: knockback of 3 and then 5 scaled units from the origin, so with
	/// localScale.x 2 the puppet goes to −6 and then −10. It guards at 0.6 s, returns from 1.2 s,
	/// and takes the pose chosen by m_isParticipation at 1.5 s. effectno selects the effect master
	/// data entry.
	/// </summary>
	private void _startAnimationDamage(int effectno)
	{
		m_state = State.IN_INDAMAGE;
		float positionAtk = -3.0f * base.transform.localScale.x;
		float positionDmg = -5.0f * base.transform.localScale.x;
		Component trans = base.gameObject.GetComponent("Transform");
		System.Reflection.PropertyInfo _propertyInfo = trans.GetType().GetProperty("localPosition");
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.0f			
			,"time", 0.1f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(.0f, .0f)				
			,"to", new Vector3(positionAtk, .0f)				
			,"easetype", "easeInExpo"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.1f			
			,"time", 0.9f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionAtk, .0f)				
			,"to", new Vector3(positionDmg, .0f)				
			,"easetype", "easeOutBack"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
		 	"delay", 1.2f
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionDmg, .0f)				
			,"to", new Vector3(.0f, .0f)				
			,"easetype", "easeInOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.0f			
				,"methodinfo", method				
				,"parameters", new object[]{ "damage_00_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.6f			
				,"methodinfo", method				
				,"parameters", new object[]{ "guard_00_lp"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.2f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.4f			
				,"methodinfo", method				
				,"parameters", new object[]{ "idle_battle_lp"}
			));
		}
		// The effect and damage sound start immediately here, whereas the counter version waits
		// 0.75 s.
		ApperDamageEffect(effectno);
		AMInvoke(_PlaySeDamage, 0.0f);
		if (m_isParticipation)
			AMInvoke(_startAnimationBattleIdle,1.5f);
		else
			AMInvoke(_startAnimationNonParticipation, 1.5f);
	}

	/// <summary>
	/// Counter taken while attacking: a slower 0.55 s dash, an attack at 0.55 s, then the trap
	/// sequence's knockback pattern shifted to start at 0.75 s, ending in the
	/// participation-dependent pose at 1.95 s.
	/// </summary>
	private void _startAnimationCounterDamageFromAttack(int effectno)
	{
		m_state = State.IN_ATTACK;
		float positionBase;
		float positionAtk;
		float positionDmg;
		float valueBase = 17.0f + m_Offset;
		positionBase = valueBase * base.transform.localScale.x;
		Component trans = base.gameObject.GetComponent("Transform");
		System.Reflection.PropertyInfo _propertyInfo = trans.GetType().GetProperty("localPosition");
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.0f			
			,"time", 0.55f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(.0f, .0f)				
			,"to", new Vector3(positionBase, .0f)				
			,"easetype", "easeInOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.0f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.55f			
				,"methodinfo", method				
				,"parameters", new object[]{ "attack_00"}
			));
		}
		float valueDmg = 17.0f + m_Offset;
		positionBase = valueDmg * base.transform.localScale.x;
		positionAtk = positionBase + -3.0f * base.transform.localScale.x;
		positionDmg = positionBase + -5.0f * base.transform.localScale.x;
		trans = base.gameObject.GetComponent("Transform");
		_propertyInfo = trans.GetType().GetProperty("localPosition");
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.75f			
			,"time", 0.1f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionBase, .0f)				
			,"to", new Vector3(positionAtk, .0f)				
			,"easetype", "easeInExpo"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.85f			
			,"time", 0.9f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionAtk, .0f)				
			,"to", new Vector3(positionDmg, .0f)				
			,"easetype", "easeOutBack"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 1.95f			
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionDmg, .0f)				
			,"to", new Vector3(.0f, .0f)				
			,"easetype", "easeInOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.75f			
				,"methodinfo", method				
				,"parameters", new object[]{ "damage_00_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.35f			
				,"methodinfo", method				
				,"parameters", new object[]{ "guard_00_lp"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.95f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay",2.15f			
				,"methodinfo", method				
				,"parameters", new object[]{ "idle_battle_lp"}
			));
		}
		// Delayed to 0.75 s so the effect and sound line up with the start of the knockback.
		AMInvoke(CounterDamageFromAttackApperDamageEffect, 0.75f, effectno);
		AMInvoke(_PlaySeDamage, 0.75f);
		if (m_isParticipation)
			AMInvoke(_startAnimationBattleIdle,1.95f);
		else
			AMInvoke(_startAnimationNonParticipation, 1.95f);
	}

	/// <summary>
	/// Gives AMInvoke a one-argument target so ApperDamageEffect can be deferred together with its
	/// effect number.
	/// </summary>
	private void CounterDamageFromAttackApperDamageEffect(int effectno)
	{
		ApperDamageEffect(effectno);
	}

	/// <summary>
	/// Counter strike: waits 0.25 s, dashes for 0.15 s, attacks at 0.4 s, idles at 1.1 s, jumps
	/// back from 1.3 s, reaches home at 1.55 s and enters battle idle then. Unlike the plain
	/// attack, it sends no HIT_ATTACK notice.
	/// </summary>
	private void _startAnimationCounterAttack()
	{
		m_state = State.IN_ATTACK;
		
		float positionBase;
		float valueBase = 17.0f + m_Offset;
		positionBase = valueBase * base.transform.localScale.x;
		Component trans = base.gameObject.GetComponent("Transform");
		System.Reflection.PropertyInfo _propertyInfo = trans.GetType().GetProperty("localPosition");
		_propertyInfo.SetValue(trans, new Vector3(.0f, .0f), null);
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 0.25f			
			,"time", 0.15f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(.0f, .0f)				
			,"to", new Vector3(positionBase, .0f)				
			,"easetype", "easeInOutCubic"		
		));
		AMTween.PropertyTo(
			 trans
			,AMTween.Hash(
			 "delay", 1.35f			
			,"time", 0.2f			
			,"propertyinfo", _propertyInfo			
			,"from", new Vector3(positionBase, .0f)				
			,"to", new Vector3(.0f, .0f)				
			,"easetype", "easeOutCubic"		
		));
		{
			Component anim = base.gameObject.GetComponent("SkeletonAnimation");
			System.Reflection.MethodInfo method = anim.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 0.3f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_forward_lp_s"}
			));
			
			{
				int randomValue =  Random.Range(0, 2);
				if (randomValue == 0) {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.4f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_00"}
					));
					AMInvoke(_PlaySeAttack00, 0.4f);
				} else if (randomValue == 0) {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.4f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_01"}
					));
					AMInvoke(_PlaySeAttack01, 0.2f);
				} else {
					AMTween.InvokeMethod(
						anim
						,AMTween.Hash(
						"delay", 0.4f			
						,"methodinfo", method				
						,"parameters", new object[]{ "attack_02"}
					));
					AMInvoke(_PlaySeAttack02, 0.4f);
				}
			}
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.1f			
				,"methodinfo", method				
				,"parameters", new object[]{ "idle_battle_lp"}
			));
			AMTween.InvokeMethod(
				 anim
				,AMTween.Hash(
				 "delay", 1.3f			
				,"methodinfo", method				
				,"parameters", new object[]{ "jump_backward_lp_s"}
			));
		}

		AMInvoke(_startAnimationBattleIdle, 1.55f);
	}
	
	private void _sendHitAttackNotification()
	{
		SendNotification(AnimatorTakeGVGTop.Notice.HIT_ATTACK);
	}

	/// <summary>
	/// Plays the swing sound, then plays the voice with probability playrate. rand is drawn from
	/// [0, 1], so a rate of 0.3 plays the voice about 30% of the time and a rate of 0 never does.
	/// </summary>
	private void _PlaySeAttack00()
	{
		SoundManager.SeAvatarKindPlay(m_avatarId, "attack_00", 0.35f);
		float playrate = GetAttackVoicePlayRate();
		float rand = Random.Range(0.0f, 1.0f);
		if(rand < playrate) {
			SoundManager.SeAvatarKindPlay(m_avatarId, "vo_attack_00");
			SendPlayAttackVoiceNotification();
		}
	}

	private void _PlaySeAttack01()
	{
		SoundManager.SeAvatarKindPlay(m_avatarId, "attack_01", 0.35f);
		float playrate = GetAttackVoicePlayRate();
		float rand = Random.Range(0.0f, 1.0f);
		if(rand < playrate) {
			SoundManager.SeAvatarKindPlay(m_avatarId, "vo_attack_01");
			SendPlayAttackVoiceNotification();
		}
	}
	private void _PlaySeAttack02()
	{
		SoundManager.SeAvatarKindPlay(m_avatarId, "attack_02", 0.35f);
		float playrate = GetAttackVoicePlayRate();
		float rand = Random.Range(0.0f, 1.0f);
		if(rand < playrate) {
			SoundManager.SeAvatarKindPlay(m_avatarId, "vo_attack_02");
			SendPlayAttackVoiceNotification();
		}
	}

	/// <summary>
	/// The damage sound is a shared staging sound, not a per-avatar one. The voice clip is per
	/// avatar and gated by the damage rate in the same way as the attack voices.
	/// </summary>
	private void _PlaySeDamage()
	{
		SoundManager.SeStagingPlay("raid_attack", 0.25f);
		float playrate = GetDamageVoicePlayRate();
		float rand = Random.Range(0.0f, 1.0f);
		if(rand < playrate) {
			SoundManager.SeAvatarKindPlay(m_avatarId, "vo_attack_23");
			SendPlayDamageVoiceNotification();
		}
	}

	private void Start()
	{
		m_meshRenderer = GetComponent<MeshRenderer>();
	}
	
	/// <summary>
	/// Drops pending delayed calls so a disabled puppet does not resume a sequence partway through.
	/// </summary>
	private void OnDisable()
	{
		AMCancelInvoke();
	}

	/// <summary>
	/// Full setup: stores the job, avatar and offset, clears the avatar-changing flag, drops
	/// pending calls, recentres, loads the avatar's skeleton and starts calm idle. It must run
	/// before any sequence, since sequences read m_Offset and m_avatarId.
	/// </summary>
	public void Initialize(int jobId, int avatarId, float offset)
	{
		m_jobId = jobId;
		m_avatarId = avatarId;
		m_Offset = offset;
		m_isAvaterChanging = false;
		AMCancelInvoke();
		transform.localPosition = new Vector3(.0f, .0f, .0f);
		SetAvatar(m_avatarId);
		_startAnimationIdle();
	}
	
	/// <summary>
	/// A time of 0 or less enters battle idle now. Otherwise the puppet holds calm idle and
	/// switches after time seconds, so 1.5 gives 1.5 s of idle first.
	/// </summary>
	public void InitializeBattleIdle(float time)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);
		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationBattleIdle();
			return;
		}
		_startAnimationIdle();
		AMInvoke(_startAnimationBattleIdle, time);	
	}
	
	public void InitializeIdle()
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);
		AMCancelInvoke();
		_startAnimationIdle();
	}

	/// <summary>
	/// Unlike the other delayed starts, this one keeps the current pose during the wait instead of
	/// switching to calm idle.
	/// </summary>
	public void InitializeParticipation(float time)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);
		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationParticipation();
			return;
		}
		AMInvoke(_startAnimationParticipation, time);	
	}

	public void InitializeNonParticipation(float time = 0f)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);
		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationNonParticipation();
			return;
		}
		AMInvoke(_startAnimationNonParticipation, time);	
	}

	/// <summary>
	/// A delayed trap start shows calm idle until the trap sequence runs.
	/// </summary>
	public void InitializeTrapTriggered(float time = 0f)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);

		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationTrapTriggered();
			return;
		}
		_startAnimationIdle();
		AMInvoke(_startAnimationTrapTriggered, time);	
	}
	
	/// <summary>
	/// effectno is carried through the delayed call to the damage effect.
	/// </summary>
	public void InitializeCounterDamageFromAttack(float time, int effectno)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);

		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationCounterDamageFromAttack(effectno);
			return;
		}
		_startAnimationIdle();
		AMInvoke(_startAnimationCounterDamageFromAttack, time, effectno);	
	}

	public void InitializeCounterAttack(float time)
	{
		transform.localPosition = new Vector3(.0f, .0f, .0f);

		AMCancelInvoke();
		if (time <= 0)
		{
			_startAnimationCounterAttack();
			return;
		}
		_startAnimationIdle();
		AMInvoke(_startAnimationCounterAttack, time);	
	}
	
	public void InitAvatar()
	{
		ResetAvatar();
	}
	
	public void SetAnimatorTakeGVGTop(AnimatorTakeGVGTop animatorTakeGVGTop)
	{
		m_animatorTakeGVGTop = animatorTakeGVGTop;
	}
	
	/// <summary>
	/// Starts the matching sequence at once, without cancelling pending calls or recentring first.
	/// param is used only as the effect number for the two damage commands.
	/// </summary>
	public	void	CommandOrder(Command commnad, int param = 0)
	{
		switch ( commnad )
		{
		case Command.ATTACK_OUT_BEFORE:
			_startAnimationAttack();
			break;
		case Command.ATTACKED_REACTION:
			_startAnimationDamage(param);
			break;
		case Command.COUNTER_DAMAGE_FORM_ATTACK:
			_startAnimationCounterDamageFromAttack(param);
			break;
		case Command.COUNTER_ATTACK:
			_startAnimationCounterAttack();
			break;
		}
	}

	public void SetSePlayFlag(bool flag)
	{
		m_IsSePlay = flag;
	}

	/// <summary>
	/// Every notice and voice-rate query in this class goes through m_animatorTakeGVGTop, so
	/// SetAnimatorTakeGVGTop has to be called first.
	/// </summary>
	private	void	SendNotification(AnimatorTakeGVGTop.Notice notice)
	{
		m_animatorTakeGVGTop.Notification(gameObject, notice);
	}

	private float GetAttackVoicePlayRate()
	{
		return m_animatorTakeGVGTop.GetAttackVoicePlayRate();
	}
	
	private void SendPlayAttackVoiceNotification()
	{
		m_animatorTakeGVGTop.NoticePlayAttackVoice();
	}
	
	private float GetDamageVoicePlayRate()
	{
		return m_animatorTakeGVGTop.GetDamageVoicePlayRate();
	}
	
	private void SendPlayDamageVoiceNotification()
	{
		m_animatorTakeGVGTop.NoticePlayDamageVoice();
	}
	
	private void SetAvatar(int avatarId)
	{
		SetAvatar(gameObject, avatarId, false);
	}
	
	/// <summary>
	/// Clears the skeleton data, clears the animation name only when a state exists, resets the
	/// component and sets its state to null.
	/// </summary>
	private void ResetAvatar()
	{
		SkeletonAnimation animationManager = base.gameObject.GetComponent<SkeletonAnimation>();
		animationManager.skeletonDataAsset = null;
		if(animationManager.state != null) {
			animationManager.AnimationName = null;
		}
		animationManager.Reset();
		animationManager.state = null;	
	}

	/// <summary>
	/// Returns 0 when sound is switched off or the master data has no entry for this job and kind;
	/// otherwise it returns whatever SoundManager.SePlay returns.
	/// </summary>
	private	uint	PlaySE( string kind )
	{
		if ( !m_IsSePlay )
		{	// SE再生不要
			return 0;
		}
		BattleSEData battleSEData = masterDataManager.Instance.GetBattleSEData(m_jobId, kind);
		
		if(battleSEData != null)
		{
			return SoundManager.SePlay(battleSEData.Filename);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Spawns the effect named in the effect master data with Vector3.up * 3 passed to
	/// GetCacheInstance. When an instance comes back, it gets a 2 s DeadTime and, if it has a
	/// ParticleActivation, emission and rendering turned on at start. The instance is returned as
	/// GetCacheInstance gave it.
	/// </summary>
	private	GameObject	ApperDamageEffect( int effectno )
	{
		GameObject go = GetCacheInstance(this.gameObject, masterDataManager.Instance.GetEffectData(effectno).Filename, Vector3.up * 3, true);
		if (go != null)
		{
			DeadTime deadTime = go.AddComponent<DeadTime>();
			deadTime.deadTime = 2.0f;
			
			ParticleActivation pa = go.GetComponent<ParticleActivation>();
			if (pa)
			{
				pa.enableEmissionOnStart = true;
				pa.enableRendererOnStart = true;
			}
		}
		
		return go;
	}
	
	/// <summary>
	/// isShadow false plays transparency_shadow and true plays opacity_shadow, replacing whatever
	/// animation was running.
	/// </summary>
	public void Shadow(bool isShadow = true)
	{
		if ( isShadow == false )
		{
			SkeletonAnimation sa = GetComponent<SkeletonAnimation>();
			sa.AnimationName = "transparency_shadow";
		}
		else
		{
			SkeletonAnimation sa = GetComponent<SkeletonAnimation>();
			sa.AnimationName = "opacity_shadow";
		}
	}
}
