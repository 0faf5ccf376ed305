/*
 * Runs the mana fountain scene: Start points the scene skip at SkipFrame in the "START" take, and
 * Result raises the animator event, or replays from frame 1 in debug mode.
 */
using UnityEngine;

public class SceneManaFountain : AnimatorBase
{
	[SerializeField]
	private GameObject LoadedSceneSkipColoder;
	
	[SerializeField] 
	private int SkipFrame;

	[SerializeField]
	private bool _IsDebug =  false;

	void Start()
	{
		AnimatorSceneSkip anim = LoadedSceneSkipColoder.GetComponent<AnimatorSceneSkip>();

		if (anim) 
		{
			anim.SkipTakeName = "START";
			anim.SkipFrame    = SkipFrame;
		}
	}

	public void LoadedSceneSkIP_OFF()
	{
		LoadedSceneSkipColoder.SetActive(false);
	}

	public void Result()
	{
		if (!_IsDebug) {
			// Called directly here, with no AMInvoke delay.
			_AnimatorEvent ();
		} 
		else 
		{
			AnimatorTimeline.PlayFromFrame("START", 1, false);
		}
	}

	public void PauseAndStop()
	{
		AnimatorTimeline.Pause();
		AnimatorTimeline.Stop();
	}

}
