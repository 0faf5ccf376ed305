/*
 * Sets up the guild battle opening: Start tells the skip controller on LoadedSceneSkipColoder to
 * jump to SkipFrame in the "START" take, Initialize or LoadedSceneSkIP_OFF disable that skip
 * object, and EndAnimation asks the "Take_GvGTop" object to play its result by message.
 */
using UnityEngine;

public class SceneGvGTopOpeningC : AnimatorBase
{
	[SerializeField]
	private GameObject LoadedSceneSkipColoder;
	
	[SerializeField] 
	private int SkipFrame;

	[SerializeField]
	private GameObject Title_GuildBattle;

	[SerializeField]
	private GameObject Title_SelectionWar;

	private GameObject m_UIRoot; // UIとして使うルート格納用

	private bool isLoadUIPrefab = true;

	void OnDestroy()
	{
		// FX消し
		DestroyFXChild(gameObject);
	}

	void Start()
	{
		// Assumes LoadedSceneSkipColoder is assigned; only the skip component is optional.
		AnimatorSceneSkip anim = LoadedSceneSkipColoder.GetComponent<AnimatorSceneSkip>();

		if (anim) 
		{
			anim.SkipTakeName = "START";
			anim.SkipFrame    = SkipFrame;
		}
	}

	/// <summary>
	/// ギルド武将の読み込みが終わったらスキップさせる
	/// </summary>
	public void Initialize()
	{
		// Finds the skip object by name and deactivates it when present.
		GameObject LoadedSkipCoroder = GameObject.Find("LoadedSceneSkIP");

		if (LoadedSkipCoroder) 
		{
			LoadedSkipCoroder.SetActive(false);
		}
	}

	public void LoadedSceneSkIP_OFF()
	{
		LoadedSceneSkipColoder.SetActive(false);
	}

	/// <summary>
	/// 終了時
	/// </summary>
	public void EndAnimation()
	{
		GameObject go = GameObject.Find("Take_GvGTop");

		if (go != null) 
		{
			// SendMessage calls PlayResult on any component of that object that defines it.
			go.SendMessage ("PlayResult");
		} 
	}

}
