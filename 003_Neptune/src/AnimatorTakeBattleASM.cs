/*
 * Exposes public entry points that forward battle presentation cues to the TakeBattle object held
 * by the AnimatorManager singleton. These cues cover power count-ups, card display and flashes,
 * aura, chain and damage steps, knock-back, camera shake, sound and Spine animation changes. Most
 * methods first read RsSingleton<AnimatorManager>.Instance.TakeBattle and return silently when it
 * is null, so those cues do nothing outside a battle. The Spine methods share one
 * AnimationControllerForLegacyAnimation (SpineHolder): each selects a target index and then
 * applies a name or sorting order. SetTimeScale and the particle methods act on global time or
 * scene objects directly, without the battle check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorTakeBattleASM : MonoBehaviour 
{
	//	カウントアップ.
	public void CountUpPowerAttack1(float _second)
	{
		// This null check is repeated before every TakeBattle access in the class, so a missing
		// battle turns the cue into a no-op instead of an exception.
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The suffix 1, 2 or 3 becomes slot index 0, 1 or 2; for example CountUpPowerAttack2(0.5f)
		// calls CountUpPower(0.5f, Player, Weapon, 1), and the Defense variants pass Guard instead
		// of Weapon.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Weapon,0);
	}
	public void CountUpPowerAttack2(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Weapon,1);
	}
	public void CountUpPowerAttack3(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Weapon,2);
	}

	public void CountUpPowerDefense1(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Guard,0);
	}
	public void CountUpPowerDefense2(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Guard,1);
	}
	public void CountUpPowerDefense3(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Player,AnimatorTakeBattle.CardType.Guard,2);
	}

	/// <summary>
	/// Enemy counters use CardType.Guard with the same suffix-to-slot mapping; no enemy Weapon
	/// counter exists in this class.
	/// </summary>
	public void CountUpPowerEnemy1(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Enemy,AnimatorTakeBattle.CardType.Guard,0);
	}
	public void CountUpPowerEnemy2(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Enemy,AnimatorTakeBattle.CardType.Guard,1);
	}
	public void CountUpPowerEnemy3(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpPower(_second,AnimatorTakeBattle.OwnerType.Enemy,AnimatorTakeBattle.CardType.Guard,2);
	}

	//	オーラ終了条件.
	public void PlayerAuraFinish()
	{
		// Aura finish and reset are split by side, each calling a separate argument-less
		// TakeBattle method for Player or Enemy.
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.PlayerAuraFinish();
	}
	public void EnemyAuraFinish()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.EnemyAuraFinish();
	}
	public void PlayerAuraReset()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.PlayerAuraReset();
	}
	public void EnemyAuraReset()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.EnemyAuraReset();
	}



	//	結果画面呼び出し.
	public void CountUpDamage(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// Starts the damage dialog scaling step on TakeBattle.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.AMUIDialog_StartDmg_Scale();
	}
	
	//	チェインのカウント.
	public void CountUpChain()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The final chain step is a separate call, CountUpChainLast, rather than a flag on this
		// one.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpChain();
	}
	//	最後にチェインのカウントアップ.
	public void CountUpChainLast()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CountUpChainLast();
	}
	
	
	
	//	選択した攻撃カードを表示させる.
	public void SetSelfAttackCard()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// SetCard takes only owner and card type; slot-specific highlighting is done by the
		// SetCardFlash methods further down.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCard(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Weapon);
	}
	//	選択した防御カードを表示させる.
	public void SetSelfDefenseCard()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCard(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Guard);
	}
	//	选择了敌方卡片展示.
	public void SetEnemyDefenseCard()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCard(AnimatorTakeBattle.OwnerType.Enemy, AnimatorTakeBattle.CardType.Guard);
		// This is the only SetCard wrapper that also acts on m_battleUI, hiding the power display
		// right after the enemy guard card is set.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.m_battleUI.HidePower ();

	}
	//	选择的攻击牌.
	public void SetSelfAttackCardFlash1()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// Flash methods use the same suffix mapping as the count-ups, so SetSelfAttackCardFlash3
		// passes Player, Weapon, 2.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Weapon,0);
	}
	public void SetSelfAttackCardFlash2()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Weapon,1);
	}
	public void SetSelfAttackCardFlash3()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Weapon,2);
	}
	//	 defense cards.
	public void SetSelfDefenseCardFlash1()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Guard,0);
	}
	public void SetSelfDefenseCardFlash2()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Guard,1);
	}
	public void SetSelfDefenseCardFlash3()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Player, AnimatorTakeBattle.CardType.Guard,2);
	}
	//	 enemy defense cards.
	public void SetEnemyDefenseCardFlash1()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// Enemy flashes, like enemy count-ups, only address Guard slots.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Enemy, AnimatorTakeBattle.CardType.Guard,0);
	}
	public void SetEnemyDefenseCardFlash2()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Enemy, AnimatorTakeBattle.CardType.Guard,1);
	}
	public void SetEnemyDefenseCardFlash3()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetCardFlash(AnimatorTakeBattle.OwnerType.Enemy, AnimatorTakeBattle.CardType.Guard,2);
	}
	
	
	
	//	Signal to show some end animation clips.
	public void AnimationEnd()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// This class only ever sets the flag to true and never clears it.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.AnimationEnd = true;
	}
	
	// Signal to start ability
	public void AbilityStart()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// Same one-way flag pattern as AnimationEnd.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.AbilityStart = true;
	}	
	
	public void JobChange()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.JobChange();
	}
	public void SetEnemyDamageMotion(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The received seconds value is passed straight to PlayBattleKnockBack.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.PlayBattleKnockBack(_second);
	}
	public void SetAssistEffectMotion()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.PlayAssistance();
	}
	public void CameraShakeS(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The three shake sizes differ only in the first argument, which is 1 for S, 4 for M and 8
		// for L; the middle argument is 0 in all three and the last is the caller's seconds value.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CommonShakeCamera_Attack(1,0,_second);
	}
	public void CameraShakeM(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CommonShakeCamera_Attack(4,0,_second);
	}
	public void CameraShakeL(float _second)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.CommonShakeCamera_Attack(8,0,_second);
	}

	public void PlayBattleSE(string _se)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// String names reach SoundPlayType unchanged; PlayBattleSEID below converts an SE_ID
		// through GetAlias first, so both paths end in the same string-based call.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SoundPlayType(_se);
	}
	
	public void PlayBattleSEID(AnimatorTakeBattle.SE_ID _se)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SoundPlayType(_se.GetAlias());
	}
	
	//	SE再生.
	public void PlaySE(string _se)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// Although the sound plays through the static SoundManager, the TakeBattle check still
		// applies, so PlaySE and PlaySEID are skipped when no battle is active; volume is fixed at
		// 1f and the last argument is always false.
		SoundManager.SeStagingPlay(_se, 1f, false);
	}
	
	public void PlaySEID(SoundManager.SE_ID _se)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		SoundManager.SeStagingPlay(_se.GetAlias(), 1f, false);
	}
	
	public void SetTimeScale(float _scale)
	{
		// This changes the global Time.timeScale with no battle check and nothing here restores
		// it, so the value stays in effect for everything driven by scaled time; 0 freezes it.
		Time.timeScale = _scale;
	}
	
	public void PauseParticle(string _name)
	{
		// GameObject.Find matches by name among active objects only, so an inactive or missing
		// object, or one without ParticleActivation, makes the call do nothing.
		GameObject go = GameObject.Find(_name);
		if(go) 
		{
			ParticleActivation particle = go.GetComponent<ParticleActivation>();
			if(particle) 
			{
				particle.PauseParticle();
			}
		}
	}
	
	public void PlayParticle(string _name)
	{
		// Same lookup as PauseParticle, but it resumes the particle instead.
		GameObject go = GameObject.Find(_name);
		if(go) 
		{
			ParticleActivation particle = go.GetComponent<ParticleActivation>();
			if(particle) 
			{
				particle.PlayParticle();
			}
		}
	}

	public void SetSpineAnimChara(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The `!spine` test uses Unity's object truthiness, so a destroyed holder counts as absent
		// just like null.
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		// Order matters: SetTargetCharacter stores the index on the shared holder and
		// SetAnimationName reads it, so the name goes to the entry at the BodyState value cast to
		// int, or nowhere if that index is past the list end.
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.chara);
		spine.SetAnimationName(_name);
	}	
	public void SetSpineAnimRaid(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.raid);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimChain1(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.chain01);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimChain2(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.chain02);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimEnemy(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.enemy);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimaThunder(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		// SetSpineAnimaThunder and SetSpineAnimThunder both target BodyState.attribute and behave
		// identically.
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.attribute);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimThunder(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.attribute);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimSP2(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.sp2);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimSP3(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.sp3);
		spine.SetAnimationName(_name);
	}
	public void SetSpineAnimUnique(string _name)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.unique);
		spine.SetAnimationName(_name);
	}

	public void SetSpineOrderChain1(int _order)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.chain01);
		// The sorting-order variants follow the same select-then-apply order, setting OrderInLayer
		// on the chain01 or chain02 entry's SortingLayer.
		spine.SetSortingOrder(_order);
	}
	public void SetSpineOrderChain2(int _order)
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		AnimationControllerForLegacyAnimation spine = RsSingleton<AnimatorManager>.Instance.TakeBattle.SpineHolder;
		if(!spine) return;
		spine.SetTargetCharacter((int)TakeBattleInGameDefines.BodyState.chain02);
		spine.SetSortingOrder(_order);
	}
	
	public void HideFooterUI()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// The footer is hidden with fixed arguments 0.0f and 0.2f.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.m_battleUI.HideAnim_Footer(0.0f,0.2f);
	}
	
	public void SetSkipOff()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetSkipOff();
	}
	
	
	public void SetTriggerWhiteOut()
	{
		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetTriggerWhiteOut();
	}

	public void SetSpineAnimByName(string _param)
	{
		// Parsing happens before the battle check and assigns pieces by position, not by key.
		// "body, idle" gives spine = "body" and anim = "idle", whereas "spine:body,anim:idle"
		// would give spine = "spine" and anim = "body".
		Dictionary<string, string> map = InputParse(_param, "spine", "anim");

		if(RsSingleton<AnimatorManager>.Instance.TakeBattle == null) return;
		// If the input held only one piece, map["anim"] is null and that null is passed on as the
		// animation name.
		RsSingleton<AnimatorManager>.Instance.TakeBattle.SetAnimBySpineName(map["spine"], map["anim"]);
	}

	/// <summary>
	/// Pairs each requested key with the piece at the same position: extra pieces are ignored and
	/// missing ones become null, so every key gets exactly one entry.
	/// </summary>
	protected Dictionary<string, string> InputParse(string param, params string[] types)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		// Only the space character is removed; tabs and other whitespace stay inside the pieces.
		param = param.Replace(" ", string.Empty);	// スペースは取り除く
		// Commas and colons are interchangeable separators, and String.Split keeps empty entries,
		// so "a,,b" yields "a", "", "b", which shifts every later piece by one.
		string[] pieces = param.Split(new char[] {',', ':'});
		
		int i = 0;
		foreach(string type in types)
		{
			string piece = null;
			if(i < pieces.Length)
			{
				piece = pieces[i];
			}
			// Dictionary.Add throws ArgumentException if the same key is passed twice in types.
			dic.Add(type, piece);
			i++;
		}
		return dic;
	}
}
