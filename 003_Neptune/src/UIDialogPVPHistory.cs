/*
 * Shows the player's battle-tower PvP history, one side at a time (attack or defence), in a table
 * view that loads more pages in the background. Init registers itself as the table's listener and
 * sets up background paging, then requests the first page. Both the success and error callbacks
 * start CreateList, which sets m_isInitialized, and Init waits on that flag before showing the
 * canvases and turning background loading on. Later pages arrive through AccessBackGround, which
 * merges them into the stored history and only swaps ListForTableView. The listener methods build
 * cells from ListForTableView and reuse pooled cell objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class UIDialogPVPHistory : UIDialog , UITableViewListener 
{
    [SerializeField]
    UIButtonTween buttonDefence;

#region History系の通信
	/// <summary>
	/// Null until the first request succeeds; GetHistory returns an empty list while it is null.
	/// </summary>
	uBattleTowerBattleHistory BattleTowerBattleHistory;
	
	/// <summary>
	/// Limit of the first request; the other three constants are only passed on to
	/// TableView.EnableBackGroundAccess in Init.
	/// </summary>
	private static readonly int HISTORY_FIRST = 200; 
	private static readonly int HISTORY_OFFSET_START_ACCESS_BG = 300; 
	private static readonly int HISTORY_ADD = 500; 

	private static readonly int HISTORY_MAX_OTHER_GUILD = 100000; 
	
	/// <summary>
	/// Fetches from offset 0 up to HISTORY_FIRST entries; the error callback also starts
	/// CreateList, so m_isInitialized is still set and Init's wait loop ends.
	/// </summary>
	private void Api_BattleTowerBattleHistory()
	{
        APIRequestBattleTowerBattleHistory apiReq = new APIRequestBattleTowerBattleHistory();
		apiReq.offset = 0;
		apiReq.limit = HISTORY_FIRST;
        APIAgent.Instance.Access<uBattleTowerBattleHistory>(apiReq,
		(uBattleTowerBattleHistory res) => { 
			// Reads the history kept by masterDataManager, not the res argument.
			BattleTowerBattleHistory = masterDataManager.Instance.BattleTowerBattleHistory;
            
            RsUtil.StartCoroutineSafe(this, CreateList(m_viewType));
		}, (APIError e) => {
			RsUtil.StartCoroutineSafe(this, CreateList(m_viewType));
        }); 
	}
	
	
	/// <summary>
	/// Page loader handed to the table view. On success it merges each side with
	/// TableView.RebuildListData, then reruns CreateList in reset-only mode so only
	/// ListForTableView is replaced and labels and scrollbar stay as they are. FinishAccessBg runs
	/// on both success and error, so the table view always learns the load has ended.
	/// </summary>
	private void AccessBackGround(int offset,int limit)
	{
        APIRequestBattleTowerBattleHistory apiReq = new APIRequestBattleTowerBattleHistory();
		apiReq.offset = offset;
		apiReq.limit = limit;
        APIAgent.Instance.AccessHiddenForever<uBattleTowerBattleHistory>(apiReq,
		                                                   (uBattleTowerBattleHistory res) => { 
			
			BattleTowerBattleHistory.attackHistory = TableView.RebuildListData<uBattleTowerBattle>(BattleTowerBattleHistory.attackHistory, res.attackHistory);
			BattleTowerBattleHistory.defenseHistory = TableView.RebuildListData<uBattleTowerBattle>(BattleTowerBattleHistory.defenseHistory, res.defenseHistory);
			RsUtil.StartCoroutineSafe(this, CreateList(m_viewType, true));
            TableView.FinishAccessBg();
		}, (APIError e) => {
			TableView.FinishAccessBg();
        });                             
	}
	
	/// <summary>
	/// Count callback for the table view; it reports the length of the list on screen, which holds
	/// only one side.
	/// </summary>
	public int GetNowListCount()
	{
		return ListForTableView.Count;
	}
#endregion
	
	[SerializeField]
    UIViewPvpUserSummary View_PvpUser;


    [SerializeField] UICanvasWidgetBase canvas;
    [SerializeField] UICanvasWidgetBase canvasFooter;
    [SerializeField] UICanvasWidgetBase canvasForScroll;
    [SerializeField] UICanvasScrollSlider canvasScroll;
    [SerializeField] UICompositeToggle toggleDefence;

    [SerializeField] UITableViewWrapper TableView;
    List<uBattleTowerBattle> ListForTableView;
    [SerializeField] UILabel Label_noData;
    [SerializeField] UILabel Label_Page;
    [SerializeField] UISprite Sprite_PageNext;
    [SerializeField] UISprite Sprite_PagePrev;
    [SerializeField] UILabel Label_AttackorDef;

    int m_CurrentPage;

	/// <summary>
	/// Runs the first load. Background access stays off until the first list is built, so paging
	/// cannot start before the data exists.
	/// </summary>
	protected override IEnumerator Init()
    {
		TableView.Listener = this;

        m_isInitialized = false;
        m_CurrentPage = 0;
        m_viewType = ViewType.Attack;

        var userData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		var rankUserData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerRankStatus;
   
        var currentRankData = masterDataManager.Instance.GetBattleTowerRankData(userData.rank);
		
		if (View_PvpUser)
        {
            View_PvpUser.ApplyParam(userData, rankUserData, masterDataManager.Instance.UserJobColosseum);
        }
		
		Label_noData.gameObject.SetActive(false);

		TableView.EnableBackGroundAccess(AccessBackGround,GetNowListCount,HISTORY_ADD,
		                                 HISTORY_OFFSET_START_ACCESS_BG, HISTORY_MAX_OTHER_GUILD);

        TableView.SetEnableBackGroundAccess(false);

        Api_BattleTowerBattleHistory();

        // Set at the end of CreateList, which the API callback starts on success or on error.
        while (!m_isInitialized)
        {
            yield return null;
        }

        canvas.CanvasIn();
        canvasFooter.CanvasIn();

        // Turned back on only after the first list exists.
        TableView.SetEnableBackGroundAccess(true);

        // The defence button stays disabled until CanvasInit has finished its fades.
        if (buttonDefence) UISupporter.SetEnableButtonTween(buttonDefence, false); 
    }
	
	protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Staggers the fade-ins: main canvas, footer 0.3 s later, scroll canvas 0.3 s after that. It
    /// waits for the scroll fade to finish before enabling the defence button.
    /// </summary>
    IEnumerator CanvasInit()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        yield return new WaitForSeconds(0.3f);
        RsUtil.StartCoroutineSafe(this, canvasFooter.FadeIn(false));
        yield return new WaitForSeconds(0.3f);

        yield return RsUtil.StartCoroutineSafe(this, canvasForScroll.FadeIn());

        if (buttonDefence) UISupporter.SetEnableButtonTween(buttonDefence, true); 
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, CanvasInit());
    }

    [SerializeField]
    ViewType m_viewType = ViewType.Attack;
    bool m_isInitialized = false;

    /// <summary>
    /// Rebuilds the table for one view type. With isOnlyResetListForTableView it only replaces the
    /// data the cells read and leaves m_isInitialized as it was.
    /// </summary>
    IEnumerator CreateList(ViewType _viewType, bool isOnlyResetListForTableView = false)
    {
        Label_noData.gameObject.SetActive(false);

        var history = GetHistory(_viewType);

        // Assigned before the early exit so that background refreshes also update what
        // CellForRowAtIndexPath reads.
        ListForTableView = history;

        if (isOnlyResetListForTableView) yield break;

        if (_viewType == ViewType.Attack) Label_AttackorDef.text = "攻撃";
        else if (_viewType == ViewType.Defence) Label_AttackorDef.text = "防御";
        else Label_AttackorDef.text = "全て";

        // Empty case: the no-data label fades in from alpha 0 over 0.1 s, both page arrows are
        // dimmed to half alpha and the page reads "1/1".
        if (history == null || history.Count == 0)
        {
            Label_noData.gameObject.SetActive(true);

            Label_noData.GetComponent<UIWidget>().alpha = 0.0f;
            TweenAlpha.Begin(Label_noData.gameObject, 0.1f, 1.0f);

            Sprite_PageNext.alpha = 0.5f;
            Sprite_PagePrev.alpha = 0.5f;
            Label_Page.text = "1/1";
        }

        yield return TableView.Rebuild();

        // スクロールバー初期化
        if (canvasForScroll)
        {
            canvasForScroll.ClearTargetList(0, false);

            var targetList = new List<UIWidget>();
            var tableWidgetList = TableView.GetWidgetList();
            // The break comes after the add, so up to six widgets become scroll targets (indices 0
            // through 5); with ten widgets, indices 0–5 are added and the loop stops.
            for (int i = 0; i < tableWidgetList.Count; i++)
            {
                targetList.Add(tableWidgetList[i]);

                const int TARGET_NUM = 5;
                if (i >= TARGET_NUM) break;
            }

            canvasForScroll.AddTargetList(0, targetList, null, null);
            canvasForScroll.CanvasIn();
        }

        // Ends Init's wait loop.
        m_isInitialized = true;
    }

	#region OnClick系
	
	#region Tab
	
	// タブ
	private void OnClick_Tab()
	{

	}
	#endregion
	
	private void OnClick_Notes()
	{
		UIDialogGuildRankingNotes d = RsGUIManager.ReqDialog<UIDialogGuildRankingNotes>("Guild/UIDialogGuildRankingNotes",true);
		d.NotesType = UIDialogGuildRankingNotes.eNotesType.COLLOSEUM_HISTORY;
	}

	private void OnClick_ChangeButton()
	{
        // Cycles through the views with MAX as the modulus: Attack (0) gives 1, Defence; Defence
        // (1) gives 2 % 2 = 0, Attack.
        m_viewType = (ViewType)(((int)m_viewType + 1) % (int)ViewType.MAX);
        RsUtil.StartCoroutineSafe(this, CreateList(m_viewType));
	}

    private void OnClick_ChangeDefence()
    {
        if(toggleDefence) toggleDefence.booleanValue = true;
        m_viewType = ViewType.Defence;
        RsUtil.StartCoroutineSafe(this, Hoge());
    }

    /// <summary>
    /// Rebuilds the list and fades in the scroll canvas between StartAutoPlay and FinishAutoPlay.
    /// Background access is off for that span so a page merge cannot interleave with the rebuild.
    /// </summary>
    private IEnumerator Hoge()
    {
        UISupporter.Instance.StartAutoPlay();

        TableView.SetEnableBackGroundAccess(false);
        yield return RsUtil.StartCoroutineSafe(this, CreateList(m_viewType));
        yield return RsUtil.StartCoroutineSafe(this, canvasForScroll.FadeIn());
        TableView.SetEnableBackGroundAccess(true);

        UISupporter.Instance.FinishAutoPlay();  
    }

    private void OnClick_ChangeAttack()
    {
        if (toggleDefence) toggleDefence.booleanValue = false;
        m_viewType = ViewType.Attack;
        RsUtil.StartCoroutineSafe(this, Hoge());
    }

    /// <summary>
    /// Returns a new list on every call. Each entry is tagged with its side first, because
    /// CellForRowAtIndexPath copies IsAttackHistory to the cell. The list is sorted newest first by
    /// negating the createTime comparison.
    /// </summary>
    List<uBattleTowerBattle> GetHistory(ViewType _viewType)
    {
        var history = BattleTowerBattleHistory;

        var list = new List<uBattleTowerBattle>();

        if (history == null) return list;

        if (history.attackHistory != null) history.attackHistory.ForEach((x) => { x.IsAttackHistory = true; });
        if (history.defenseHistory != null) history.defenseHistory.ForEach((x) => { x.IsAttackHistory = false; });

        switch (_viewType)
        {
            case ViewType.Attack: if (history.attackHistory != null) list.AddRange(history.attackHistory); break;
            case ViewType.Defence: if (history.defenseHistory != null) list.AddRange(history.defenseHistory); break;
            // Reached for MAX; the list is then empty.
            default: LogHelper.LogWarning("Invalid ViewType!"); break;
        }

        // If any createTime fails to parse, the exception is logged and the list is returned in
        // whatever order the sort left it.
        try
        {
            list.Sort((x, y) =>
            {
                DateTime xTime = DateTime.Parse(x.createTime);
                DateTime yTime = DateTime.Parse(y.createTime);
                return -xTime.CompareTo(yTime);
            });
        }
        catch(Exception e)
        {
            LogHelper.LogWarning(e.ToString());
        }
   
        return list;
    }
	#endregion

    /// <summary>
    /// View切り替え
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// 攻撃
        /// </summary>
        Attack,

        /// <summary>
        /// 防御
        /// </summary>
        Defence,

        /// <summary>
        /// Number of real views, used as the modulus in OnClick_ChangeButton; it is not a view of
        /// its own.
        /// </summary>
        MAX
    }

    #region UITableViewListener
    public int NumberOfCell()
    {
        return ListForTableView.Count;
    }
    
    /// <summary>
    /// Returns null for an index outside the list or before any list is set. Otherwise it
    /// reactivates a pooled cell or creates a new one, then names it by index, sets its side and
    /// boots it with the entry. The cell fades in from alpha 0 over 0.1 s.
    /// </summary>
    public GameObject CellForRowAtIndexPath(int index)
    {
        if (ListForTableView == null) return null;
        if (ListForTableView.Count <= index) return null;
        if (index < 0) return null;

        UIPartsPVPHistoryItemCntx itemBuilder = null;

        if (TableView.HasPooledObj()) // プールがある場合
        {
            GameObject objCellItem = TableView.GetPooledObj() as GameObject;
            objCellItem.SetActive(true);
            itemBuilder = objCellItem.GetComponent<UIPartsPVPHistoryItemCntx>();
        }
        else
        {
            itemBuilder = RsGUIManager.CreateUI<UIPartsPVPHistoryItemCntx>(
                  "UIPartsPVPHistoryItemCntx"
                , null
                , true);
        }

        itemBuilder.name = "UIPartsPVPHistoryItem" + index;

        var list = ListForTableView;

        itemBuilder.isAttackHistory = list[index].IsAttackHistory;

        itemBuilder.Boot(list[index]);

        itemBuilder.GetComponent<UIWidget>().alpha = 0.0f;

        TweenAlpha.Begin(itemBuilder.gameObject, 0.1f, 1.0f);

        return itemBuilder.gameObject;
    }
    
    /// <summary>
    /// Returns removed cells to the pool that CellForRowAtIndexPath draws from.
    /// </summary>
    public void CellRemove(int index, GameObject obj)
    {
		TableView.AddObjToPool(obj);
    }
    #endregion
}
