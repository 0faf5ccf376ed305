/*
 * Runs a tap-the-mole minigame next to a download-progress display. It asks the server for game
 * info, spawns twelve mole units in a 3-by-4 grid, and after a short start animation shows random
 * units at an interval that shrinks as more appear. Each unit reports hits through HitMole, which
 * raises a counter and adds crystals when a reward threshold is matched. When OnClick_GameStart
 * ends the loop, the final score is sent if rewards remain, and a reward dialog may appear before
 * the dialog closes. Progress is polled from the task set given to StartTasks, and during the
 * tutorial the score is kept in PlayerPrefs across pause or quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogAssetGameMole : UIDialog
{
	private const int MOLEMAX = 12;
	private const int LEVELMAX = 10;

	[SerializeField]
	private UnityEngine.Animator StartAnimator;

	//menu
	[SerializeField]
	private UILabel label_hit_count;

	[SerializeField]
	private UILabel label_hit_count2;

	[SerializeField]
	private UILabel label_crystal_count;

	[SerializeField]
	private TweenScale TweenHitCount;

	[SerializeField]
	private TweenScale TweenHitCount2;

	[SerializeField]
	private UICompositeToggle header;

	[SerializeField]
	private UICompositeToggle footer;

	[SerializeField]
	private UICompositeToggle load_level;

	[SerializeField]
	private UILabel label_load;

	[SerializeField]
	private UILabel label_loadMax;

	[SerializeField]
	private UIProgressBar progress_load;

	[SerializeField]
	private GameObject enemyPrefab;
	//end

	[SerializeField]
	private UILabel label_exp_num;

	[SerializeField]
	private UILabel label_message;

	[SerializeField]
	private ParticleActivation hittUpEffect;

	[SerializeField]
	private ParticleActivation hittUpEffect2;

	[SerializeField]
	private ParticleActivation crystalGetEffect;

	[SerializeField]
	private UILabel Label_FooterTxt1;

	[SerializeField]
	private UILabel Label_FooterTxt2;

	/// <summary>
	/// Static, so callers can set it before the dialog exists. Together with RemainReward it
	/// decides whether score and hits are restored from PlayerPrefs and saved back.
	/// </summary>
	private static bool _inTutorial = true;
	public static bool InTutorial { set { _inTutorial = value; } }

	/// <summary>
	/// Set true when the download tasks finish or none were given; Init reads it to pick the footer
	/// state.
	/// </summary>
	private static bool _loading = false;
	public static bool Loading { set { _loading = value; } }
	
	private int moleCount;
	private int moleHitCount;
	/// <summary>
	/// The server's startScore while rewards remain, otherwise 0. It is added to moleHitCount both
	/// when matching reward thresholds and when reporting the final score.
	/// </summary>
	private int hitCountOffset;
	private int score;
	private int level;
	/// <summary>
	/// Set only by the success callback of the info request; Init waits on it before reading
	/// TutorialAssetGameInfo.
	/// </summary>
	private bool isLoad;
	
	/// <summary>
	/// True when the server's isExtra is 0. It decides whether rewards are tracked, saved locally
	/// and submitted at the end.
	/// </summary>
	private bool RemainReward = true;

	/// <summary>
	/// Three columns (x -222, 0, 222) by four rows. Each lower row gets a more negative z and a
	/// larger depthTable value, so lower rows draw over the ones above.
	/// </summary>
	private Vector3[] posTable = new Vector3[12]{
		new Vector3(-222f, 080f, -5f), new Vector3(0f, 080f, -5f), new Vector3(222f, 080f, -5f),
		new Vector3(-222f, -80f, -15f), new Vector3(0f, -80f, -15f), new Vector3(222f, -80f, -15f),
		new Vector3(-222f, -250f, -25f), new Vector3(0f, -250f, -25f), new Vector3(222f, -250f, -25f),
		new Vector3(-222f, -400f, -35f), new Vector3(0f, -400f, -35f), new Vector3(222f, -400f, -35f)
	};
	
	private int[] depthTable = new int[12]{
		3, 3, 3,
		11, 11, 11,
		21, 21, 21,
		31, 31, 31
	};
	
	/// <summary>
	/// Spawn counts that raise the level. Once moleCount passes levelTable[level], the level goes
	/// up by one, e.g. the 11th spawn moves level 0 to 1 and the 21st moves level 1 to 2.
	/// </summary>
	private int[] levelTable = new int[10]{
		10, 20, 40, 80, 120, 160, 200, 300, 400, 500
	};
	
	/// <summary>
	/// Enemy IDs preloaded in Init; SelectEnemy picks from this table on roughly 5% of spawns.
	/// </summary>
	private int[] bossEnemyTable = new int[1]{
		49001
	};
	
	private int[] enemyTable = new int[4]{
		49002, 49004, 49010, 49015
	};
	
	private List<MoleUnitControl> moleList = new List<MoleUnitControl>();

	private RsAssetBundleController.LoadTasks m_Tasks;
	
	/// <summary>
	/// Touches stay blocked until StartAnimation clears the flag, and the info request starts
	/// before Init runs.
	/// </summary>
	protected override void OnAwake ()
	{
		base.OnAwake();
		MoleUnitControl.CloseTouch = true;
		isLoad = false;
		ApiAssetGameInfo();
	}

	/// <summary>
	/// On success it sets isLoad; on any error it simply sends the request again, so Init keeps
	/// waiting until one request succeeds.
	/// </summary>
	private void ApiAssetGameInfo()
	{
		var requestBase = new APITutorialAssetGameInfo();
		APIAgent.Instance.Access<APIResponseBase>(requestBase,
		                                          (APIResponseBase res) =>
		                                          {
			isLoad = true;
		},
		                                          (APIError error) =>
		                                          {
			ApiAssetGameInfo();
		});
	}
	
	protected override IEnumerator Init()
	{
		// ローディングアイコン表示抑止
		UIDialogLoadingConnect.SetForceHide();
		moleList.Clear();
		SoundManager.BgmPlay("Sounds/omega_bgm_42");
		
		// Clones are parented where the template sits. The left column (i%3==0, i.e. units 0, 3, 6
		// and 9) is mirrored with an x scale of -1.
		Transform p = enemyPrefab.transform.parent;
		for(int i=0; i<MOLEMAX; i++)
		{
			GameObject go = GameObject.Instantiate(enemyPrefab) as GameObject;
			go.SetActive(true);
			go.name = "Unit" + i;
			go.transform.parent = p;
			go.transform.localScale = ((i%3)==0)? new Vector3(-1f, 1f, 1f) : Vector3.one;
			go.transform.localPosition = posTable[i];
			
			MoleUnitControl control = go.GetComponent<MoleUnitControl>();
			moleList.Add(control);
			UIWidget widget = control.monster.GetComponent<UIWidget>();
			widget.depth = depthTable[i];
		}
		
		foreach(MoleUnitControl control in moleList)
		{
			// Every unit reports its hits back through HitMole.
			control.hitCallback = HitMole;
		}
		
		// Waits frame by frame until the info request succeeds; the master data read below is only
		// filled after that.
		while(!isLoad)
		{
			yield return null;
		}
		
		RemainReward = (masterDataManager.Instance.TutorialAssetGameInfo.isExtra == 0);
		
		score = 0;
		moleHitCount = 0;
		
		// Restores progress saved by SaveData only while in the tutorial with rewards left.
		if(_inTutorial && RemainReward)
		{
			score = PlayerPrefs.GetInt("AssetGameScore", 0);
			moleHitCount = PlayerPrefs.GetInt("AssetGameHit", 0);
		}
		
		// e.g. with startScore 30, the 10th hit in this session counts as 40 for reward matching.
		hitCountOffset = RemainReward? masterDataManager.Instance.TutorialAssetGameInfo.startScore: 0;
		
		// The header state selects which hit label, tween and effect HitMole drives.
		header.booleanValue = !RemainReward;
		moleCount = 0;

		// With rewards left, the load labels show a percentage (see UpdatePercent); otherwise they
		// show task counts.
		if(RemainReward)
		{
			label_loadMax.text = "100%";
			label_load.text = "0";
			load_level.booleanValue = false;
		}
		else
		{
			label_loadMax.text = DisplayProgressMax.ToString();
			label_load.text = DisplayProgressNum.ToString("f0");
			load_level.booleanValue = true;
			
		}
		label_hit_count.text = moleHitCount.ToString();
		label_hit_count2.text = moleHitCount.ToString();
		label_crystal_count.text = score.ToString();
		
		footer.SetBooleanValue(_loading);
		
		int exp = 0;
		int maxExp = 0;
		int curExp = 0;
		
		// maxExp totals every reward's assetNum, and curExp totals those whose score is at or
		// below startScore, i.e. already earned. For example, rewards 5 at score 10 and 5 at score
		// 20 with startScore 10 give 10 and 5.
		if(masterDataManager.Instance.TutorialAssetGameInfo.rewardList.Count > 0)
		{
			var rewardList = masterDataManager.Instance.TutorialAssetGameInfo.rewardList;
			// This reads index 1 as well, so exp stays 0 unless there are at least two rewards.
			// Example: scores 10 and 20 give exp 10.
			exp = rewardList.Count > 1 ? rewardList[1].score - rewardList[0].score : 0;
			foreach(var reward in rewardList)
			{
				maxExp += reward.assetNum;
				
				if(reward.score <= masterDataManager.Instance.TutorialAssetGameInfo.startScore)
				{
					curExp += reward.assetNum;
				}
			}
		}
		label_exp_num.text = exp.ToString();
		
		// The message shows what can still be gained, e.g. 10 - 5 = 5, or a finished notice when
		// nothing remains.
		if(maxExp > curExp)
		{
			label_message.text = string.Format("最大{0}個獲得可能！", maxExp - curExp);
		}
		else
		{
			label_message.text = "獲得終了しました";
		}

		int[] bossEnemyIds = this.bossEnemyTable;
		// Avatars load one at a time; each yield waits for its load to end before the next starts.
		for(int b=0; b<bossEnemyIds.Length; ++b)
		{
			var enemyId = bossEnemyIds[b];
			yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(enemyId);
		}

		int[] enemyIds = this.enemyTable;
		for(int e=0; e<enemyIds.Length; ++e)
		{
			var enemyId = enemyIds[e];
			yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(enemyId);
		}

		if(_inTutorial) {
			this.Label_FooterTxt1.text = "初回データをダウンロード中です";
			this.Label_FooterTxt2.text = "初回データをダウンロード中です";
		}
		else {
			this.Label_FooterTxt1.text = "更新データをダウンロード中です";
			this.Label_FooterTxt2.text = "更新データをダウンロード中です";
		}

		Application.targetFrameRate = 30;

		// The game loop is started only by StartAnimation, after all loading above has finished.
		this.StartCoroutineSafe(StartAnimation());
	}

	public void HitMole()
	{
		moleHitCount++;
		// The hit count is capped at 9999.
		if(moleHitCount > 9999)
		{
			moleHitCount = 9999;
		}
		
		// A reward applies only on an exact match of the combined count, so each threshold is
		// awarded when the count lands on it, e.g. offset 30 plus the 10th hit matches a reward at
		// score 40.
		var reward = masterDataManager.Instance.TutorialAssetGameInfo.rewardList.Find((x)=>x.score == moleHitCount + hitCountOffset);
		if (reward != null)
		{
			score += reward.assetNum;
			label_crystal_count.text = score.ToString();
		}

		if(header.booleanValue) {

			label_hit_count2.text = moleHitCount.ToString();
			
			if(this.TweenHitCount2)
			{
				this.TweenHitCount2.ResetToBeginning();
				this.TweenHitCount2.Play();
			}

			hittUpEffect2.PlayOneShot();
		}
		else {

			label_hit_count.text = moleHitCount.ToString();
			
			if(this.TweenHitCount)
			{
				this.TweenHitCount.ResetToBeginning();
				this.TweenHitCount.Play();
			}
			
			hittUpEffect.PlayOneShot();

			// The crystal effect and sound play only in the non-header layout.
			if(reward != null) {
				crystalGetEffect.PlayOneShot();

				// AssetGame CrystalGetSE
				SoundManager.SeStagingPlay("gvg_kunsho_shine");
			}
		}
	}

	private bool gameIn = true;
	
	/// <summary>
	/// Spawns moles until gameIn turns false, then settles the result and closes.
	/// </summary>
	private IEnumerator work()
	{
		gameIn = true;
		level = 0;
		while(gameIn)
		{
			// Wait = 1 - level/10*2 seconds: level 0 gives 1s, level 2 gives 0.6s, level 3 gives
			// 0.4s, and from level 4 on the 0.2s result is raised to the 0.3s floor.
			float tm = 1f - ((float)level / (float)LEVELMAX) * 2f;
			if(tm <= 0.3f)
			{
				tm = 0.3f;
			}
			
			yield return new WaitForSeconds(tm);
			SetMole();
		}
		
		if(RemainReward)
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			
			APITutorialAssetGameClear request = new APITutorialAssetGameClear();
			request.score = moleHitCount + hitCountOffset;
			requestList.Add(request);

			// The clear request and a fresh info request go in one batch.
			requestList.Add(new APITutorialAssetGameInfo());

			yield return APIAgent.Instance.Access<APIResponseBase>(requestList,
			                                                       (APIResponseBase res) =>
			                                                       {
				Debug.LogWarning("UIDialogMole", false);
				if (!_inTutorial)
				{
					panel.alpha = 0f;
				}
				// Saved tutorial progress is dropped once the server accepts the score.
				PlayerPrefs.DeleteKey("AssetGameScore");
				PlayerPrefs.DeleteKey("AssetGameHit");
				PlayerPrefs.Save();
				
				// With a reward, closing waits for the reward dialog's callback; without one, the
				// dialog closes at once.
				if(masterDataManager.Instance.TutorialAssetGameClear.reward != null)
				{
					var dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, null, this);
					dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
					var reward = masterDataManager.Instance.TutorialAssetGameClear.reward;
					dialog.DirectTitle = "ミニゲーム報酬";
					dialog.DirectSubTitle = null;
					dialog.SetAssetValues( (masterDataManager.eAssetCategory)reward.assetCategoryId , reward.assetValue , reward.assetNum );

					dialog.Callback = () =>
					{
						ReqDestroy(true, false);
					};
				}
				else
				{
					ReqDestroy(true, false);
				}
			},
			                                                       (APIError error) =>
			                                                       {
			});
		} else {
			ReqDestroy(true, false);
		}

		// Runs after the request has been waited on, in either branch.
		SoundManager.BgmStop ();

		RsSingleton<AvatarUtil>.Instance.ClearCache();
	}
	
	/// <summary>
	/// Shows a mole on a random idle unit, then advances the level.
	/// </summary>
	private void SetMole()
	{
		int idx = UnityEngine.Random.Range(0, MOLEMAX);
		int enemyId = this.SelectEnemy();
		int temp = idx;
		// Probes forward from the random slot, wrapping past 11 to 0. If it comes back to the
		// start, every unit is busy and nothing spawns.
		while(moleList[idx].Condition != MoleUnitControl.eState.idle)
		{
			idx++;
			if(idx >= MOLEMAX)
			{
				idx = 0;
			}
			
			if(temp == idx)
			{
				return;
			}
		}
		moleList[idx].SetMole(level, enemyId);
		
		// moleCount counts only moles that actually spawned.
		moleCount++;
		if(moleCount > levelTable[level])
		{
			level++;
			// The level is capped at 9, the last levelTable index.
			if(level > (LEVELMAX - 1))
			{
				level = LEVELMAX - 1;
			}
			
			// This check sits inside the level branch, so no threshold crossing before 500 lands
			// on a multiple of 50. Past 500 every spawn enters the branch, making 550 the first
			// unload and every 50th spawn after that.
			if(moleCount % 50 == 0) Resources.UnloadUnusedAssets();
		}
	}
	
	/// <summary>
	/// Draws 0–99; values 0–4 (5%) pick a boss ID, the rest a normal enemy ID.
	/// </summary>
	private int SelectEnemy()
	{
		int x = UnityEngine.Random.Range(0, 100);
		if(x < 5)
		{
			return bossEnemyTable[UnityEngine.Random.Range(0, bossEnemyTable.Length)];
		}
		
		return enemyTable[UnityEngine.Random.Range(0, enemyTable.Length)];
	}
	
	public void LoadFinish()
	{
		footer.SetBooleanValue(true);
	}

	/// <summary>
	/// A null or already finished task set just marks loading as done. Otherwise OnUpdate polls the
	/// stored tasks each frame.
	/// </summary>
	public void StartTasks(RsAssetBundleController.LoadTasks tasks)
	{
		if(tasks == null || tasks.IsDone)
		{
			UIDialogAssetGameMole.Loading = true;
			return;
		}
		
		m_Tasks = tasks;

		DisplayProgressMax = m_Tasks.MaxTasks;
		DisplayProgressNum = 0f;
		label_loadMax.text = this.DisplayProgressMax.ToString();
		label_load.text = this.DisplayProgressNum.ToString("f0");

		if (progress_load != null)
		{
			progress_load.value = (this.DisplayProgressNum / this.DisplayProgressMax);
		}
	}

	private float _displayProgressNum;
	/// <summary>
	/// The setter ignores values below the current one or above the max, so the shown progress
	/// never goes backwards.
	/// </summary>
	private float DisplayProgressNum
	{
		get
		{ 
			return this._displayProgressNum; 
		}
		set
		{
			if (value < this._displayProgressNum)
			{
				return;
			}
			if (value > this.DisplayProgressMax)
			{
				return;
			}
			this._displayProgressNum = value;
		}
	}
	
	private float _displayProgressMax = 1f;
	/// <summary>
	/// The setter ignores values below 1 or below the current max. Starting at 1 keeps the progress
	/// division from dividing by zero.
	/// </summary>
	private float DisplayProgressMax
	{
		get
		{ 
			return this._displayProgressMax; 
		}
		set
		{
			if (value < 1f)
			{
				return;
			}
			if (value < this._displayProgressMax)
			{
				return;
			}
			this._displayProgressMax = value;
		}
	}
	
	/// <summary>
	/// Once the tasks are done, it marks loading finished, fills the bar and stops polling.
	/// </summary>
	protected override void OnUpdate()
	{
		base.OnUpdate();
		
		if (m_Tasks != null)
		{
			if (m_Tasks.IsDone)
			{
				UIDialogAssetGameMole.Loading = true;
				footer.SetBooleanValue(true);
				
				if (progress_load != null)
				{
					progress_load.value = 1f;
				}
				
				m_Tasks = null;
				
			}
			else
			{
				// e.g. CurrentTask 3 with ChildProgress 0.25 and a max of 10 gives label "3" and a
				// bar value of 0.325.
				DisplayProgressNum = m_Tasks.CurrentTask + m_Tasks.ChildProgress;
				label_loadMax.text = this.DisplayProgressMax.ToString();
				label_load.text = this.DisplayProgressNum.ToString("f0");

				if (progress_load != null)
				{
					progress_load.value = (this.DisplayProgressNum / this.DisplayProgressMax);
				}
			}
		}
	}

	/// <summary>
	/// Clamps the value to 0–1 for the bar and shows it as a whole percentage, e.g. 0.456 becomes
	/// "46".
	/// </summary>
	public void UpdatePercent(float percent)
	{
		percent = Mathf.Min(percent, 1f);
		percent = Mathf.Max(0f, percent);
		if (progress_load != null)
		{
			progress_load.value = percent;
		}
		percent *= 100f;
		label_load.text = percent.ToString("f0");
	}

	/// <summary>
	/// The start animator shows after 0.5s and hides 1.8s later. Only then does the game loop begin
	/// and touches open.
	/// </summary>
	private IEnumerator StartAnimation()
	{
		yield return new WaitForSeconds(0.5f);

		StartAnimator.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.8f);

		StartAnimator.gameObject.SetActive(false);

		StartCoroutine(work());
		MoleUnitControl.CloseTouch = false;
	}

	private void OnClick_GameStart()
	{
		// The loop notices this only after its current wait ends, so one more mole may spawn.
		gameIn = false;

		MoleUnitControl.CloseTouch = true;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			SaveData();
		}
	}
	
	private void OnApplicationQuit()
	{
		SaveData();
	}

	/// <summary>
	/// Saves score and hits only while in the tutorial with rewards left. Init restores them and a
	/// successful clear deletes them.
	/// </summary>
	private void SaveData()
	{
		
		if(_inTutorial && RemainReward)
		{
			PlayerPrefs.SetInt("AssetGameScore", score);
			PlayerPrefs.SetInt("AssetGameHit", moleHitCount);
			PlayerPrefs.Save();
		}
	}
}
