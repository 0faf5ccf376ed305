/*
 * Runs the job change scene: Start configures a two-stage scene skip and attaches a UI prefab
 * under the "Camera" object, Initialize applies two avatar IDs, and Result either ends the scene
 * or, in debug mode, replays the take.
 */
using UnityEngine;

public class SceneJobChange : AnimatorBase
{
	[SerializeField]
	private GameObject LoadedSceneSkipColoder;

	[SerializeField] 
	private int SkipFrame;

	[SerializeField] 
	private int SkipFrame2nd;

	[SerializeField]
	private bool _IsDebug =  false;

	[SerializeField]
	private GameObject _SkelAvatar1 = null;

	[SerializeField]
	private GameObject _SkelAvatar2 = null;

	[SerializeField]
	private int _AvatarID1;

	[SerializeField]
	private int _AvatarID2;

	private GameObject goUI;

	private bool m_doubleSkip = true;

	void OnDestroy()
	{
		if (goUI != null)
		{
			// The UI instance is parented to the camera rather than to this object, so it is
			// destroyed here explicitly.
			Destroy(goUI);
		}
	}

	void Start()
	{
		AnimatorSceneSkip anim = LoadedSceneSkipColoder.GetComponent<AnimatorSceneSkip>();

		if (anim) 
		{
			anim.SkipTakeName = "START";

			// Enables the second skip stage, which jumps to SkipFrame2nd.
			anim.m_doubleSkip = m_doubleSkip;

			anim.SkipFrame    = SkipFrame;
			anim.SkipFrame2nd = SkipFrame2nd;
		}

		GameObject go = GameObject.Find("Camera");

		if (go) 
		{
			// Removes FX children left on the camera before attaching the new UI instance.
			DestroyFXChild(go);
			goUI = Instantiate(Resources.Load<GameObject>("FX/UIScreen_UIAnimationJobChange"));
			RsUtil.Attach(goUI, go);
		}
	}

	/// <summary>
	/// シーン管理から受け取る変種血の取得
	/// </summary>
	public void Initialize()
	{
		// In debug mode the inspector IDs are kept; otherwise the first two entries from the
		// master data replace them.
		if (!_IsDebug) {
			_AvatarID1 = masterDataManager.AnimationJobChangeData.MyAvatarId[0];
			_AvatarID2 = masterDataManager.AnimationJobChangeData.MyAvatarId[1];
		} 

		SetAvatar (_SkelAvatar1, _AvatarID1);
		SetAvatar (_SkelAvatar2, _AvatarID2);
	}
	
	public void ShowUI()
	{
		if(goUI)
		{
			goUI.SetActive(true);
		}
	}

	public void LoadedSceneSkIP_OFF()
	{
		LoadedSceneSkipColoder.SetActive(false);
	}

	public void Result()
	{
		if (!_IsDebug) {
			AMInvoke (_AnimatorEvent, 1);
		} 
		else 
		{
			// Debug mode replays the "START" take from frame 1 instead of ending the scene.
			AnimatorTimeline.PlayFromFrame("START", 1, false);
		}
	}

	public void PauseAndStop()
	{
		AnimatorTimeline.Pause();
		AnimatorTimeline.Stop();
	}

}
