/*
 * Stages the job level-up and job master results on a scene object named CharacterJobLvUp. Each
 * sequence registers an end callback, schedules the end event, and queues timed Spine animation
 * switches, a sound and a light particle. The two differ in timings, animation names, sound and
 * light effect. CancelAnimation stops this object's AMTweens and its pending AMInvoke calls.
 */
using UnityEngine;
using System;
public class UIAnimationJobLvUp : AnimatorTakeBase {
	
	void OnDestroy()
	{
		AnimatorBase.DestroyFXChild(this.gameObject);
	}
	
	//ジョブチェンジ完了
	[ContextMenu("SpineSkeletonAvatarAnimation")]
	public void SpineSkeletonAvatarAnimation()
	{
		SetEndCallBack(endCallBackJobLVUP);
		// The end event fires at 4 s, after the last switch to skillpose_lp at 3.4 s.
		AMInvoke(_AnimatorEventNonManager, 4f);
		
		float delay_time = 0.3f;
		
		// GameObject.Find returns only active objects, so the character must be active, or the
		// GetComponent call below fails.
		GameObject _Character = GameObject.Find("CharacterJobLvUp");

		//emotion_1
		Component _target = _Character.GetComponent("SkeletonAnimation");
		System.Reflection.MethodInfo _targetAnimMethod  = _target.GetType().GetMethod("set_AnimationName");
		// With the 0.3 s offset, levelup plays at 0.3 s, skillpose at 1.4 s and skillpose_lp from
		// 3.4 s on.
		AMTween.InvokeMethod(_target ,AMTween.Hash(
			"delay", 0f + delay_time,
			"methodinfo", _targetAnimMethod,
			"parameters", new object[] { "levelup" }
			));
		
		AMTween.InvokeMethod(_target ,AMTween.Hash(
			
			"delay", 1.1f + delay_time,
			"methodinfo", _targetAnimMethod,
			"parameters", new object[] { "skillpose" }
			));
		
		AMTween.InvokeMethod(_target ,AMTween.Hash(
			"delay", 3.1f + delay_time,
			"methodinfo", _targetAnimMethod,
			"parameters", new object[] { "skillpose_lp" }
			));

		AMInvoke(new Action<string>(PlayStagingSE), 0.6f ,"tutorial_c_00_light");	

		//光挿入.
		AnimatorBase.DestroyFXChild(this.gameObject);
		_UIJobChange_Light = GetCacheInstance(this.gameObject,
		                                      FX_UI_JOB_CHANGE_LIGHT, Vector3.up * 4.0f,
		                                      true, 0.0f);
		AnimatorBase.PlayOneShotParticle(_UIJobChange_Light, 0.0f + delay_time, true);

	}
	
	//ジョブマスター完了
	[ContextMenu("SpineSkeletonAvatarJobMasterAnimation")]
	public void SpineSkeletonAvatarJobMasterAnimation()
	{
		SetEndCallBack(endCallBackJobMaster);
		// This sequence is shorter: win at 0.1 s, win_lp from 1.5 s, and the end event at 3 s.
		AMInvoke(_AnimatorEventNonManager, 3f);
		
		float delay_time = 0.1f;
		
		GameObject _Character = GameObject.Find("CharacterJobLvUp");
		
		//emotion_1
		Component _target = _Character.GetComponent("SkeletonAnimation");
		
		System.Reflection.MethodInfo _targetAnimMethod  = _target.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(_target ,AMTween.Hash(
			"delay", 0f + delay_time,
			"methodinfo", _targetAnimMethod,
			"parameters", new object[] { "win" }
			));
		
		AMTween.InvokeMethod(_target ,AMTween.Hash(
			"delay", 1.4f + delay_time,
			"methodinfo", _targetAnimMethod,
			"parameters", new object[] { "win_lp" }
			));

		AMInvoke(new Action<string>(PlayStagingSE), 0.6f ,"tutorial_c_04_master");

		//光挿入.
		_UIJobMaster_Light = GetCacheInstance(this.gameObject,
		                                      FX_UI_JOB_MASTER_LIGHT, Vector3.up * 4.0f,
		                                      true, 0.0f); 

		// The master light plays at 0.1 s, matching the first animation switch.
		AnimatorBase.PlayOneShotParticle(_UIJobMaster_Light, 0.0f + delay_time, true);
	}

	public void endCallBackJobLVUP()
	{
		LogHelper.Log("[anim:y]endCallBack : JobLVUP");
	}
	
	public void endCallBackJobMaster()
	{
		LogHelper.Log("[anim:y]endCallBack : JobMaster");
	}
	
	public void CancelAnimation()
	{
		// Stops AMTween animations registered for this object, then the pending AMInvoke calls
		// such as the end event and the sound.
		AnimatorBase.CancelAMTweens(this.gameObject);
		this.AMCancelInvoke();
	}
	
}
