/*
 * Runs the job-acquired presentation in two phases. InitializeData clears old FX, resets the
 * shared job-get light, fills the job name label, locks the buttons and starts co_WaitLoading,
 * which loads the light prefab, sets up one or two Spine avatars, waits for their skeleton data,
 * optionally loads the job tree skeleton and finally sets IsInitialized. StartAnimation shows the
 * FX, title and job animation, spawns the light and unlocks the buttons after 5.17 s.
 * OnClick_BackButton locks them again and starts co_EndAnimation, which may play a coin effect and
 * the JOB_GET sub-tutorial before handing off to the stored callback.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimationCommonJobGet : AnimatorTakeBase
{
	public enum PiecesType
	{
		One = 0,	//	1ピース
		Two = 1,	//	2ピース
	}
	//	2種類のいずれか
	public PiecesType _AvatarPiecesType = PiecesType.One;
	public PiecesType _TextLinePiecesType = PiecesType.One;

	//	jobName
	[SerializeField]
	private UILabel _labelJobName;
	[SerializeField]
	private UILabel _labelFix;

	public string[] TMPro_JobNameString = new string[] { "幻影のトレジャー", "ハンター" };
	public int[] JobAvatarIdArray = new int[2];
	public int ClearQuestId = -1;

	//	avatar
	[SerializeField]
	private GameObject _SpineAvatar;
	[SerializeField]
	private GameObject[] _SpineAvatarsPair;

	//	FX
	[SerializeField]
	public GameObject _FX_particle;
	[SerializeField]
	private GameObject _Text_effcts01;
	[SerializeField]
	private GameObject _World_particle01;

	[SerializeField]
	private GameObject _ButtonClose;
	[SerializeField]
	private GameObject _CS_PlayStagingSE;

	// quest job tree
	[SerializeField]
	private GameObject _MaskAnim_QuestJobTree;
	[SerializeField]
	private GameObject _Job_change_01;

	[SerializeField]
	private GameObject _LowerLimit;
	[SerializeField]
	private GameObject _Texture_BG;
	//	field 画面演出用
	[SerializeField]
	public GameObject _Title;
	[SerializeField]
	public GameObject _Anim_Job;
	[SerializeField]
	public GameObject _Button_Close;

	[SerializeField]
	private SkeletonAnimation JobWindow;

	[SerializeField]
	private List<UIButtonTween> buttonList;
	[SerializeField]
	private List<NGUIDepth> listAvatarNguiDepth;

	[HideInInspector]
	public bool isIgnoreSubTutorial = false;
	public UITexture texturetmp;
	private bool m_isInitialized;
	public System.Action _callback;
	public bool IsWorldQuest = false;

	public bool IsInitialized
	{
		get
		{
			return m_isInitialized;
		}
		set
		{
			m_isInitialized = value;
		}
	}

	void Start()
	{
		// 吹き出しにDepth操作をするComponentが存在するので. UIDepthの管理からはずす.
		foreach (NGUIDepth g in listAvatarNguiDepth)
		{
			// Depth control stays off until OnClick_BackButton or SubTutorialTalkJobGet enables it
			// again.
			g.enabled = false;
		}
	}

	/// <summary>
	/// Debug
	/// </summary>
	[ContextMenu("DebugPlay")]
	public void DebugPlay()
	{
		InitializeData();
		StartAnimation();
	}


	/// <summary>
	/// リソースのロードや初期化
	/// </summary>
	public void InitializeData()
	{
		// Debug cahce Destroy
		DestroyFXChild(this.gameObject);
		//	FX
		AnimatorBase.PlayOneShotParticle(_UIJobGet_Light, 0);	//	シーン毎に何もなくても初期化

		// Two text pieces join TMPro_JobNameString[0] and [1] with a newline so the job name spans
		// two lines; One shows only the first entry.
		if (this._TextLinePiecesType == PiecesType.One)
		{
			_labelJobName.gameObject.SetActive(true);
			_labelJobName.text = TMPro_JobNameString[0];
		}
		else
		{
			_labelJobName.gameObject.SetActive(true);
			_labelJobName.text = TMPro_JobNameString[0] + "\n" + TMPro_JobNameString[1];
		}

		//	炎、チャット吹き出し更新完了を待ってからアニメーション開始
		RsUtil.StartCoroutineSafe(this, co_WaitLoading(this));
		// ボタンを一旦操作できなくしておく
		foreach(UIButtonTween elm in buttonList)
		{
			UISupporter.SetEnableButtonTween(elm, false);
		}
	}

	private IEnumerator co_WaitLoading(MonoBehaviour monoBehaviour)
	{
		//	FX load
		yield return LoadPrefab(monoBehaviour, AnimatorTakeBase.FX_UI_JOB_GET_LIGHT);

		// With two pieces, each pair slot gets one id from JobAvatarIdArray and is polled every
		// frame until its SkeletonAnimation has a skeletonDataAsset, then turned off for a frame;
		// both slots are reactivated at the end.
		if (this._AvatarPiecesType == PiecesType.Two)
		{
			//	1ピースを2Slot表示する場合
			this._SpineAvatar.SetActive(false);

			foreach (GameObject go in this._SpineAvatarsPair)
			{
				go.SetActive(true);
			};
			yield return null;

			//	立ち絵更新
			SetAvatar(this._SpineAvatarsPair[0], this.JobAvatarIdArray[0]);
			SkeletonAnimation _sklAnim1 = this._SpineAvatarsPair[0].GetComponent<SkeletonAnimation>();
			while (_sklAnim1.skeletonDataAsset == null)
			{
				yield return null;
			}
			//	無理矢理動かしstate更新
			this._SpineAvatarsPair[0].SetActive(false);
			yield return null;

			SetAvatar(this._SpineAvatarsPair[1], this.JobAvatarIdArray[1]);
			SkeletonAnimation _sklAnim2 = this._SpineAvatarsPair[1].GetComponent<SkeletonAnimation>();
			while (_sklAnim2.skeletonDataAsset == null)
			{
				yield return null;
			}
			this._SpineAvatarsPair[1].SetActive(false);
			yield return null;
			foreach (GameObject go in this._SpineAvatarsPair)
			{
				go.SetActive(true);
			};
		}
		else
		{
			//	1ピースを1Slot表示する場合
			this._SpineAvatar.SetActive(true);

			foreach (GameObject go in this._SpineAvatarsPair)
			{
				go.SetActive(false);
			}
			// The single avatar uses JobAvatarIdArray[0] and falls back to [1] when [0] is 0, so
			// {0, 12} shows id 12.
			yield return null;

			//	立ち絵更新
			SetAvatar(this._SpineAvatar, this.JobAvatarIdArray[0] != 0 ? this.JobAvatarIdArray[0] : this.JobAvatarIdArray[1]);
			SkeletonAnimation _sklAnim = this._SpineAvatar.GetComponent<SkeletonAnimation>();
			while (_sklAnim.skeletonDataAsset == null)
			{
				yield return null;
			}
			//	無理矢理動かしstate更新
			this._SpineAvatar.SetActive(false);
			yield return null;
			this._SpineAvatar.SetActive(true);
		}
		yield return null;

		if (this._Title != null)
		{
			this._Title.SetActive(false);
		}

		// ロード待ち用

		bool _is_loaded = false;
		// _is_loaded is captured by the load callback, and the loop yields each frame until that
		// callback has assigned and reset JobWindow.
		if (JobWindow != null)
		{
			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync("Spine/UI/JobTree/job_tree_SkeletonData", (SkeletonDataAsset asset) =>
			{
				JobWindow.skeletonDataAsset = asset;
				JobWindow.Reset();
				_is_loaded = true;
			});
			while (_is_loaded == false)
			{
				yield return null;
			}
		}
		// Callers can poll IsInitialized to know that the avatars and job tree are ready.
		IsInitialized = true;
	}

	private IEnumerator DelayButtonEnable()
	{
		// The buttons stay locked for 5.17 s after StartAnimation; InitializeData locked them.
		yield return new WaitForSeconds(5.17f);
		_Button_Close.SetActive(true);
		foreach(UIButtonTween elm in buttonList)
		{
			UISupporter.SetEnableButtonTween(elm, true);
		}
	}

	public void StartAnimation()
	{
		this._FX_particle.SetActive(true);
		// _Title may be unassigned, so it is checked before each use.
		if (this._Title != null) this._Title.SetActive(true);
		this._Anim_Job.SetActive(true);
		if (this._Title != null)
		{
			this._Title.SetActive(true);
		}

		// 変身時のライトエフェクト.
		AnimatorTakeBase._UIJobGet_Light = GetCacheInstance(this.gameObject, AnimatorTakeBase.FX_UI_JOB_GET_LIGHT, AnimatorBase.FX_BY_YOURSELF, true, 0f);
		// The light instance lives in the shared field AnimatorTakeBase._UIJobGet_Light, and
		// InitializeData and OnClick_BackButton reset whatever it holds by calling
		// PlayOneShotParticle with 0.
		AnimatorBase.PlayOneShotParticle(_UIJobGet_Light, 4.2f, true);

		// ボタンを操作できるようになるまでの遅延実行
		RsUtil.StartCoroutineSafe(this, DelayButtonEnable());
	}

	//	立ち絵Tween前に吹き出しを消すようにしてあり、下記函数で再び吹き出しを表示している
	private void OnClick_BackButton()
	{
		// Locking the buttons first keeps them inert during the 0.4 s wait and any coin or
		// tutorial step that follows.
		foreach (UIButtonTween elm in buttonList)
			UISupporter.SetEnableButtonTween(elm, false);
		this._Button_Close.SetActive(false);

		// After the light is reset, avatar depth control is restored only for world quests or when
		// ClearQuestId is positive.
		AnimatorBase.PlayOneShotParticle(_UIJobGet_Light, 0);

		// IsWorldQuestならば、自信はChildであるため.
		if (IsWorldQuest)
		{
			//	炎の処理は無い．　愛ヶ崎のセリフを有効化．
			foreach (NGUIDepth g in listAvatarNguiDepth)
			{
				g.enabled = true;
			}
		}
		else if (ClearQuestId > 0)
		{
			foreach (NGUIDepth g in listAvatarNguiDepth)
			{
				g.enabled = true;
			}
		}

		RsUtil.StartCoroutineSafe(this, this.co_EndAnimation());
	}

	private IEnumerator co_EndAnimation()
	{
		// ボタンアニメ終了まで待機.
		yield return new WaitForSeconds(0.4f);
		// A positive ClearQuestId runs the coin effect to completion before the tutorial check.
		if (ClearQuestId > 0)
		{
			yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.CoinGetEffect(texturetmp, ClearQuestId));
		}
		// サブチュートリアルが始まるならば、JOB_GET_01.
		TutorialManager.SUB_TUTORIAL_ID kind = TutorialManager.SUB_TUTORIAL_ID.JOB_GET;
		if (isIgnoreSubTutorial == false)
		{
			// If the JOB_GET sub-tutorial boots, ProcCallback runs from the talk's end callback
			// instead, and this coroutine stops here.
			if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(kind))
			{
				SubTutorialTalkJobGet(() =>
				{
					this.ProcCallback();
				});
				yield break;
			}
		}
		// 職業紹介アニメーションCloseを呼ぶ.
		this.ProcCallback();
	}

	// Calllback
	private void ProcCallback()
	{
		// The object is deactivated only when a callback exists; with none it stays visible.
		if (this._callback != null)
		{
			this._callback();
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// JOB_GETのサブチュートリアルを呼び出す.
	/// </summary>
	/// <param name="callback">Callback.</param>
	private void SubTutorialTalkJobGet(Action callback)
	{
		// 触れないSubTutorial台詞を呼ぶ.
		foreach (NGUIDepth g in listAvatarNguiDepth)
		{
			g.enabled = true;
		}

		TalkManager mTalkManager = RsSingleton<TalkManager>.Instance;
		// Talk state is reset before the talk starts and again after the sub-tutorial end is
		// acknowledged, just before callback runs.
		mTalkManager.ResetCloseTalk();
		mTalkManager.SetEventData(this.transform, "evt_talk_tutorial_001");
		mTalkManager.StartTalk("TALK_JOB_GET",
					 (x4) =>
					 {
						 TutorialManager.SUB_TUTORIAL_ID kind = TutorialManager.SUB_TUTORIAL_ID.JOB_GET;
						 RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(kind, () =>
						 {
							 mTalkManager.ResetCloseTalk();
							 callback();
						 });
					 }, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER);
	}

}
