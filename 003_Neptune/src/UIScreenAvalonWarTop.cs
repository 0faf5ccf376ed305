/*
 * Builds the AvalonWar top screen. Init plays the BGM and waits on one batched request for server
 * time, top data, items and the movie list. It then either hands off to a pending movie, or copies
 * UIAvalonWar values into fields and fills the widgets. SetupUI chooses between the in-event
 * layout and the ended layout with UIAvalonWar.IsEventOpen, and on the last day it starts a
 * countdown whose finish sets eventExecEnd. While that flag is set, the challenge button shows an
 * EVENT_END message and then refetches the time and rebuilds the screen instead of opening the
 * quest screen. The other handlers open web dialogs, the drawer menu, the gacha top or a fixed
 * opening movie.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 円卓演習トップ.
/// </summary>
public class UIScreenAvalonWarTop : UIScreen
{
	/// <summary>遷移モード.</summary>
	private enum MODE
	{
		/// <summary>.</summary>
		MODE_EXTRA,
		/// <summary>.</summary>
		MODE_NORMAL,
	};

	/// <summary>開催中か終了後かの表示切り替え用.</summary>
	private enum OPEN_DAY
	{
		/// <summary>
		/// Values 0, 1 and 2 are used as toggleOpenDay indices, so this order must match the
		/// toggle's states.
		/// </summary>
		OPEN,		//開催中.
		LAST,		//期間終了(開放中).
		CLOSE,		//終了後.
	}
	
	//イベント終了か
	private bool eventExecEnd;
	
	//footerパネル (ここでStatusを持っています).
	[SerializeField] private UIPanel panelFooter;
	/// <summary>プレイヤーステータス/ランク インスペクタで設定.</summary>
	[SerializeField] private UIPartsStatusRank Status_Rank = null;
	//メニュー表示のDrag.
	[SerializeField] private UIDragDrawer dragDrawer;
	//メニュー表示トグル.
	[SerializeField] private UICompositeToggle toggleDragDrawer;

	//メニューの内容など.
	[SerializeField] private UICompositeToggle toggleMode;
	[SerializeField] private UITexture textureRaidBanner;
	[SerializeField] private UILabel labelHolyWaterNum;
	[SerializeField] private UILabel labelGachaStoneNum;
	[SerializeField] private UILabel labelAvalonWarPoint;
	[SerializeField] private UILabel labelStartEndTime;

	[SerializeField] private UILabel labelNextQuestName;
	[SerializeField] private UITexture textureNextPointReward;	//次の円卓獲得報酬（アイコン画像）.
	[SerializeField]	private UILabel labelNextPointReward;	//次の円卓獲得報酬.
	[SerializeField]	private UILabel labelRestPoint;			//解放に必要なP.
	[SerializeField] private UITexture textureNextQuestReward;	//次に挑戦する円卓の報酬（アイコン画像）.
	[SerializeField]	private UILabel labelNextQuestReward;	//次に挑戦する円卓の報酬.
	[SerializeField]	private UILabel labelNextRewardStage;	//次に獲得する報酬.
	[SerializeField]	private UILabel labelExtraStageText;	//EXステージのタイトル.
	// 聖水.
	[SerializeField] private UITexture textureHolyWaterPay;
	[SerializeField] private UITexture textureHolyWaterFree;
	//ロイヤルソドマイトに関するもの.
	[SerializeField]	private UILabel labelExtraLoopNum;		//ソドマイト回数.
	//開催中か終了後の表示切り替え用.
	[SerializeField] private UICompositeToggle toggleOpenDay;
	//イベント開催中か終了しているか.
	[SerializeField] private UICompositeToggle toggleIsEventEnd;
	//終了時刻までのカウントダウン.
	[SerializeField] private UIPartsCountDownTimer countDownTimer;
	
	/// <summary>
	/// These labels are filled in place of the in-event point and holy water labels when the event
	/// is not open.
	/// </summary>
	[Header("終了時")]
	//円卓P.
	[SerializeField] private UILabel labelAvalonWarPointEnd;
	//聖水の数.
	[SerializeField] private UILabel labelHolyWaterNumEnd;
	//簡易表示エヌ.
	[SerializeField] private UILabel labelSimpleEndNoah;
	//簡易表示聖水.
	[SerializeField] private UILabel labelSimpleEndHolyWater;
	//簡易表示クエスト.
	[SerializeField] private UILabel labelSimpleEndQuest;

	/// <summary>.</summary>
	private UIPartsCommonBack commonBack;
	/// <summary>.</summary>
    private MODE mode;
	//聖水数.
    private int holyWaterNum;
	//ガチャ石.
    private int gachaStoneNum;
	//円卓P.
    private int avalonWarPoint;
    //表示用イベント開始終了.
    private string startEndTimeText;
    //次の挑戦クエスト.
    private string nextQuestName;
    //次の円卓報酬までに必要なポイント.
    private int restPoint;
    //次の円卓報酬.
    private uRewardListData nextPointReward;
    //次に挑戦するクエストの報酬.
    private uRewardListData nextStageReward;
    //次に獲得するステージ.
    private int nextRewardStage;
    //パラメータ設定のコルーチン.
    private List<Coroutine> setupCoroutineList;

	/// <summary>
	/// 動画再生完了時のcallback.
	/// </summary>
	/// <returns>コルーチン.</returns>
	private Coroutine CallbackWatchMovie()
	{
		// The movie id is read when the callback runs; AccessHidden's result and errors are
		// discarded, and only its coroutine is returned.
		APIRequestAvalonWarMovieWatch reqApi = new APIRequestAvalonWarMovieWatch ();
		reqApi.worldMovieId = UIAvalonWar.MovieId;

		return APIAgent.Instance.AccessHidden<APIResponseBase>(
			reqApi,
			(res) => { },
			(apierror) => { });
	}
    /// <summary>
    /// 初期化.
    /// </summary>
    /// <returns>コルーチン.</returns>
    protected override IEnumerator Init()
    {
        UIAvalonWar.PlayBgmTop();

		// Created before any setup runs, so SetupUI can append coroutines to it.
		setupCoroutineList = new List<Coroutine>();

        //API設定.
        yield return SetApi();

		// 動画がある場合は再生する.
		int movieId = UIAvalonWar.MovieId;
		// The movie check comes after the API batch but before any setup, so when a movie is
		// pending none of the widgets are filled.
		if (movieId > 0)
		{
	        List<int> list = new List<int>();
			list.Add (movieId);

	        // Playback passes this screen's own path, with CallbackWatchMovie as the completion
	        // callback.
	        RsSingleton<UISupporter>.Instance.PlayOp(list, "AvalonWar/UIScreenAvalonWarTop", CallbackWatchMovie);
	        InitFailed();
	        yield break;
		}

        // The quest type is set on UISupporter only when no movie interrupts initialization.
        UISupporter.QusetType = BattleManager.QUEST_TYPE.AVALON_WAR;

		// Order matters: the flag is reset, the fields are copied, and then the widgets are filled
		// from those fields.
		SetupInit ();
		SetupParam ();
		SetupUI ();
		// Waits for the reward texture load and the point and holy water coroutines that SetupUI
		// added.
		foreach(Coroutine elm in setupCoroutineList)
		{
			yield return elm;
		}
    }

    /// <summary>
    /// 必要な情報を集めてここにセットして下さい.
    /// </summary>
	private Coroutine SetApi()
    {
        // Four requests go out in one Access call typed on uTime, with empty success and error
        // handlers. SetupParam reads UIAvalonWar only after this coroutine completes.
        List<APIRequestBase>    apiRequestList      = new List<APIRequestBase>();

        //システムゲットタイム.
        apiRequestList.Add(new APIRequestSystemGetTime());

		//円卓の情報取得.
        apiRequestList.Add(new APIRequestAvalonWarTop());

        //アイテムリストAPI
        apiRequestList.Add(new APIRequestItemList());

        //動画リストAPI
        apiRequestList.Add(new APIRequestAvalonWarMovieList());

		return APIAgent.Instance.Access<uTime>(apiRequestList,
			(res) =>
            {
            },
            (apierror) => { }, false, false, false, false, -1, -1, 0.0f, false);
    }

    /// <summary>
    /// 初期化します.
    /// </summary>
    private void SetupInit()
    {
        // Cleared here and again after ProcUIEventEnd; only the countdown callback sets it.
        eventExecEnd = false;
    }

    /// <summary>
    /// 最初の初期化処理.
    /// パラメータの設定.
    /// </summary>
    private void SetupParam()
    {
        holyWaterNum = UIAvalonWar.HolyWaterNum;
        gachaStoneNum = UIAvalonWar.GachaStoneNum;
        avalonWarPoint = UIAvalonWar.AvalonWarPoint;
        startEndTimeText = UIAvalonWar.StartEndTimeText;

        // MODE_EXTRA is 0 and MODE_NORMAL is 1 in this class, so the toggle index for the same
        // mode differs from the quest screen's.
        mode = UIAvalonWar.IsExtra ? MODE.MODE_EXTRA : MODE.MODE_NORMAL;
        nextQuestName = UIAvalonWar.NowQuestName;
        restPoint = UIAvalonWar.RestPoint;
        nextPointReward = UIAvalonWar.NextPointReward;
        nextStageReward = UIAvalonWar.NextStageReward;
        // The stage number shown for the next reward comes from NowStagePriority.
        nextRewardStage = UIAvalonWar.NowStagePriority;
    }

    /// <summary>
    /// UIをセットアップします.
    /// </summary>
    private void SetupUI()
    {
		UIAvalonWar.SetUIFooter (panelFooter);

        //イベント終了.
		if (toggleIsEventEnd)
		{
            // On means the event is not open.
            toggleIsEventEnd.booleanValue = !UIAvalonWar.IsEventOpen;
        }

        // プレイヤーステータス(戦士数や光結晶の数)-----------------------------
        if (Status_Rank != null)
        {
            this.Status_Rank.UpdateStatusRank();

        }

		// Read once and used both for the open-day toggle and for starting the countdown.
		bool isEventLastDay = UIAvalonWar.IsEventLastDay;

        //イベント開催期間.
		if (toggleOpenDay)
		{
			// Example: open and not the last day gives OPEN (0), open on the last day gives LAST
			// (1), and not open gives CLOSE (2) whatever the last-day flag says.
			OPEN_DAY openDay = OPEN_DAY.CLOSE;
			if (UIAvalonWar.IsEventOpen)
			{
				openDay = OPEN_DAY.OPEN;
				
				//最終日かどうか.
				if (isEventLastDay)
				{
					openDay = OPEN_DAY.LAST;
				}
			}
            toggleOpenDay.indexValue = (int)openDay;
        }

        //最終日の場合のみ当日のカウントダウンを開始.
		if (UIAvalonWar.IsEventOpen && isEventLastDay)
		{
            //カウントダウンを開始.
            if (countDownTimer)
            {
		        // The remaining time is truncated to whole seconds; for example, 1 h 30 min 20.7 s
		        // becomes 5420.
		        System.TimeSpan time = UIAvalonWar.RestTime;
		        countDownTimer.SetRemineTime((int)time.TotalSeconds);
                // The callback only raises eventExecEnd; the screen is rebuilt later, when the
                // challenge button is tapped.
                countDownTimer.CountdownFinishCallback = () =>
                {
                    //イベントが終了したのでトグル設定できるように.
                    eventExecEnd = true;
                };
            }
        }

		//----------------------------------------------------------
		//メニューの内容.
		//----------------------------------------------------------
		//ラグナロクのレア化が近づいてるパネル.
		UISupporter.UI.SetRaidBanner(textureRaidBanner);

		//ガチャ石注入.
		if (labelGachaStoneNum)
		{
			labelGachaStoneNum.text = UISupporter.GetGeneralString(gachaStoneNum);
		}

		//記載期間.
		if (labelStartEndTime)
		{
			labelStartEndTime.text = startEndTimeText;
		}

		//通常 / ソドマイトモードのトグル.
		if (toggleMode)
		{
			toggleMode.indexValue = (int)mode;
		}

		//次に挑戦するクエスト名.
		if (labelNextQuestName)
		{
			labelNextQuestName.text = nextQuestName;
		}

		//挑戦するクエストの報酬を設定.
		if (textureNextQuestReward)
		{
			// Reads nextStageReward's fields without a check, so a reward must exist whenever
			// either reward widget is assigned. The load coroutine joins the list that Init waits
			// on.
			Coroutine coroutine = AssetSupport.LoadTextureAsync(textureNextQuestReward, nextStageReward.AssetCategoryId, nextStageReward.AssetValue, nextStageReward.AssetNum, true, true);
			setupCoroutineList.Add(coroutine);
		}
		if (labelNextQuestReward)
		{
			labelNextQuestReward.text = AssetSupport.GetAssetNameAndNum(nextStageReward.AssetCategoryId, nextStageReward.AssetValue, nextStageReward.AssetNum);
		}

		//次に獲得するステージ.
		if (labelNextRewardStage)
		{
			// Example: nextRewardStage 3 gives the reward text for clearing stage 3.
			labelNextRewardStage.text = string.Format("ステージ{0}クリア報酬", nextRewardStage);
		}

		//ロイヤルソドマイトの文言.
        if (labelExtraStageText != null)
        {
		    labelExtraStageText.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_TOP_EXTRA");
        }

		//ソドマイトの回数.
		if (labelExtraLoopNum)
		{
			labelExtraLoopNum.text = UIAvalonWar.ExtraLoopNumString;
		}

		//ドラッグの表示切り替え.
		if (toggleDragDrawer)
		{
			// Reset to off on every setup, so the flip in OnCompleteDrag starts from false.
			toggleDragDrawer.booleanValue = false;
		}
        
        //期間中なら表示.
		if (UIAvalonWar.IsEventOpen)
		{
			//解放P・聖水の数.
			setupCoroutineList.AddRange(UIAvalonWar.SetUIPointInfo(labelAvalonWarPoint, avalonWarPoint, labelRestPoint, restPoint, 
			                                             textureNextPointReward, labelNextPointReward, nextPointReward));
			// While the event is open, the in-event labels, rest points and reward widgets are
			// filled.
			setupCoroutineList.AddRange(UIAvalonWar.SetUIHolyWaterInfo(textureHolyWaterPay, textureHolyWaterFree, labelHolyWaterNum, holyWaterNum));
		}
		else
		{
			//解放P・聖水の数.
			setupCoroutineList.AddRange(UIAvalonWar.SetUIPointInfo(labelAvalonWarPointEnd, avalonWarPoint, null, 0, null, null, null));
			// After the event, only the end labels receive the point and holy water counts; null
			// and 0 are passed for the rest-point, reward and texture slots.
			setupCoroutineList.AddRange(UIAvalonWar.SetUIHolyWaterInfo(null, null, labelHolyWaterNumEnd, holyWaterNum));
			if (labelSimpleEndNoah)
			{
				labelSimpleEndNoah.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_TOP_END_NOAH");
			}
			if (labelSimpleEndHolyWater)
			{
				labelSimpleEndHolyWater.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_TOP_END_HOLY_WATER");
			}
			if (labelSimpleEndQuest)
			{
				labelSimpleEndQuest.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_TOP_END_QUEST");
			}
		}
    }
    
	/// <summary>
	/// イベント終了時の処理を行なう
	/// </summary>
	private void ProcUIEventEnd()
    {
        // Only the server time is refetched before SetupParam and SetupUI rebuild the screen from
        // UIAvalonWar. On error eventExecEnd stays set, so the next tap shows the message again.
        APIRequestSystemGetTime reqApi = new APIRequestSystemGetTime();
        APIAgent.Instance.Access<uTime>(reqApi, (res) =>
        {
            SetupParam();
            SetupUI();
        
            eventExecEnd = false;
        },
        (apierror) => { });
    }

	/// <summary>
	/// 画面はじめっから出る時の処理.
	/// </summary>
	protected override void OnFocusIn()
	{
		// Re-reads the current count from UIAvalonWar; only the in-event label is refreshed, not
		// labelHolyWaterNumEnd.
		base.OnFocusIn();

		//聖水注入.
        UISupporter.UI.SetLabelFormat(labelHolyWaterNum, UIAvalonWar.HolyWaterNum);
	}

	/// <summary>
	/// 円卓マーク画像をアタップしたとき.
	/// </summary>
	private void OnClick_RaidBanner()
	{
		UIDialogWebView.ShowDialog("RARE_RAID_BANNER");
	}

	/// <summary>
	/// 聖水の購入ボタンを押した時.
	/// </summary>
    private void OnClick_HolyWaterPay()
    {
        UIAvalonWar.OnClick_HolyWaterPay();
    }

    /// <summary>
	/// 挑戦するボタンを押された時の処理.
	/// </summary>
    private void OnClick_GoToQuestTop()
    {
        // The flag stays false until the countdown finishes, so until then the button always opens
        // the quest screen.
        if( !eventExecEnd)
        {
			//本イベントの挑戦トップへ遷移します.
			RsGUIManager.ReqScreen<UIScreenAvalonWarQuestTop>("AvalonWar/UIScreenAvalonWarQuestTop");
        }
        else
        {
            // ProcUIEventEnd runs only from the message's callback.
            UISupporter.ReqValidateMsg("EVENT_END", () =>
            {
                ProcUIEventEnd();
            });
        }
    }

    /// <summary>
    /// クエストリストが押された時の処理.
    /// </summary>
    private void OnClick_QuestList()
    {
        // The barrier is shown first; EndTakeName is cleared only when ReqDialog returns a
        // non-null dialog.
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront );
        if (RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect", true) != null)
        {
            RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
        }
    }

	/// <summary>
	/// 円卓ガチャの文字をタップしたとき.
	/// </summary>
    void OnClick_AvalonWarGachaTop()
    {
        UISupporter.OnClick_ToAvalonWarGachaTop();
    }

	/// <summary>
	/// 円卓ボタンをタップ.
	/// </summary>
	void OnClick_Reward()
	{
		UIDialogWebView.ShowDialog("AVALON_WAR_TOP_REWARD");
	}

	/// <summary>
	/// ヘルポタップしたとき.
	/// </summary>
	void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("AVALON_WAR_TOP_HELP");
	}

	/// <summary>
	/// オープンニング.
	/// </summary>
	void OnClick_Op()
	{
	    List<int> list = new List<int>();
        // A fixed movie id is used, and with a null callback no watch request is sent, unlike the
        // pending movie in Init.
        list.Add(100001);
        RsSingleton<UISupporter>.Instance.PlayOp(list, "AvalonWar/UIScreenAvalonWarTop", null);
	}

	/// <summary>
	/// メニューを出していきます.
	/// </summary>
	void OnClick_EventMenu()
	{
		if (dragDrawer)
		{
			// Opening only sets Opened; toggleDragDrawer changes in OnCompleteDrag.
			dragDrawer.Opened = true;
		}
	}

	/// <summary>
	/// ドラッグが終了したときに呼ばれます.
	/// </summary>
	public void OnCompleteDrag()
	{
		if (toggleDragDrawer)
		{
			// Flips on every completed drag, starting from the false value set in SetupUI.
			toggleDragDrawer.booleanValue = !toggleDragDrawer.booleanValue;
		}
	}
	
	/// <summary>
	/// メニュー画面を閉じます.
	/// </summary>
	public void OnClick_CloseEventMenu()
	{
		if (dragDrawer)
		{
			dragDrawer.Opened = false;
		}
	}
}
