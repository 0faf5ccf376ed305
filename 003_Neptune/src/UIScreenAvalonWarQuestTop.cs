/*
 * Fills the AvalonWar quest screen from values cached on UIAvalonWar. Init plays the top BGM,
 * copies those values into fields (SetupParam), pushes them into labels, toggles and bars (SetupUI
 * with its normal and extra parts), and requests the marquee text (SetupAPI). Each step that
 * returns coroutines adds them to setupCoroutineList, and Init waits on all of them before looking
 * for a pending movie. Tapping the quest button fills masterDataManager.questWork from the current
 * quest and area and then starts an AVALON_WAR quest through BattleManager. Both the normal and
 * the extra widgets are filled every time; toggleMode only receives the mode as an index.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 円卓演習トップ.
/// </summary>
public class UIScreenAvalonWarQuestTop : UIScreen
{
	/// <summary>遷移モード.</summary>
	private enum MODE
	{
		/// <summary>.</summary>
		MODE_NORMAL,
		/// <summary>.</summary>
		MODE_EXTRA,
	};

	//footerパネル (ここでStatusを持っています).
	[SerializeField] private UIPanel panelFooter;
	/// <summary>プレイヤーステータス/ランク インスペクタで設定.</summary>
	[SerializeField] private UIPartsStatusRank Status_Rank = null;
	/// <summary> ノーマル・エクストラ切り替えボタン.</summary>
	[SerializeField] private UICompositeToggle toggleMode;
	/// <summary>流れるマーキー.</summary>
	[SerializeField] private UIScrollStringFont marquee;

    [SerializeField]
    [Header("解放P情報")]
	private UILabel labelAvalonWarPoint;    //円卓P.
	[SerializeField] private UITexture textureNextPointReward;	//次の円卓獲得報酬（アイコン画像）.
	[SerializeField]	private UILabel labelNextPointReward;	//次の円卓獲得報酬.
	[SerializeField]	private UILabel labelRestPoint;			//解放に必要なP.

    [SerializeField]
    [Header("聖水情報")]
	private UILabel labelHolyWaterNum;	//ロイヤルプライベートポイント.
	// 聖水.
	[SerializeField] private UITexture textureHolyWaterPay;
	[SerializeField] private UITexture textureHolyWaterFree;
	
    [SerializeField]
    [Header("ノーマルステージ")]
    private UICompositeToggle toggleNowStageTriangle;

    [SerializeField] private UICompositeToggle toggleNowQuest;  //現在のクエスト優先度.
    [SerializeField] private UICompositeToggle toggleNowStage;  //現在のステージ優先度.
    [SerializeField] private List<UICompositeToggle> toggleActiveQuestList;   //クエストトグルリスト.
    [SerializeField] private List<UICompositeToggle> toggleActiveStageList;   //ステージトグルリスト.
    [SerializeField] private UILabel labelNormalQuestProgress;  //ノーマル進行度.
    [SerializeField] private UILabel labelNormalQuestName;      //ノーマルクエスト名.
	[SerializeField]	private UILabel labelStageReward;		//ステージ報酬.
	[SerializeField]	private UIBar barNormalQuest;			//ノーマル進行度.

    [SerializeField]
    [Header("エクストラステージ")]
	private UILabel labelExtraQuestProgress;	//ロイヤルソドマイト進行度.
	[SerializeField]	private UILabel labelExtraLoopNum;		//ソドマイト回数.
    [SerializeField]	private UIBar barExtraQuest;			//エクストラ進行度.

    //モード.
    private MODE mode;
    //円卓ポイント.
    private int avalonWarPoint;
    //次の円卓報酬までに必要なポイント.
    private int restPoint;
    //次の円卓報酬.
    private uRewardListData nextPointReward;
    //聖水の数.
    private int holyWaterNum;
    //ノーマル進捗.
    private int nowQuestProgress;
    //ステージ優先度.
    private int nowStagePriority;
    //クエスト優先度.
    private int nowQuestPriority;
    //ノーマル進行度.
    private string nowQuestName;
    //次のステージ報酬.
    private uRewardListData nextStageReward;
    //パラメータ設定のコルーチン.
    private List<Coroutine> setupCoroutineList;
    
	/// <summary>
	/// 動画再生完了時のcallback.
	/// </summary>
	/// <returns>コルーチン.</returns>
	private Coroutine CallbackWatchMovie()
	{
		// The movie id is read again from UIAvalonWar when the callback runs, not captured when
		// playback starts.
		APIRequestAvalonWarMovieWatch reqApi = new APIRequestAvalonWarMovieWatch ();
		reqApi.worldMovieId = UIAvalonWar.MovieId;

		// AccessHidden gets empty success and error handlers, so the response is ignored and only
		// the returned coroutine reaches the caller.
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

		// The list must exist before SetupUI and SetupAPI run, because both append their
		// coroutines to it.
		setupCoroutineList = new List<Coroutine>();

		// SetupParam must run before SetupUI, which reads the fields it copies along with a few
		// values taken straight from UIAvalonWar.
		SetupParam ();
		SetupUI ();
        SetupAPI();
		// Keeps Init from finishing until every coroutine collected by SetupUI and SetupAPI has
		// completed.
		foreach(Coroutine elm in setupCoroutineList)
		{
			yield return elm;
		}
	
		// 動画がある場合は再生する.
		int movieId = UIAvalonWar.MovieId;
		// A pending movie is checked only after the screen has been filled; an id of 0 or less
		// means there is none.
		if (movieId > 0)
		{
	        List<int> list = new List<int>();
			list.Add (movieId);

	        // The id goes in as a one-element list, together with the top screen's path and
	        // CallbackWatchMovie as the completion callback.
	        RsSingleton<UISupporter>.Instance.PlayOp(list, "AvalonWar/UIScreenAvalonWarTop", CallbackWatchMovie);
	        // Init then reports InitFailed and stops here instead of ending normally.
	        InitFailed();
	        yield break;
		}
    }

    /// <summary>画面表示されるときに実行する.</summary>
    protected override void OnShown()
    {
        marquee.ReStart();
    }

    /// <summary>
    /// 画面はじめっから出る時の処理.
    /// </summary>
    protected override void OnFocusIn()
    {
        // Reads UIAvalonWar.HolyWaterNum again instead of the holyWaterNum copied in SetupParam,
        // so the label shows the current count each time focus returns.
        base.OnFocusIn();

        //聖水注入.
        UISupporter.UI.SetLabelFormat(labelHolyWaterNum, UIAvalonWar.HolyWaterNum);
    }

    /// <summary>
    /// API準備.
    /// 必要な情報を集めてここにセットして下さい.
    /// </summary>
    private void SetupAPI()
    {
        // The list holds only the marquee request, with its category set to AVALON_WAR.
        List<APIRequestBase> apiRequestList = new List<APIRequestBase>();

        //ユーザーマーキー情報取得.
        APIRequestUserMarquee reqUserMarquee = new APIRequestUserMarquee();
        reqUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.AVALON_WAR);
        apiRequestList.Add(reqUserMarquee);
        
		// On success the text list comes from masterDataManager.Instance.UserMarquee, not from the
		// response argument. The Unity null check on marquee skips this when the widget is missing
		// or destroyed, and errors are ignored.
		Coroutine coroutine = APIAgent.Instance.Access<APIResponseUserMarquee>(apiRequestList,
			(x) =>
            {
				if(marquee)
				{
	                //情報を設定.
	                marquee.SetTextList( masterDataManager.Instance.UserMarquee.MarqueeTextList );
				}
            },
            (apierror) => { });
		// Added so that Init also waits for the marquee text.
		setupCoroutineList.Add(coroutine);
    }

    /// <summary>
    /// パラメータを設定します.
    /// </summary>
    private void SetupParam()
    {
        // With MODE_NORMAL = 0 and MODE_EXTRA = 1 in this class, IsExtra true gives toggle index
        // 1. The top screen declares the same names in the opposite order.
        mode = UIAvalonWar.IsExtra ? MODE.MODE_EXTRA : MODE.MODE_NORMAL;
        avalonWarPoint = UIAvalonWar.AvalonWarPoint;
        restPoint = UIAvalonWar.RestPoint;
        holyWaterNum = UIAvalonWar.HolyWaterNum;
        nextPointReward = UIAvalonWar.NextPointReward;
        nextStageReward = UIAvalonWar.NextStageReward;
        nowQuestProgress = UIAvalonWar.NowQuestProgress;
        nowStagePriority = UIAvalonWar.NowStagePriority;
        nowQuestPriority = UIAvalonWar.NowQuestPriority;
        nowQuestName = UIAvalonWar.NowQuestName;
    }

    /// <summary>
    /// UIを設定します.
    /// </summary>
    private void SetupUI()
    {
		UIAvalonWar.SetUIFooter (panelFooter);

        //プレイヤーステータス(戦士数や光結晶の数)-----------------------------
        if (Status_Rank != null)
        {
            this.Status_Rank.UpdateStatusRank();

        }

        //解放P・聖水の数.
        setupCoroutineList.AddRange(UIAvalonWar.SetUIPointInfo(labelAvalonWarPoint, avalonWarPoint, labelRestPoint, restPoint, 
                                                     textureNextPointReward, labelNextPointReward, nextPointReward));
        // Both helpers return collections of coroutines, which are appended so Init can wait for
        // them.
        setupCoroutineList.AddRange(UIAvalonWar.SetUIHolyWaterInfo(textureHolyWaterPay, textureHolyWaterFree, labelHolyWaterNum, holyWaterNum));
		
		// 遷移モード.
		if (toggleMode)
		{
			// The enum is cast to int, so its declaration order decides which toggle state shows;
			// for example, extra mode sets index 1.
			toggleMode.indexValue = (int)mode;
		}

        //ノーマルステージの設定.
        SetupUI_QuestNormal();
        
        //エクストラステージの設定.
        SetupUI_QuestExtra();
    }

    /// <summary>
    /// ノーマルステージをUIに適応.
    /// </summary>
    private void SetupUI_QuestNormal()
    {
        if (labelNormalQuestProgress)
        {
            labelNormalQuestProgress.text = nowQuestProgress.ToString();
        }
        
        //進行度.
        if (toggleNowStageTriangle)
        {
            // Priority is one-based while toggle indices start at 0, so stage priority 1 selects
            // index 0.
            toggleNowStageTriangle.indexValue = nowStagePriority - 1;
        }
        
        //優先度.
        if (toggleActiveQuestList != null)
        {
            // Example: for nowQuestPriority 3, priority is 2, so toggleNowQuest gets index 2, list
            // entries 0 and 1 turn off and entries from 2 onward turn on.
            int priority = nowQuestPriority - 1;	//表示用に-1しています.
            
            if (toggleNowQuest)
            {
                toggleNowQuest.indexValue = priority;
            }
            
            // 優先度以上のクエストトグルをONにする.
            for (int i = 0; i < toggleActiveQuestList.Count; i++)
            {
                UICompositeToggle target = toggleActiveQuestList[i];
                target.booleanValue = i >= priority;
            }
        }
        
        //ステージ優先度.
        if (toggleActiveStageList != null)
        {
            // Same rule as for quests, driven by nowStagePriority. A priority of 0 gives -1, so
            // every stage toggle turns on.
            int priority = nowStagePriority - 1;    //表示用に-1しています.
            
            if (toggleNowStage)
            {
                toggleNowStage.indexValue = priority;
            }
            
            // 優先度以上のステージトグルをONにする.
            for (int i = 0; i < toggleActiveStageList.Count; i++)
            {
                UICompositeToggle target = toggleActiveStageList[i];
                target.booleanValue = i >= priority;
            }
        }

        //ノーマル進行度.
        if (labelNormalQuestName)
        {
            labelNormalQuestName.text = nowQuestName;
        }

        //ステージ報酬.
        if (labelStageReward)
        {
            // Reads category, value and count from nextStageReward without a null check, so a
            // stage reward is required whenever this label is assigned.
            labelStageReward.text = AssetSupport.GetAssetNameAndNum(	nextStageReward.AssetCategoryId, nextStageReward.AssetValue, nextStageReward.AssetNum);
        }
        if (barNormalQuest)
        {
            // The bar spans 0 to 100 and takes nowQuestProgress as is, so progress is read as a
            // percentage; for example, 45 fills 45 of 100.
            barNormalQuest.ValueMin = 0.0f;
            barNormalQuest.ValueMax = 100.0f;
            barNormalQuest.Value = nowQuestProgress;
        }
    }

    /// <summary>
    /// エクストラステージをUIに適応.
    /// </summary>
    private void SetupUI_QuestExtra()
    {
        if (labelExtraQuestProgress)
        {
            // The extra view shows the same nowQuestProgress as the normal view; there is no
            // separate extra progress value.
            labelExtraQuestProgress.text = nowQuestProgress.ToString();
        }

        if (labelExtraLoopNum)
        {
            // The loop count text comes straight from UIAvalonWar, not from a field copied in
            // SetupParam.
            labelExtraLoopNum.text = UIAvalonWar.ExtraLoopNumString;
        }

        if (barExtraQuest)
        {
            // Same 0 to 100 scale as the normal bar, fed by the same progress value.
            barExtraQuest.ValueMin = 0.0f;
            barExtraQuest.ValueMax = 100.0f;
            barExtraQuest.Value = nowQuestProgress;
        }
    }

    /// <summary>
    /// クエストボタンを押したときの処理.
    /// </summary>
    private void OnClick_Quest()
    {
        //スタミナが足りない場合の処理.
        UIQuest.GotoQuest(UIAvalonWar.CurrentQuest.needAp, OnGotoQuest);
    }

    /// <summary>
    /// 挑戦するをタップしたときの挙動.
    /// </summary>
    private void OnGotoQuest()
    {
        //挑戦データの設定.
        SetupQuestData();
        // SetupQuestData must fill questWork before this call. The quest start is still requested
        // even when SetupQuestData returns early.
        RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.AVALON_WAR, false);
    }

    /// <summary>
    /// 編成に行く前に挑戦できるクエストの情報を入れておくデータです.
    /// </summary>
    private void SetupQuestData()
    {
        // Each null check returns early. With no work object or no quest nothing is written; with
        // no area the quest fields are set but the area fields keep their old values.
        QuestWork workUI = masterDataManager.questWork;
        if (workUI == null)
        {
            return;
        }

        //クエスト情報.
        uQuestListData quest = UIAvalonWar.CurrentQuest;
        if (quest == null)
        {
            return;
        }
        workUI.SelectQuestId = quest.worldQuestId;
        workUI.SelectQuestName = quest.name;
        workUI.SelectQuestBaseBG = quest.displayData6;
        workUI.SelectQuest3DBG = quest.displayData7;
        workUI.SelectQuest2DBG = quest.displayData8;
        workUI.SelectMissionProgress = quest.progress;

        //エリア情報.
        uAreaListData area = UIAvalonWar.CurrentArea;
        if (area == null)
        {
            return;
        }
        workUI.SelectAreaData = area;
        workUI.SelectAreaName = area.name;
    }
    
	/// <summary>
	/// トップ画面に戻ります.
	/// </summary>
    private void OnClick_Top()
    {
		// Requests the top screen by its resource path.
		RsGUIManager.ReqScreen<UIScreenAvalonWarTop>("AvalonWar/UIScreenAvalonWarTop");
    }

    /// <summary>
    /// 聖水の購入ボタンを押した時.
    /// </summary>
    private void OnClick_HolyWaterPay()
    {
        // Purchase handling is shared with the top screen through UIAvalonWar.
        UIAvalonWar.OnClick_HolyWaterPay();
    }
}
