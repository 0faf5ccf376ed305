/*
 * SceneData is a serializable settings container with defaults. SceneMiniGameApple's context-menu
 * commands cancel tweens on the object named "MiniGameApple" and jump the "START" take to fixed
 * frames: 1 to begin, and 150, 200 or 250 for the three attacks. EndAnimation raises the
 * non-manager animator event.
 */
using UnityEngine;

[System.Serializable]
public class SceneData
{
	public float movementSpeed;
	public float maxHealth;
	public float regenerationRate;

	public float turnSpeed = 1.0f;

	public int Quantity1 = 2;
	public int Quantity2 = 3;
	public int Quantity3 = 4;

	/// <summary>
	/// Defaults Result1 to Result3 are 0, 1 and 2, matching their order.
	/// </summary>
	public int Result1 = 0;
	public int Result2 = 1;
	public int Result3 = 2;
}

[System.Serializable]
public class SceneMiniGameApple : AnimatorBase
{
	public SceneData data;
	private int count = 0;
	private string go1 = "MiniGameApple";

	[ContextMenu("StartAnimation")]
	public void StartAnimation(){

		CancelAndPlay ("START", 1);
	}

	[ContextMenu("Attack1")]
	public void Attack1(){
		LogHelper.Log ("[anim:y]Attack1");
		CancelAndPlay ("START", 150);
	}

	[ContextMenu("Attack2")]
	public void Attack2(){
		LogHelper.Log ("[anim:y]Attack2");
		CancelAndPlay ("START", 200);
	}

	[ContextMenu("Attack3")]
	public void Attack3(){
		LogHelper.Log ("[anim:y]Attack3");
		CancelAndPlay ("START", 250);
	}

	/// <summary>
	/// 最後
	/// </summary>
	public void Result()
	{
	}

	public void EndAnimation()
	{
		_AnimatorEventNonManager ();
	}

	void Update()
	{
	}

	public void CancelAndPlay(string takeName, int frame)
	{
		// The tween target is looked up by name on every call.
		GameObject go = GameObject.Find (go1);
		AnimatorBase.CancelAMTweens (go);
		AnimatorTimeline.PlayFromFrame (takeName, frame, false);
	}

	public void Stop()
	{
		LogHelper.Log ("[anim:y]Stop");
		AnimatorTimeline.Stop ();
	}
}
