/*
 * Drives the My Atom widget. It shows a mana counter interpolated from MyAtomGetInfo across the
 * mana timer's span, plays the Spine avatar and Animator states, and handles taps that collect
 * mana or open level-up. Boot calls Setup, whose avatar-loaded callback sets status to ANIMATOR.
 * That runs InitAnimator, which fires the entry trigger, starts co_entry and builds the state-hash
 * table. From then on, Update polls the animator state every frame and runs per-state timers. The
 * collect and level-up requests are batched through APIAgent with the button disabled. The button
 * is re-enabled on error, or after the level-up loop is released by the event_levelup_next
 * animation event. Awake registers the component as the static Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIPartsMyAtom : MonoBehaviour 
{
	// 初期化の待ち時間.
	private const float WAIT_IDLE_INIT = 1.0f;

	// 治癒魔力の初期待ち時間.
	private const float WAIT_SLEEP_INIT = 5.0f;

	[SerializeField]
	private bool IsEnableLog = true;

	// 今の治癒魔力置場.
	private int nowMana=0;

    /// <summary>
    /// The countdown whose remaining seconds feed UpdateManaValue and whose full span, from
    /// GetBitweenTime, is the denominator in GetNowMana(int).
    /// </summary>
    [SerializeField]
	private UIPartsCountDownTimer manaTimer = null;
    [SerializeField]
    private UILabel field_Mana_Num = null;
	[SerializeField]
	private UILabel field_RemainTime = null;

	// 最大値表示
	[SerializeField]
	private UICompositeToggle    field_Mana_Max_Toggle = null;

	// 更新ボタン
	[SerializeField]
	private GameObject           button = null;


	[SerializeField]
	private UIButtonTween        _buttonTween = null;

	[SerializeField]
	private SkeletonAnimation    atom = null;
	
	private Animator 			animator = null;
	
	[SerializeField]
	private UIWidget 			widgetBalloon = null;
	
	/// <summary>
	/// Elapsed seconds in the current animator state. It is reset on entering NotReady or Sleep_lp
	/// and after each sleep trigger.
	/// </summary>
	private float 				timerCount = 0f;
	
	private UIPartsMyAtom.STATUS	_status = UIPartsMyAtom.STATUS.NONE;
	
	private bool 				isAppear = false;
	
	/// <summary>
	/// The running balloon show-and-hide coroutine. AtomStatusClosed clears it when the fade-out
	/// ends, so non-null means the balloon is visible or fading.
	/// </summary>
	private Coroutine 			statusCoroutine = null;
	
	/// <summary>
	/// The level captured just before a collect; event_levelup compares it with the level the
	/// collect reports.
	/// </summary>
	private int 				nowLevel = 0;
	
	/// <summary>
	/// The state name from the previous frame, used to detect when the animator enters a new state.
	/// </summary>
	private string				oldCurrentName = string.Empty;
	
	/// <summary>
	/// Set by the event_levelup_next animation event; co_levelupEntry spins until it is true.
	/// </summary>
	private bool 				isEndloop = false;
	
	/// <summary>
	/// True when the next level switches the character. Setup receives it so that the Spine avatar
	/// is reloaded only in that case.
	/// </summary>
	private bool 				isChange = false;
	
	/// <summary>
	/// Maps tracked state names to hashes so UpdateAnimator can name the current state. It is null
	/// until InitAnimator runs, which is why UpdateAnimator is reached only in ANIMATOR status.
	/// </summary>
	private Dictionary<string, int>	dicAnimatorHash = null;
	
	private string 				currentStateName = string.Empty;
	
	/// <summary>
	/// Set after the ready trigger fires so it is not fired again every frame. InitAnimatorState
	/// clears it on the next state change.
	/// </summary>
	private bool 				isStateChanging = false;

	//===============================================================
	private void SetNowMana(int mana)
	{
		nowMana = mana;
	}
	private int GetNowMana()
	{
		return nowMana;
	}
	
	private void SetManaNum(int now,int max)
	{
        if (field_Mana_Num)
		{
            // The current amount is wrapped in an NGUI colour tag closed by [-], then comes "/"
            // and the maximum, for example "[66ff00]120[-]/300".
            field_Mana_Num.text = "[66ff00]"+UISupporter.GetMoneyNum(now)+"[-]/"+UISupporter.GetMoneyNum(max);
			// The value kept for the NotReady check is stored only when the label exists.
			SetNowMana(now);
		}		
	}	

    // ボタン取得
    private UIButtonTween buttonTween
    {
        get { return _buttonTween; }
    }


	/// <summary>装備変更したか</summary>
	public bool IsEquipChange { get; set; }
	
	/// <summary>ログ</summary>
	public void DebugLog( string str )
	{
		if( this.IsEnableLog )
		{
			Debug.Log( "@@@ [MyAtom] " + str );
		}
	}

	// タイマーの時間をリセット.
	private void ResetTimerCount()
	{
		timerCount = 0.0f;
	}

	// タイマーをカウント.
	private void AddTimerCount()
	{
		timerCount += Time.deltaTime;
	}

	// 指定された時間に到達したか.
	private bool IsTimerArrive(float time)
	{
		return timerCount >= time;
	}
	
    /// <summary>ステータス</summary>
    private UIPartsMyAtom.STATUS status
    {
        get
        {
            this.DebugLog("status get : " + _status);
            return _status;
        }
        set
        {
            this.DebugLog("status set : " + _status);
            // Assigning the same status does nothing, so InitAnimator runs once on entering
            // ANIMATOR.
            if( _status != value )
            {
                _status = value;
                switch( _status )
                {
                    case STATUS.INIT:
                        break;

                    case STATUS.ANIMATOR:
                        this.InitAnimator();
                        break;
                }
            }
        }
    }

	private APIResponseMyAtomGetInfo Info
	{
		get { return masterDataManager.Instance.MyAtomGetInfo; }
	}
    //===============================================================
    static UIPartsMyAtom _instance = null;
    public static UIPartsMyAtom Instance
    {
        get { return UIPartsMyAtom._instance; }
    }

	// Use this for initialization
	private void Awake()
	{
		_instance = this;
		isAppear = false;
	}

	//--------------------------------------------------------------
	void Start () 
	{
		this.IsEquipChange = false;
		// Starts in INIT, where Update does nothing until Setup's avatar callback switches to
		// ANIMATOR.
		this.status = STATUS.INIT;
		this.animator = this.transform.GetComponent<Animator>();
		StatusInit();
	}
	//--------------------------------------------------------------
	IEnumerator co_entry()
	{
		// Three seconds after entry, ends the entry animation, then three seconds later shows the
		// status balloon.
		yield return new WaitForSeconds(3);
		animator.SetTrigger("entry_end");
		yield return new WaitForSeconds(3);
		SetStatus();
	}
	
	void Setup( bool setSpine = true )
	{
		var data = this.Info;
		if( data == null )
		{
			return;
		}
		
		int nowMana = data.growMoney;
		int maxMana = data.now.maxGrowMoney;
		
		this.UpdateNowManaForGrowMoney();
		
		// Setup counts mana at or above the maximum as full; toggle index 1 shows the full-mana
		// display.
		bool isMax = (nowMana >= maxMana);
        this.field_Mana_Max_Toggle.indexValue = isMax ? 1 : 0;
		
		// 顔更新.
		if( setSpine && this.atom )
		{
			NGUIForSpine atomNGUI = this.atom.GetComponent<NGUIForSpine>();
			if( atomNGUI )
			{
				// The avatar is chosen from the level. Status changes to ANIMATOR only when the
				// avatar has finished applying.
				int avatarId = this.GetAvatarId(data.now.level);
				atomNGUI.SetAvatarId(
					avatarId,
					() => {
						this.status = STATUS.ANIMATOR;
					}
			    	);
			}
		}
		
		this.SetupManaTimer();
	}
	
	// 一致しているアバターIDの取得.
	int GetAvatarId(int level)
	{
		APIResponseMyAtomConfig config = masterDataManager.Instance.MyAtomConfig;
		if( config == null )
		{
			return 0;
		}
		
		// Returns the avatar paired with the first level upper bound that is not below the level.
		// For example, bounds [10, 20, 30] and level 15 give the second avatar. A level above
		// every bound, or no config, gives 0.
		for( int loop = 0; loop < config.MyAtomLevelUpper.Count; loop++ )
		{
			if( level <= config.MyAtomLevelUpper[loop] )
			{
				return config.MyAtomAvatarId[loop];
			}
		}
		
		return 0;
	}
	
	// マナタイマーの設定.
	private void SetupManaTimer()
	{
		var data = this.Info;
		if( data == null )
		{
            return;
		}
		
        if( this.manaTimer != null )
        {
			Debug.LogWarning("@@@@@@@@ collectTime = " + data.MaxCollectTime);
            // The end time is reset on every call. The remain-time callback is attached only once
            // because of the null check, with its start threshold set to int.MaxValue.
            this.manaTimer.SetEndTime(data.MaxCollectTime);
			if( this.manaTimer.RemainTimeCallback == null ) {
				this.manaTimer.RemainTimeCallback = this.UpdateManaValue;
				this.manaTimer.RemainTimeCallbackStart = int.MaxValue;
			}
        }
	}

	void SetStatus()
	{
		// A running balloon coroutine is replaced with init false, so the fade-in continues from
		// the current alpha instead of restarting at 0.
		if( this.statusCoroutine != null ) {
			this.StopCoroutine(this.statusCoroutine);
			this.statusCoroutine = StartCoroutine( co_SetStatus(false) );
			return;
		}
		this.statusCoroutine = StartCoroutine( co_SetStatus(true) );
	}
	
	IEnumerator co_SetStatus(bool init)
	{
		DispStatus(true,init);
		// The balloon stays up five seconds before fading out.
		yield return new WaitForSeconds(5);
		DispStatus(false);
	}

	void StatusInit()
	{
		if( this.widgetBalloon ) {
			this.widgetBalloon.gameObject.SetActive(false);
			this.widgetBalloon.alpha = 0;
		}
	}
	
	/// <summary>
	/// Showing activates the balloon and tweens alpha to 1 over fadeTime; init forces the tween to
	/// start from 0. Hiding tweens to 0, and NGUI then calls AtomStatusClosed by name on this
	/// GameObject.
	/// </summary>
	void DispStatus(bool on,bool init=true,float fadeTime=0.5f)
	{
		if( this.widgetBalloon ) {
			if( on ) {
				this.widgetBalloon.gameObject.SetActive(true);
				TweenAlpha alpha = TweenAlpha.Begin(widgetBalloon.gameObject, fadeTime, 1);
				if( init ) {
					this.widgetBalloon.alpha = 0;
					alpha.from = 0;
				}
				return;
			}
			TweenAlpha alpha2 = TweenAlpha.Begin(widgetBalloon.gameObject, fadeTime, 0);
			alpha2.eventReceiver = this.gameObject;
			alpha2.callWhenFinished = "AtomStatusClosed";
		}
	}
	
	public void AtomStatusClosed()
	{
		// Deactivates the balloon and clears the coroutine, so the next SetStatus starts a fresh
		// fade-in.
		this.StatusInit();
		this.statusCoroutine = null;
	}

	// 最大待機時間.
    private long MaxRemainTime
    {
        get
        {
            if( this.manaTimer != null )
            {
                // The full timer span. The fallback of 1 keeps the division in GetNowMana(int)
                // from being by zero.
                return this.manaTimer.GetBitweenTime();
            }
            
            return 1;
        }
    }

	// 治癒魔力量の取得.
	int GetNowMana(int remainTime)
	{
		var data = this.Info;
		if( data == null )
		{
            return 0;
		}

        // Linear interpolation: elapsed = span - remaining, mana = growMoney + (max - growMoney) *
        // elapsed / span, capped at max. For example, growMoney 100, max 400, span 600 and
        // remaining 200 give 300 * 400 / 600 = 200, so 300. Integer division truncates.
        int remainTime2 = (int)this.MaxRemainTime - remainTime;
        int pastMana = ((data.now.maxGrowMoney - data.growMoney) * remainTime2 / (int)this.MaxRemainTime);
        int mana = pastMana + data.growMoney;
        mana = Mathf.Min(mana, data.now.maxGrowMoney);
        
        return mana;
	}

	// 治癒魔力量更新.
	void UpdateNowManaForGrowMoney()
	{
		var data = this.Info;
		if( data == null )
		{
            return;
		}

		int nowMana = data.growMoney;
		int maxMana = data.now.maxGrowMoney;

		this.SetManaNum(nowMana,maxMana);
	}

	// 治癒魔力量更新.
    void UpdateManaValue(int remainTime)
	{
		var data = this.Info;
		if( data == null )
		{
            return;
		}

		int nowMana		= this.GetNowMana(remainTime);
		int maxMana		= data.now.maxGrowMoney;
		// Exact equality is enough here because GetNowMana caps the value at the maximum.
		bool isMax		= (nowMana == maxMana);
        this.field_Mana_Max_Toggle.indexValue = isMax ? 1 : 0;

		this.SetManaNum(nowMana,maxMana);
	}

	//--------------------------------------------------------------
	public void Boot()
	{
		this.Setup(true);
	}

	/// <summary>更新</summary>
	void Update()
	{
		// Only the ANIMATOR status does per-frame work.
		switch( this._status )
		{
			case STATUS.INIT:
				break;

			case STATUS.ANIMATOR:
				this.UpdateAnimator();
				break;
		}
	}
	//--------------------------------------------------------------
	void OnClick_Status()
	{
        // The first tap shows the help dialog instead; the local flag that skips it later is saved
        // only after the help closes.
        if (!SaveDataManager.Instance.localSaveData.isMyAtom)
        {
            StartCoroutine(DispHelp());
            return;
        }
		this.SetStatus();
	}
	
	void OnClick_Atom()
	{
        if (!SaveDataManager.Instance.localSaveData.isMyAtom)
        {
            StartCoroutine(DispHelp());
            return;
        }
        
        switch (this._status)
        {
            case STATUS.ANIMATOR:
                {
                	// NotReady and the sleep states try to open level-up; Ready collects mana;
                	// other states ignore the tap.
                	switch (this.currentStateName)
                	{
                        case "NotReady":
                        case "Sleep_lp":
                        case "Sleep_end":
                            this.OpenLevelup();
                            break;

                        case "Ready":
						{
                            // Disabled to block repeated taps until the request succeeds or fails.
                            UISupporter.SetEnableButtonTween(buttonTween, false);
                            if (masterDataManager.Instance.MyAtomGetInfo)
                            {
                                // Saved so event_levelup can tell whether the collect raised the
                                // level.
                                nowLevel = masterDataManager.Instance.MyAtomGetInfo.now.level;
                            }
                            
							// The collect is batched with a fresh info request and a user status
							// request, so the success handler reads refreshed data.
							List<APIRequestBase> requestList = new List<APIRequestBase>();
							
							APIRequestMyAtomCollect requestMyAtomCollect = new APIRequestMyAtomCollect();
							requestList.Add(requestMyAtomCollect);
							
							APIRequestMyAtomGetInfo request = new APIRequestMyAtomGetInfo();
							requestList.Add(request);
							
							APIRequestUserStatus _APIRequestUserStatus = new APIRequestUserStatus();
							requestList.Add(_APIRequestUserStatus);
							
                            APIAgent.Instance.AccessHidden<APIResponseMyAtomCollect>(requestList,
                                res => // Success.
                                {
                                    // Clears any pending ready trigger, plays release, redraws
                                    // mana from the refreshed info and restarts the timer. The
                                    // button stays disabled here until event_levelup runs.
                                    animator.ResetTrigger("ready");
                                    animator.SetTrigger("release");
                                    UpdateNowManaForGrowMoney();
                                    SetupManaTimer();
                                    // マスターデータの顔更新フラグをたてる
                                    RsUtil.StartCoroutineSafe(this, PlayManaEffect());
                                },
                                error => // Error.
                                {
                                    // ボタンを再びアクティブにする
                                    UISupporter.SetEnableButtonTween(buttonTween, true);
                                }
                            );

                            break;
						}

                    }

                    break;
                }
        }
	}

    /// <summary>治癒魔力を回収する際の演出</summary>
    IEnumerator PlayManaEffect()
    {
        // 回収演出のため、少し待つ
        yield return new WaitForSeconds(1f);
        
        // 顔のエフェクト
        masterDataManager.Instance.IsChangedFaceHeader = true;
    }

	/// <summary>レベルアップ画面を開く</summary>
	void OpenLevelup()
	{
		if(masterDataManager.Instance.MyAtomGetInfo != null){
			// Opens level-up only when levelUpStatus is non-zero.
			if(masterDataManager.Instance.MyAtomGetInfo.levelUpStatus != 0){ // レベルアップできる
				StartCoroutine(co_OpenLevelup());
			}
		}
	}

	IEnumerator co_OpenLevelup()
	{
		// 多重防止兼装備変更を戻した時にレベルアップリクエストを無しにするため
        IsEquipChange = false;
		
		APIRequestMyAtomGetInfo request = new APIRequestMyAtomGetInfo();
		// Fetches fresh info first. Both callbacks are empty, so the dialog opens whether the
		// request succeeds or fails.
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request,res => {
			},error => {
			});

		UIDialogMyAtom dialog = RsGUIManager.ReqDialog<UIDialogMyAtom>(
               "MyAtom/UIDialogMyAtom",
               true,
               x =>
			{
				// クリスタルで買い物したあとに戻った
				LogHelper.Log("@@@@@ OnClick_CrystalBuyButton Back", "green");
			});
		
	}
	
	public void event_levelup()
	{
		// Called from an animation event after a collect. If the collect reported a higher level
		// than the one captured, the level-up plays; otherwise the button is simply re-enabled.
		if( this.nowLevel < masterDataManager.Instance.MyAtomCollect.level )
		{
			this.Levelup(false);
			return;
		}
		UISupporter.SetEnableButtonTween(buttonTween, true);
	}

	public void Levelup(bool useCrystal=false)
	{
		UISupporter.SetEnableButtonTween(buttonTween, false);
		
		this.isEndloop = false;
		this.isChange = false;
		// A crystal level-up reads the current level from info, while the collect path uses the
		// captured level; the character check is for the level after it.
		int level = useCrystal ? masterDataManager.Instance.MyAtomGetInfo.now.level : this.nowLevel;
		if( UISupporter.IsAtomCharacterChanged(level + 1) ) { // キャラが切り替わる
			this.isChange = true;
			this.animator.SetTrigger("Gradeup");
		}else { // キャラ切り替わらない
			this.animator.SetTrigger("Levelup");
		}
		if( useCrystal ) {
			
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			
			APIRequestMyAtomLevelUp requestMyAtomLevelUp = new APIRequestMyAtomLevelUp();
			requestList.Add(requestMyAtomLevelUp);
			
			APIRequestMyAtomGetInfo request = new APIRequestMyAtomGetInfo();
			requestList.Add(request);
			
			APIRequestUserStatus _APIRequestUserStatus = new APIRequestUserStatus();
			requestList.Add(_APIRequestUserStatus);
			
            // The animation trigger has already fired, and the crystal request is batched with
            // refreshed info and user status.
            APIAgent.Instance.AccessHidden<APIResponseMyAtomLevelUp>(requestList,
				res => {
					// Flags the header summary to refresh before the entry coroutine starts.
					if( UIFaceHeader.Instance.viewUserSummary ) {
							UIFaceHeader.Instance.viewUserSummary.changed = true;
						}
						StartCoroutine( co_levelupEntry() );
                    // 成功
				},
				error => {
                    // 失敗
                    // ボタン再びアクティブにする
                    UISupporter.SetEnableButtonTween(buttonTween, true);
				});
		}else{
			StartCoroutine(co_levelupEntry());
		}
		
	}
	

	
	public void event_levelup_next()
	{
		this.isEndloop = true;
	}
	
	IEnumerator co_levelupEntry()
	{
		// Waits frame by frame for event_levelup_next.
		while(!isEndloop){
			yield return null;
		}
		
		// Reloads the avatar only when the character changed. Status is already ANIMATOR, so the
		// avatar callback does not rerun InitAnimator.
		Setup(isChange);
		
		animator.SetTrigger("loop_end");
		
		UISupporter.SetEnableButtonTween(buttonTween, true);
	}

	IEnumerator DispHelp()
	{
		UIDialogHelpImage dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
		
		List<string> list = new List<string>();
		list.Add("UIParts/Help/ST_MyAtom");

		bool isFinish = false;
		// The coroutine waits until the dialog's close callback sets isFinish.
		dialog.Boot(
			() => {
				isFinish = true;
			},
			list,
			UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
			
		while( !isFinish ) {
			yield return null; 
		}

        // Saved so later taps skip the help.
        SaveDataManager.Instance.localSaveData.isMyAtom = true;
        SaveDataManager.Instance.Save();
		yield break;
	}

	void InitAnimator()
	{
		this.animator.ResetTrigger("release");
		this.animator.ResetTrigger("levelup");
		this.animator.ResetTrigger("release");
		this.animator.ResetTrigger("idle");
		this.animator.ResetTrigger("sleep");
		this.animator.ResetTrigger("Gradeup");
		this.animator.ResetTrigger("Levelup");
		this.animator.ResetTrigger("loop_end");
		this.animator.ResetTrigger("entry_end");
		
		// Plays the entry animation; co_entry later ends it and shows the balloon.
		this.animator.SetTrigger("entry");
		
		StartCoroutine(co_entry());

		// Only these six states are tracked; any other state yields an empty name.
		this.dicAnimatorHash = new Dictionary<string, int>();
		
		this.dicAnimatorHash["NotReady"]		= Animator.StringToHash("NotReady");
		this.dicAnimatorHash["Ready"]			= Animator.StringToHash("Ready");
		this.dicAnimatorHash["Sleep_lp"]		= Animator.StringToHash("Sleep_lp");
		this.dicAnimatorHash["Release"]		    = Animator.StringToHash("Release");
		this.dicAnimatorHash["Levelup_lp"]		= Animator.StringToHash("Levelup_lp");
		this.dicAnimatorHash["Gradeup_lp"]		= Animator.StringToHash("Gradeup_lp");
	}

	void UpdateAnimator()
	{
		AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);

		this.currentStateName = string.Empty;
		if( this.dicAnimatorHash.ContainsValue(stateInfo.shortNameHash) ) {
			// Reverse lookup by value, since the animator reports only the hash.
			this.currentStateName = this.dicAnimatorHash.First(x => x.Value == stateInfo.shortNameHash).Key;
		}

		// ステートに変わりがあれば、ステートの初期化をすぐに実行.
		if ( this.oldCurrentName != this.currentStateName ) {
			this.oldCurrentName = this.currentStateName;
			
			this.InitAnimatorState(this.currentStateName);
		}

		// ステート更新.
		if( this.isStateChanging == false ) {
			this.UpdateAnimatorState(this.currentStateName);
		}
	}

	void InitAnimatorState(string currentName)
	{
		this.isStateChanging = false;
		switch( currentName ) {
			case "NotReady":
				this.ResetTimerCount();
				break;
			case "Ready":
				break;

			case "Sleep_lp":
				this.ResetTimerCount();
				break;

			case "Release":
				break;

			case "Levelup_lp":
				break;
			case "Gradeup_lp":
				break;
		}
	}

	void UpdateAnimatorState(string currentName)
	{
		switch( currentName ) {
			case "NotReady":
				this.AddTimerCount();
				// Leaves NotReady after one second, but only once the displayed mana is above
				// zero.
				if( this.IsTimerArrive(WAIT_IDLE_INIT) && ( this.GetNowMana() > 0 ) ) {
					this.animator.SetTrigger("ready");
					this.isStateChanging = true;
				}
				break;
			case "Ready":
				break;

			case "Sleep_lp":
				this.AddTimerCount();
				// While asleep, loop_end fires every five seconds and the timer restarts.
				if( this.IsTimerArrive(WAIT_SLEEP_INIT) ) {
					this.animator.SetTrigger("loop_end");
					this.ResetTimerCount();
				}
				break;

			case "Release":
				break;

			case "Gradeup_lp":
				break;
		}
	}

    /// <summary>
    /// ANIMATOR is the only status where Update polls the animator.
    /// </summary>
    private enum STATUS
    {
        /// <summary>なし</summary>
        NONE = 0,
        /// <summary>初期化・初期化待ち</summary>
        INIT,
        /// <summary>アニメーター</summary>
        ANIMATOR,
    }
}
