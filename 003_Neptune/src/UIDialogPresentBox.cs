/*
 * Runs a paged present box dialog: it fetches prizes from the server in pages of 200 for the
 * selected tab, shows them through a recycling table view, and sends single, loaded-list or
 * tab-wide receive requests. Init batches a config constant, the first page and the total count,
 * parses the highlight table into specialDic and enables background paging. cbSuccessForPrizeList
 * then rebuilds ListForTableView from masterDataManager.Instance.PrizeList and refreshes the
 * table, which pulls rows back through NumberOfCell and CellForRowAtIndexPath. Server results land
 * in masterDataManager.Instance, which most callbacks read instead of their own arguments.
 * ReceiveFlg keeps receive requests from overlapping, and m_isCompRootAnim makes the list fade
 * wait for the root canvas fade that OnShown starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIDialogPresentBox : UIDialog, UITableViewListener
{
    /// <summary>
    /// Values start at 1 so TabChange can map a zero-based tab index by adding one: 0 gives ETC, 1
    /// gives ATTACK and 2 gives ALL. ATTACK selects cards and ETC selects other items, both in the
    /// list request and in the bulk receive type.
    /// </summary>
    public enum SelectType : int
    {
        ETC = 1,
        ATTACK,
        ALL
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UICanvasWidgetBase canvas3;

    [SerializeField]
    private UITableViewWrapper TableView;
    [SerializeField]
    private UIWidget TableViewWidget;

    [SerializeField]
    private UIPartsPresent PartsPrefab;

    [SerializeField]
    private UITable table;

    private List<uPrizeListData> _ListForTableView;
    /// <summary>
    /// Rows behind the table view, read by NumberOfCell and CellForRowAtIndexPath. Full reloads and
    /// tab changes set it to null before RebuildPrizeList, so TableView.RebuildListData then
    /// receives no previous list.
    /// </summary>
    private List<uPrizeListData> ListForTableView
    {
        get {
            return _ListForTableView;
        }
        set {
            _ListForTableView = value;
            int count = _ListForTableView != null ? _ListForTableView.Count : 0;
        }
    }

    [SerializeField]
    private UIScrollView scroll;

    [SerializeField]
    private UILabel labelNoData;

    [SerializeField]
    private UICompositeToggle ToggleBtnAllRecive;

    [SerializeField]
    private UICompositeToggle ToggleBtnReciveChecked;

    [SerializeField]
    private UICompositeToggle ToggleBtnAllChecked;

    [SerializeField]
    private UICompositeToggle ToggleTab;

    [SerializeField]
    private UILabel UnGetNum;

    [SerializeField]
    private GameObject objCollider;

	[SerializeField]
	private GameObject DUMMYDATA;

    [SerializeField]
    private UILabel labelForDebug;

    private List<UIPartsPresent> presentList = new List<UIPartsPresent>();

	private List<UIPartsPresent> EnableList = new List<UIPartsPresent>();

	private List<string> msgStrList = new List<string>();

    /// <summary> 選択しているタブのタイプ </summary>
    private SelectType selectType = SelectType.ALL;

    /// <summary>
    /// ゼニーです
    /// </summary>
    private List<int> manaList = new List<int>();

    [SerializeField]
    private UIScrollStringFont marquee;

    // ---------------------------------------------------

    private static readonly int MAX_LIST_DATA_NUM = 100000;

    private static readonly int ADD_LIST_FOR_ACCESS_NUM = 1000;

    /// <summary>
    /// Page size: each prize-list request asks for at most this many entries from its offset, and
    /// the same number goes to EnableBackGroundAccess as the paging step.
    /// </summary>
    private static readonly int ADD_OFFSET_NUM = 200;

    private static readonly int DISP_LIST_NUM = 1000;

    /// <summary>
    /// While false, OnUpdate hides objBarrier every frame. Any tab click, receive button, back
    /// button or list rebuild sets it true, and nothing in this class sets it back.
    /// </summary>
    private bool barrier_cancel_stop = false; // trueならstop

    /// <summary>
    /// Set when a receive request starts and checked first by all three receive handlers, so a
    /// second tap is ignored. Errors, bulk success, closing an overflow dialog and ReloadPresentBox
    /// clear it. When a single receive shows the confirm dialog, the flag stays set, and in this
    /// class only ReloadPresentBox clears it on that path.
    /// </summary>
    private bool ReceiveFlg = false; // 受け取りを行っている場合はtrue

    private List<UIWidget> m_targetList = new List<UIWidget>();

    /// <summary>
    /// Set by OnReload after a child dialog closes, and handed to RsGUIManager.BackDialog when this
    /// dialog is left.
    /// </summary>
    private bool bReload = false;

    /// <summary>
    /// Number of entries copied by the last RebuildPrizeList. A zero here together with an empty
    /// ListForTableView brings up the no-data message.
    /// </summary>
    private int currentDispNum = 0;

    private System.Action EndCoroutine;

    /// <summary>
    /// Becomes true after the first completed list load. From then on cbErrorForPrizeList no longer
    /// calls InitFailed, so only a failure before that point aborts the dialog.
    /// </summary>
    private bool isAccess = false;

    private bool is_all_get = false;

    private int single_present_assetValue = 0;

    private masterDataManager.eAssetCategory single_present_assetCategory = 0;

    private GameObject objBarrier = null;

    /// <summary>
    /// Maps an asset category id to the asset values whose cells are marked special. Init builds it
    /// from the presentboxgrow constant, and it stays null when that constant is missing or empty,
    /// in which case no cell is special.
    /// </summary>
    private Dictionary<int, List<int>> specialDic;

    [SerializeField]
    GameObject objMypage;

    [SerializeField]
    GameObject objMypage3Dmodel;

    [SerializeField]
    GameObject objEffect;

    // お知らせ表示につかう現在のゼニーです
    int manaBefore = 0;

    /// <summary>
    /// False until StartCanvasAnim finishes the root canvas fade. co_ReloadListItem polls it so the
    /// list canvas never fades in ahead of the root, and Init resets it to false.
    /// </summary>
    private bool m_isCompRootAnim = false;


    // ----------------------------------------------------------------------

    private uPrizeListData m_prizeData = null;

    // カードを受け取ったか
    private bool m_isReceiveCard = false;

    // カードを分解したか
    private bool m_isDecompoCard = false;

    // ----------------------------------------------------------------------

    private bool isNeedUpdateListForTableView = false;
    
    /// <summary>
    /// 前回のオフセット値
    /// ＊サーバーから取得したIDと取得したオフセット値が異なるためこのクラスで保持
    /// </summary>
    private int prevOffsetPrizeList = 0;

    /// <summary>
    /// 今回のオフセット値
    /// ＊サーバーから取得したIDと取得したオフセット値が異なるためこのクラスで保持
    /// </summary>
    private int nowOffsetPrizeList = 0;

    /// <summary>
    /// Number of non-received IDs reported by the last single receive result.
    /// </summary>
    private int _non_receved_counter = 0;

    private List<int> nowIndexList = new List<int>();

    /// <summary>
    /// Receive IDs of the most recent receive request. They are copied before the request is sent,
    /// or taken from the response in the displayed-all case, and ReloadPresentBox removes these
    /// rows from ListForTableView.
    /// </summary>
    private List<int> disableTmpList = new List<int>();

    // シーン開始処理
    protected override void OnStart()
    {
        base.OnStart();

        // IsEnableLabelForDebug returns a constant false, so this always takes the else branch,
        // and the debug label starts empty and hidden.
        if (IsEnableLabelForDebug())
        {
            labelForDebug.gameObject.SetActive(true);
        }
        else
        {
            labelForDebug.text = string.Empty;
            labelForDebug.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Single switch for the debug overlay. While it returns false, SetupDebugLabel returns at once
    /// and the cell hooks never refresh the label.
    /// </summary>
    private bool IsEnableLabelForDebug()
    {
        return false;
    }

    /// <summary>
    /// Writes the loaded row count, the table's Min-Max range and the server's total count into
    /// labelForDebug. It returns early when the overlay is off or the list or table is missing.
    /// </summary>
    private void SetupDebugLabel()
    {
        if (!IsEnableLabelForDebug() || ListForTableView == null || TableView == null)
        {
            return;
        }

        // 読み込んでいるリストの件数
        int count = ListForTableView.Count;

        // テーブルがセットアップしている上限値
        int offset = TableView.nowOffsetBg;

        // プレゼントの総数
        int allList = masterDataManager.Instance.PrizeGetNum.prizeNum;

        // ラベルに出力するテキストを作成
        string text = "count : " + count;                                   // 読み込んでいるリストの件数
        text += "\nrange : " + TableView.Min + " - " + TableView.Max;        // テーブルのセットアップ上限
        text += "\n" + "total : " + allList;                                // 総件数

        labelForDebug.text = text;
    }

    /// <summary>
    /// Handed to EnableBackGroundAccess as a delegate so the table view can ask how many rows are
    /// loaded. A null list counts as zero, which is the state right after a tab change or a full
    /// reload.
    /// </summary>
    private int GetNowListCount()
    {
        if (ListForTableView == null)
        {
            return 0;
        }

        return ListForTableView.Count;
    }

    // 初期化処理
    protected override IEnumerator Init()
    {
        // The listener must be set before any Rebuild, since the table view calls NumberOfCell and
        // CellForRowAtIndexPath on it.
        TableView.Listener = this;

        // 常に持っておくプレハブの読み込み
        RsGUIManager.PoolPrefabUI<UIPartsPresent>("Others/UIPartsPresent");

        // The connecting indicator is forced on and the loading dialog suppressed for the initial
        // batch. Both are restored once the batch and the background paging setup are done.
        APIAgent.Instance.ForceShowConnectingIndicator();
        APIAgent.Instance.ShowLoadingDialog = false;	// コネクティング消す

        // The shared my-page character and its aura effect are looked up by name and hidden while
        // the box is open. OnClick_BackButton shows the character again but keeps the effect
        // inactive.
        objMypage3Dmodel = GameObject.Find("Take_Top");
        if (objMypage3Dmodel != null)
        {
            objEffect = GameObject.Find("AnimatorCommon_Aura(Clone)");
            if (objEffect != null)
            {
                objEffect.SetActive(false);
            }

            objMypage3Dmodel.SetActive(false);       // 共通キャラ消す
        }

        // ゼニーの取得です
        manaBefore = masterDataManager.Instance.UserStatus.playerInfo.gamemoney;

        // The marquee keeps its existing text when no message exists for this key.
        SimpleMessageData data =masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_PRESENT_BOX");
        if( data != null )
        {
            marquee.text = data.Message;
        }

        string _data = string.Empty;

        // One batched access fetches the presentboxgrow constant, the first page at offset 0 for
        // the current tab, and the total count. The success callback reads the constant from
        // masterDataManager.Instance rather than from res, and the empty error handler lets Init
        // continue either way.
        var requestList = new List<APIRequestBase>();
        var request = new APIRequestDatabaseUnityConst();
        request.unityKey = "presentboxgrow";
        requestList.Add(request);
        requestList.Add(GetRequestPrizeList(0));
        requestList.Add(new APIRequestPrizeGetNum ());
        yield return APIAgent.Instance.Access<uDataBaseUnityConst>(requestList, (uDataBaseUnityConst res) =>
        {
            if (masterDataManager.Instance.DataBaseUnityConst != null && masterDataManager.Instance.DataBaseUnityConst.presentboxgrow != null
                && !string .IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.presentboxgrow.unityValue))
            {
                _data = masterDataManager.Instance.DataBaseUnityConst.presentboxgrow.unityValue;

                // The value is a comma-separated list. Each entry containing an underscore adds
                // the text from index 2 onward under the number before the underscore, so
                // 3_105,3_200,4_7 yields {3: [105, 200], 4: [7]}. Entries without an underscore
                // are skipped, and a non-numeric part makes Int32.Parse throw.
                string[] strs = _data.Split(',');
                specialDic = new Dictionary<int, List<int>>();
                foreach (string dataStr in strs)
                {
                    LogHelper.Log("=====str:" + dataStr);
                    string[] st1 = dataStr.Split('_');
                    if (dataStr.Contains("_"))
                    {
                        int key = System.Int32.Parse(st1[0]);
                        if (specialDic.ContainsKey(key))
                        {
                            specialDic[key].Add(System.Int32.Parse(dataStr.Substring(2)));
                        }
                        else
                        {
                            specialDic[key] = new List<int>();
                            specialDic[key].Add(System.Int32.Parse(dataStr.Substring(2)));
                        }
                    }

                }
            }
        }, (e) =>
        {
        });

        // Runs after the batch so PrizeGetNum.prizeNum holds the fresh total. From here the table
        // view calls AccessBackGround for later pages and GetNowListCount to see how many rows are
        // loaded.
        TableView.EnableBackGroundAccess(
            AccessBackGround,
            GetNowListCount,
            ADD_LIST_FOR_ACCESS_NUM,
            ADD_OFFSET_NUM,
            masterDataManager.Instance.PrizeGetNum.prizeNum);
        
        APIAgent.Instance.ShowLoadingDialog = true;	// コネクティング戻す
        APIAgent.Instance.ForceHideConnectingIndicator();	// コネクティング戻す

        // Builds the first display with isReload left true, so ListForTableView is cleared and
        // rebuilt from the page just fetched.
        RsUtil.StartCoroutineSafe(this, cbSuccessForPrizeList(0));

        // m_isCompRootAnim is reset here so the list fade in co_ReloadListItem waits for
        // StartCanvasAnim, which OnShown launches.
        canvas.CanvasIn();
	    m_isCompRootAnim = false;
    }

    /// <summary>
    /// Releases the present cell prefab that Init pooled, once the dialog is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // 常において置いたプレハブを開放
        RsGUIManager.ReleasePrefabUI("Others/UIPartsPresent");
    }

    // ダイアログ表示完了直後の処理
    protected override void OnShown()
    {
        base.OnShown();

        // The canvas animation runs as a coroutine, so the marquee restarts in the same frame
        // without waiting for the fades.
        RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
        marquee.ReStart();
    }

    /// <summary>
    /// Fades the root canvas and then opens the gate for co_ReloadListItem. It then fades the list
    /// canvas and clears its slot 0 targets, so a later fade starts from an empty target list.
    /// </summary>
    public IEnumerator StartCanvasAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

	    m_isCompRootAnim = true;
        
        yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));

        // なんか落ちる対策
        canvas2.ClearTargetList(0, true);
    }

    // 子供のダイアログが閉じたときの処理
    protected override void OnReload()
    {
        // Runs when a child dialog closes. It hides the barrier behind it, fetches the first page
        // with a full rebuild at index 0, and records bReload so that leaving this dialog passes
        // it on.
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);

        RequestData(0, 0, true, true);
        bReload = true;

        base.OnReload();
    }

    // 非表示になる直前の処理
    protected override void OnHide()
	{

    }

    // 更新処理
    protected override void OnUpdate()
    {
        if(barrier_cancel_stop == false)
        {
            if(objBarrier != null)
            {
                objBarrier.SetActive(false);
            }
        }
    }

    // プレゼントBOX情報リロード
    public void ReloadPresentBox()
    {
        // サーバーへ「もらっていない情報を再取得」をしてテーブルをリセットするのが正しいと思われるが挙動が謎過ぎるので
        // 手前しか変更しない
        LogHelper.Log("dev_log !!!!! ReloadPresentBox");
        // Drops the rows just received from ListForTableView locally, then fetches only the count
        // (offset -1). With isReload false the list is kept and the table is rebuilt at its
        // current top index, TableView.Min.
        DisableListForTable(disableTmpList);

        int min = TableView.Min;
        RequestData(-1, min, false, true);

        // 受け取り完了していないのでここはfalseで
        ReceiveFlg = false;

        // The all-receive toggle follows whether any rows remain after the local removal.
        if (ListForTableView.Count > 0)
        {
            ToggleBtnAllRecive.booleanValue = true;
        }
        else
        {
	        ToggleBtnAllRecive.booleanValue = false;
        }
    }
    
    /// <summary>
    /// ListForTableViewから受け取りIDのデータを削除
    /// </summary>
    /// <param name="receiveIdList"></param>
    private void DisableListForTable(List<int> receiveIdList)
    {
        // Each ID is matched by receiveId. An ID with no row makes Find return null, and
        // Remove(null) then leaves the list unchanged unless it holds a null entry.
        foreach (int elm in receiveIdList)
        {
            uPrizeListData res = ListForTableView.Find(x => x.receiveId == elm);
            ListForTableView.Remove(res);

            isNeedUpdateListForTableView = true;


        }
    }

    // データリクエスト
    private Coroutine RequestData(int offset = 0, int indexRebuild = 0, bool isReload = true, bool isUpdatePrizeList = true)
    {
        // 上限値を無視して更新する場合は座標がマイナスになる
        if (offset >= 0)
        {
            // A non-negative offset fetches that page for the current tab plus the total count in
            // one batch. On success, and only when isUpdatePrizeList is set, either branch reruns
            // cbSuccessForPrizeList with the given index and reload flag; errors go to
            // cbErrorForPrizeList. The returned Coroutine lets co_ChangeType wait for the access.
            var liest = new List<APIRequestBase>();
            APIRequestPrizeList request = GetRequestPrizeList(offset);
            liest.Add(request);
            liest.Add(new APIRequestPrizeGetNum());
            return APIAgent.Instance.Access<uPrizeList>(liest, (uPrizeList res) =>
            {
                if (isUpdatePrizeList)
                {
                    RsUtil.StartCoroutineSafe(this, cbSuccessForPrizeList(indexRebuild, isReload));
                }
            }, (e) =>
            {
                this.cbErrorForPrizeList();
            });
        }
        // offsetがーの場合はAPIRequestPrizeListを叩かない
        else
        {
            // ----------------------------------------------------
            return APIAgent.Instance.Access<APIResponsePrizeGetNum>(new APIRequestPrizeGetNum(), (APIResponsePrizeGetNum res) =>
            {
                // A negative offset skips the page request, so only PrizeGetNum changes and the
                // loaded list is reused as it is.
                if (isUpdatePrizeList)
                {
                    RsUtil.StartCoroutineSafe(this, cbSuccessForPrizeList(indexRebuild, isReload));
                }
            }, (e) =>
            {
                this.cbErrorForPrizeList();
            });
            // ----------------------------------------------------
        }
    }

    /// <summary>
    /// バックグラウンド処理
    /// プレゼント情報の取得
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    private void AccessBackGround(int offset, int limit)
    {
        // Loads a background page when the table view asks for more rows. The request is flagged
        // isAlwaysSuccess and sent through AccessHiddenForever. Success merges the page into
        // ListForTableView through RebuildPrizeList, and FinishAccessBg is called on both outcomes
        // so the table view can issue its next request.
        var liest = new List<APIRequestBase>();
        APIRequestPrizeList request = GetRequestPrizeList(offset);
        request.isAlwaysSuccess = true;

        liest.Add(request);
        APIAgent.Instance.AccessHiddenForever<uPrizeList>(
            liest,
            (uPrizeList res) =>
            {
                this.RebuildPrizeList();
                TableView.FinishAccessBg();
            }, (error) =>
            {
                TableView.FinishAccessBg();
            });
    }

    /// <summary>
    /// プレゼント用ListをサーバーからGetするリクエスト定義
    /// </summary>
    /// <param name="offset"></param>
    /// <returns></returns>
    private APIRequestPrizeList GetRequestPrizeList(int offset)
    {
        // Builds one page request for the current tab: ATTACK maps to CARD, ETC to OTHER, and ALL
        // keeps the default. For example, offset 400 on the ATTACK tab gives type CARD, offset 400
        // and limit 200.
        Debug.LogWarning("@@@@@ now offset = " + offset);

        // Each call moves the stored offset into prevOffsetPrizeList before recording the new one,
        // and this includes calls made for background pages.
        this.prevOffsetPrizeList = this.nowOffsetPrizeList;
        this.nowOffsetPrizeList = offset;

        APIRequestPrizeList request = new APIRequestPrizeList();

        APIRequestPrizeList.TYPE type = APIRequestPrizeList.TYPE.ALL;
        switch (selectType)
        {
            case SelectType.ATTACK:
                type = APIRequestPrizeList.TYPE.CARD;
                break;
            case SelectType.ETC:
                type = APIRequestPrizeList.TYPE.OTHER;
                break;
        }

        Debug.LogWarning("@@@@ selectType = " + selectType);

        request.type = type;
        request.offset = offset;

        request.limit = ADD_OFFSET_NUM;

        return request;
    }
    
    private IEnumerator cbSuccessForPrizeList(int indexRebuild = 0, bool isReload = true)
    {
        // The table's row maximum follows the latest server total, which was fetched in the same
        // batch as the page.
        TableView.SetListMaxNum(masterDataManager.Instance.PrizeGetNum.prizeNum);

        // 顔アイコンの表示が崩れている件のために毎回イベントを呼んでしまう対処（2018.02.23）
        masterDataManager.Instance.IsChangedFaceHeader = true;

        base.StopCoroutine("CreatePrizeList");

        // 途中でダイアログが消えたりしたら終了
        if (this == null || this.gameObject == null)
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // dialog closed while the request was running stops here.
            yield break;
        }

        // なんか落ちる対策
        canvas2.ClearTargetList(0, true);

        LogHelper.Log("dev_log !!!!! indexRebuild : " + indexRebuild + " | isReload : " + isReload);
        // A full reload discards the old rows and rebuilds them from the current PrizeList.
        // Otherwise the rows stay as they are, and only the debug label is refreshed before the
        // table rebuild.
        if (isReload)
        {
            ListForTableView = null;
            RebuildPrizeList();
        }
        else
        {
            SetupDebugLabel();
        }

        // Rebuild receives indexRebuild, which ReloadPresentBox sets to TableView.Min and other
        // callers set to 0.
        yield return TableView.Rebuild(indexRebuild);

        // targetListに追加
        this.CanvasToAddWidget(this.canvas2, TableView.GetWidgetList());

        // The cell widgets were just registered in slot 0 of canvas2. When none were registered,
        // the list is empty and the per-tab no-data text is shown.
        if (canvas2.GetTargetListNumOfIndex(0) < 1)
        {
            labelNoData.gameObject.SetActive(true);

            switch (selectType)
            {
                case SelectType.ATTACK:
                    // 取得できる武具がないよ
                    labelNoData.text = "受け取れる武具はありません"; // 受け取れる武具はありません
                    break;

                case SelectType.ETC:
                    // 取得できるアイテムがないよ
                    labelNoData.text = "受け取れるアイテムはありません"; // 受け取れるアイテムはありません
                    break;

                case SelectType.ALL:
                default:
                    // 取得できるプレゼントがないよ
                    labelNoData.text = "受け取れるプレゼントはありません"; // 受け取れるプレゼントはありません
                    break;
            }
        }
        else
        {
            labelNoData.gameObject.SetActive(false);
        }

        this.canvas2.CanvasIn();

        // Waits for the list fade before counting the load as done, so isAccess and the unread
        // label change only after the canvas is shown.
        yield return RsUtil.StartCoroutineSafe(this, co_ReloadListItem());

        isAccess = true;
        // Shows the number of entries currently held in PrizeList.prizeList with N0 group
        // separators, for example 1234 as 1,234 in a culture that groups with commas.
        UnGetNum.text = masterDataManager.Instance.PrizeList.prizeList.Count.ToString("N0");
        UnGetNum.text += "件";
    }

    /// <summary>
    /// 画面に表示されているアイテムをリロードするためのコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator co_ReloadListItem()
    {
        // One frame is yielded first; the loop then polls until StartCanvasAnim has finished the
        // root fade.
        yield return null;

        LogHelper.Log("dev_log @@@@@ anim Start");
        // キャンバスを空にしてからOnになるのを待つようにする
           while (!m_isCompRootAnim)
        {
	        yield return null;
        }

        // widgetを装着
        yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));

        // なんか落ちる対策
        canvas2.ClearTargetList(0, true);

        yield break;
    }

    /// <summary>
    /// プレゼント受け取りリスト取得（ベース）の取得成功時未プレゼント数取ってくる
    /// notifyAtPopup
    /// </summary>
    /// <param name="present"></param>
    private void cbSelectCheckItem(UIPartsPresent obj)
    {
        // Each cell's check button reaches this through CheckButtonCallback and starts a single
        // receive for that cell.
        OnClick_Receive(obj);
    }

    // プレゼント箱情報取得失敗時処理
    private void cbErrorForPrizeList()
    {
        LogHelper.Log("=======プレゼント取得失敗");
        // Failures after the first successful load are only logged.
        if (isAccess == false)
        {
            InitFailed();
        }
    }

    /// <summary>
    /// タブ変更ボタンを押したとき
    /// </summary>
    private void ChangeType()
    {
        // The no-data text is hidden right away, and cbSuccessForPrizeList shows it again if the
        // new tab turns out to be empty.
        labelNoData.gameObject.SetActive(false);

        RsUtil.StartCoroutineSafe(this, co_ChangeType());
    }

    /// <summary>
    /// リストの要素をwidget化してリストに突っこむ
    /// </summary>
    /// <param name="widgetList"></param>
    private void CanvasToAddWidget(UICanvasWidgetBase _canvas, List<UIWidget> widgetList)
    {
        // Slot 0 is cleared before adding, so the canvas fade only targets the cells of the latest
        // rebuild.
        _canvas.ClearTargetList(0, true);
        _canvas.AddTargetList(0, widgetList, null, null);
        Debug.LogWarning("@@@ widgetList : " + widgetList.Count);
    }

    /// <summary>
    /// Does a full reload for the new tab: the list is cleared, and the first page is fetched at
    /// offset 0 and rebuilt at index 0.
    /// </summary>
    private IEnumerator co_ChangeType()
    {
        ListForTableView = null;
        yield return RequestData(0, 0, true, true);
    }

    /// <summary>
    /// The tab buttons pass the zero-based index that TabChange expects: all items 2, weapons 1,
    /// items 0.
    /// </summary>
    private void OnClick_TabAllItem()
    {
        barrier_cancel_stop = true;

        TabChange(2);
    }

    private void OnClick_TabWepon()
    {
        barrier_cancel_stop = true;

        TabChange(1);
    }

    private void OnClick_TabItem()
    {
        barrier_cancel_stop = true;

        TabChange(0);
    }

    /// <summary>
    /// Clears the rows, moves the tab toggle and converts the index to SelectType, so index 1
    /// becomes ATTACK (2). ChangeType then reloads the list for that type.
    /// </summary>
    public void TabChange(int index)
    {
        ListForTableView = null;

        barrier_cancel_stop = true;
        ToggleTab.indexValue = index;
        LogHelper.Log("index=" + index);

        // ゼロオリジンじゃないからずらしてる
        selectType = (SelectType)(index + 1);

        ChangeType();
    }

    // 受け取りボタンを押したときの処理
    public void OnClick_Receive(UIPartsPresent _v)
    {
        barrier_cancel_stop = true;

        // 実行中であれば抜ける
        if (ReceiveFlg)
        {
            return;
        }

        // The flag is raised before any request, so repeated taps return early until a result path
        // clears it.
        ReceiveFlg = true;

        SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);

        // The tapped entry is kept so the overflow dialog can show its reward name.
        m_prizeData = _v.PresentData;

        single_present_assetValue  = _v.PresentData.AssetValue;
        single_present_assetCategory  = _v.PresentData.AssetCategoryId;

        LogHelper.Log("OnClick_Receive");
        var liest = new List<APIRequestBase>();
        APIRequestPrizeReceive request = new APIRequestPrizeReceive();
        request.receiveType = APIRequestPrizeReceive.RECEIVE_TYPE.ID;
        // This is a receive by ID with exactly one ID. The foreach below unboxes each object back
        // to int to fill disableTmpList before the request is sent.
        request.receiveIds = new List<object>();
        request.receiveIds.Add(_v.PresentId);
        // -----------------------------------------------------------
        // コマンド発行と同時に受取済みにしておきたいリストを保持
        List<int> receiveIdList = new List<int>();
        foreach (int elm in request.receiveIds)
        {
            receiveIdList.Add(elm);
        }
        disableTmpList = new List<int>(receiveIdList);
        // -----------------------------------------------------------
        liest.Add(request);
        // The same batch also requests user status, card, ability, job, avatar, item and my-page
        // data along with the receive.
        liest.Add(new APIRequestUserStatus());
        liest.Add(new APIRequestCardList());
        liest.Add(new APIRequestAbilityList());
        liest.Add(new APIRequestJobList());
        liest.Add(new APIRequestJobAvatarList());
        liest.Add(new APIRequestItemList());
        liest.Add(new APIRequestUserMypage());//	出した箇所とは別に出してみる
        APIAgent.Instance.Access<uPrizeReceive>(
        liest,
        (uPrizeReceive res) =>
        {
            // Both outcomes re-enable the cell's button before handing off to the result handler.
            _v.EnableButton();

            cbSuccessForPrizeReceive();
        },
        (e) =>
        {
            _v.EnableButton();

            cbErrorForPrizeReceive();
        }
        );
    }

    // 一括受け取りボタンを押したときの処理
    private void OnClick_ReceiveAll()
    {
        barrier_cancel_stop = true;

        // 実行中であれば抜ける
        if (ReceiveFlg)
        {
            return;
        }

        ReceiveFlg = true;

        is_all_get = true;

        var liest = new List<APIRequestBase>();
        APIRequestPrizeReceive request = new APIRequestPrizeReceive();
        request.receiveType = PrizeReceiveType;
        request.receiveIds = new List<object>();
        // Only the entries loaded so far in PrizeList.prizeList are sent, together with the
        // current tab's receive type. Pages not yet fetched are not part of the request.
        for (int i = 0; i < masterDataManager.Instance.PrizeList.prizeList.Count; i++)
        {
            request.receiveIds.Add(masterDataManager.Instance.PrizeList.prizeList[i].receiveId);
        }
        // -----------------------------------------------------------
        // コマンド発行と同時に受取済みにしておきたいリストを保持
        List<int> receiveIdList = new List<int>();
        foreach (int elm in request.receiveIds)
        {
            receiveIdList.Add(elm);
        }
        disableTmpList = new List<int>(receiveIdList);
        // -----------------------------------------------------------
        liest.Add(request);
        liest.Add(new APIRequestUserStatus());
        liest.Add(new APIRequestCardList());
        liest.Add(new APIRequestAbilityList());
        liest.Add(new APIRequestJobList());
        liest.Add(new APIRequestJobAvatarList());
        liest.Add(new APIRequestItemList());
        liest.Add(new APIRequestUserMypage());	// 	出した箇所とは別に出してみる
        APIAgent.Instance.Access<uPrizeReceive>(
            liest,
            (uPrizeReceive res) =>
            {
                cbSuccessForPrizeReceiveAll();
            },
            (e) =>
            {

                cbErrorForPrizeReceiveAll();
            }
        );
    }

    /// <summary>
    /// Receive type for bulk requests, mirroring the list type mapping: ALL gives ALL, ATTACK gives
    /// CARD, ETC gives OTHER, and anything else gives ALL.
    /// </summary>
    private APIRequestPrizeReceive.RECEIVE_TYPE PrizeReceiveType
    {
        get
        {
            switch (selectType)
            {
                case SelectType.ALL:
                    return APIRequestPrizeReceive.RECEIVE_TYPE.ALL;
                case SelectType.ATTACK:
                    return APIRequestPrizeReceive.RECEIVE_TYPE.CARD;
                case SelectType.ETC:
                    return APIRequestPrizeReceive.RECEIVE_TYPE.OTHER;
                default:
                    return APIRequestPrizeReceive.RECEIVE_TYPE.ALL;
            }
        }
    }
    
    /// <summary>
    /// 表示中一括受け取りボタンを押したときの処理
    /// </summary>
    private void OnClick_ReceiveDispAll()
    {
        barrier_cancel_stop = true;

        // 実行中であれば抜ける
        if (ReceiveFlg)
        {
            return;
        }

        ReceiveFlg = true;

        var liest = new List<APIRequestBase>();
        APIRequestPrizeReceive request = new APIRequestPrizeReceive();
        // No IDs are sent here, only the tab's receive type. The IDs actually received come back
        // in res.prizeReceiveIds, and only then fill disableTmpList.
        request.receiveType = PrizeReceiveType;
        liest.Add(request);
        liest.Add(new APIRequestUserStatus());
        liest.Add(new APIRequestCardList());
        liest.Add(new APIRequestAbilityList());
        liest.Add(new APIRequestJobList());
        liest.Add(new APIRequestJobAvatarList());
        liest.Add(new APIRequestItemList());
        liest.Add(new APIRequestUserMypage());	// 	出した箇所とは別に出してみる

        APIAgent.Instance.Access<uPrizeReceive>(
            liest,
            (uPrizeReceive res) =>
            {
                // -----------------------------------------------------------
                // 引数にあわせて内部保持の用のデータ構造に書き換え
                List<int> receiveIdList = new List<int>();
                foreach (uPrizeReceiveIdsData elm in res.prizeReceiveIds)
                {
                    receiveIdList.Add(elm.userPrizeReceiveId);
                }
                disableTmpList = new List<int>(receiveIdList);
                // -----------------------------------------------------------

                cbSuccessForPrizeReceiveAll();
            },
            (e) =>
            {
                cbErrorForPrizeReceiveAll();
            }
        );
    }

    /// <summary>
    /// 呼び出しの結果
    /// </summary>
    private void CountControlCallResult()
    {
        // For a single receive result, the overflow dialog is used when some IDs were not received
        // or a reward was divided; otherwise the confirm dialog is used.
        if ((masterDataManager.Instance.PrizeReceive != null
                && (masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds != null) && (masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds.Count > 0))
            || ((masterDataManager.Instance.PrizeReceive.divideRewardList != null && masterDataManager.Instance.PrizeReceive.divideRewardList.Count > 0))
            )
        {
            LogHelper.Log("dev_log !!!!! CountControlCallResult - AAAAA");
            // ゼニーです
            int receivedCount = 0;
            // Counts what arrived: an entry whose receive ID is a known money ID counts as 1, and
            // any other entry adds its assetNum. For example, a money entry with assetNum 5000
            // plus an item with assetNum 3 gives 1 + 3 = 4.
            foreach (uPrizeReceiveIdsData current in masterDataManager.Instance.PrizeReceive.prizeReceiveIds)
            {
                bool isMana = false;
                // isMana is only set to true, so an ID listed more than once in manaList still
                // counts once.
                foreach (int manaId in this.manaList)
                {
                    if (current.userPrizeReceiveId == manaId)
                    {
                        isMana = true;
                    }
                }
                if (isMana)
                {
                    receivedCount++;
                }
                else
                {
                    receivedCount += current.assetNum;
                }
            }

            // 送られてこないIDはもう処理する必要はないのでカウントしてしまう
            int cntNonPrizeReceiveIds = 0;
            // Non-received IDs are counted one per entry, and a null list leaves the count at 0.
            if (masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds != null)
            foreach ( uPrizeReceiveIdsData _data in masterDataManager.Instance.PrizeReceive .nonPrizeReceiveIds )
            {
                cntNonPrizeReceiveIds++;
            }

            _non_receved_counter = cntNonPrizeReceiveIds;

            bool bDivide = (masterDataManager.Instance.PrizeReceive.divideRewardList.Count > 0);

            // 溢れているので「ポップアップ表示する」
            UIDialogOverFlowItem dialog = RsGUIManager.ReqDialog<UIDialogOverFlowItem>("UIDialogOverFlowItem", true, (x) =>
            {
                // Closing the overflow dialog runs the divide notice check and releases
                // ReceiveFlg.
                OnFinishDialog();
                ReceiveFlg = false;

            });

            dialog.ItemName = (m_prizeData != null ? m_prizeData.GetRewardName() : "アイテム");
            dialog.Boot(receivedCount, cntNonPrizeReceiveIds, bDivide);
        }
        else
        {
            LogHelper.Log("dev_log !!!!! CountControlCallResult - BBBBB");
            // 溢れていないので受け取りが行われた旨を表示する
            UIDialogPresentBoxReceiveConfirm dialog = RsGUIManager.ReqDialog<UIDialogPresentBoxReceiveConfirm>("Others/UIDialogPresentBoxReceiveConfirm", true, (x) =>
            {
                OnFinishDialog();
            });

            // The confirm dialog gets the current tab and the same list reference, not a copy, so
            // both refer to one list.
            dialog.selectType = selectType;

            dialog.ListForTableView = this.ListForTableView;
        }

        // A linked my-page object that carries UIScreenMyPage is also told to reload its present
        // box.
        if (objMypage != null)
        {
            UIScreenMyPage mypageScreen = objMypage.GetComponent<UIScreenMyPage>();
            if (mypageScreen != null)
            {
                mypageScreen.ReloadPresentBox();
            }
        }
    }

    /// <summary>
    /// 呼び出しの結果(一括)
    /// </summary>
    private void CountControlCallResulBulk()
    {
        // The bulk result adds the money overflow flag to the overflow conditions, and each count
        // below falls back to 0 when its list is null.
        if ((masterDataManager.Instance.PrizeReceive != null
                && (masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds != null) && (masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds.Count > 0))
            || ( (masterDataManager.Instance.PrizeReceive.divideRewardList != null) && (masterDataManager.Instance.PrizeReceive.divideRewardList.Count > 0) )
            || (masterDataManager.Instance.PrizeReceive .moneyOverFlg == true)
            )
        {
            // 現在のプレゼントボックス内のアイテム個数
            int cntPrizeReceiveIds = ( masterDataManager.Instance.PrizeReceive.prizeReceiveIds != null ? masterDataManager.Instance.PrizeReceive.prizeReceiveIds.Count : 0 );

            // 送られてこないIDはもう処理する必要はないのでカウントしてしまう
            int cntNonPrizeReceiveIds = ( masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds != null ? masterDataManager.Instance.PrizeReceive.nonPrizeReceiveIds.Count : 0 );

            int cntDivide = (masterDataManager.Instance.PrizeReceive.divideRewardList != null ? masterDataManager.Instance.PrizeReceive.divideRewardList.Count : 0);

            bool bIsMoneyOver = masterDataManager.Instance.PrizeReceive.moneyOverFlg;

            UIDialogOverFlowItemBulk dialog = RsGUIManager.ReqDialog<UIDialogOverFlowItemBulk>("UIDialogOverFlowItemBulk", true, (x) =>
            {
                OnFinishDialog();
                ReceiveFlg = false;
            });

            dialog.ItemName = (m_prizeData != null ? m_prizeData.GetRewardName () : "アイテム");
            // m_isReceiveCard comes from the last RebuildPrizeList. ItemName uses m_prizeData from
            // the last single receive when there was one, and the generic label otherwise.
            dialog.Boot (cntPrizeReceiveIds, cntNonPrizeReceiveIds, cntDivide, bIsMoneyOver, m_isReceiveCard, m_isDecompoCard);

            Debug.LogWarning("@@@@@ Receive : OK1");

            // The all-receive toggle stays on when something was left behind and turns off when
            // everything was received.
            ToggleBtnAllRecive.booleanValue = true;
        }
        else
        {
            Debug.LogWarning("@@@@@ Receive : OK2");

            ToggleBtnAllRecive.booleanValue = false;

            UIDialogPresentBoxReceiveConfirm dialog = RsGUIManager.ReqDialog<UIDialogPresentBoxReceiveConfirm>("Others/UIDialogPresentBoxReceiveConfirm", true, (x) =>
            {
                OnFinishDialog();
            });

            dialog.selectType = selectType;

            dialog.ListForTableView = this.ListForTableView;
        }

        is_all_get = false;

        if (objMypage != null)
        {
            UIScreenMyPage mypageScreen = objMypage.GetComponent<UIScreenMyPage>();
            if (mypageScreen != null)
            {
                mypageScreen.ReloadPresentBox();
            }
        }
    }

    private void OnFinishDialog()
    {
        // Acts only when the last receive divided a reward. The notice gets the money captured at
        // Init and the current amount, so 1000 before and 1500 now gives Boot(null, 1000, 1500).
        // manaBefore is not updated here, so later notices also compare against the Init amount.
        if (masterDataManager.Instance.PrizeReceive.divideRewardList.Count > 0)
        {
            int next = manaBefore;
            int tmp = masterDataManager.Instance.UserStatus.playerInfo.gamemoney;
            int num = tmp - next;

            // お知らせ表示
            UIDialogNoticeDivide divide = RsGUIManager.ReqDialog<UIDialogNoticeDivide>("UIDialogNoticeDivide", true);
            divide.Boot(null, next, tmp);
        }
    }

    // プレゼント受け取り取得成功処理
    private void cbSuccessForPrizeReceive()
    {
        // 顔アイコンの表示が崩れている件のために毎回イベントを呼んでしまう対処（2018.02.23）
        masterDataManager.Instance.IsChangedFaceHeader = true;

        // ReceiveFlg is not cleared here. For a single receive it is released by the overflow
        // dialog's close callback or by ReloadPresentBox.
        CountControlCallResult();
    }

    // プレゼント受け取り取得失敗処理
    private void cbErrorForPrizeReceive()
    {
        ReceiveFlg = false;
    }

    // プレゼント受け取り取得成功処理(一括)
    private void cbSuccessForPrizeReceiveAll()
    {
        // Bulk success releases the flag before its result dialog opens, which the single path
        // does not do.
        ReceiveFlg = false;

        // 顔アイコンの表示が崩れている件のために毎回イベントを呼んでしまう対処（2018.02.23）
        masterDataManager.Instance.IsChangedFaceHeader = true;
        CountControlCallResulBulk();
    }

    // プレゼント受け取り取得失敗処理(一括)
    private void cbErrorForPrizeReceiveAll()
    {
        ReceiveFlg = false;
        is_all_get = false;
    }

    // 戻るボタンが押されたときの処理
    public override void OnClick_BackButton()
    {
        // Shows the my-page object and the character hidden in Init again, while the aura effect
        // is set inactive.
        if (objMypage != null)
        {
            objMypage.SetActive(true);
        }

        if (objMypage3Dmodel != null)
        {
            objMypage3Dmodel.SetActive(true);
            if (objEffect != null)
            {
                objEffect.SetActive(false);
            }
        }

        // 通信中のコネクティング消す
        APIAgent.Instance.HideConnectingIndicator();

        // bReload tells BackDialog whether a child dialog closed while this one was open.
        barrier_cancel_stop = true;
        // ダイアログを消去し、直前のダイアログが隠れている場合は再表示する
        RsGUIManager.BackDialog(true, bReload);
    }

    #region  UITableViewListener
    // Cellの個数
    public int NumberOfCell()
    {
        // A null list reports zero rows, which is what the table sees between clearing the list
        // and rebuilding it.
        if (ListForTableView == null)
        {
            return 0;
        }

        return ListForTableView.Count;
    }

    // Cellの生成
    public GameObject CellForRowAtIndexPath(int index)
    {
        // Out-of-range indexes and null entries return null instead of a cell.
        if (ListForTableView == null)
        {
            return null;
        }

        if (ListForTableView.Count <= index)
        {
            return null;
        }

        if (index < 0)
        {
            return null;
        }

        bool special = false;

        uPrizeListData prizeData = ListForTableView[index];

        if(prizeData == null )
        {
            return null;
        }

        // A cell is special when specialDic lists its value under its category. For example, with
        // {3: [105]} a row of category 3 and AssetValue 105 is special, while category 3 with 106
        // is not.
        if (specialDic != null && prizeData != null && specialDic.ContainsKey((int)(prizeData.AssetCategoryId)) && specialDic[(int)(prizeData.AssetCategoryId)].Contains(prizeData.AssetValue))
        {
            special = true;
        }

        UIPartsPresent obj = null;
        // Cells handed back through CellRemove are reused first; a new one is created from the
        // pooled prefab only when none is waiting.
        if (TableView.HasPooledObj())
        {
            GameObject cell = TableView.GetPooledObj();
            cell.SetActive(true);
            obj = cell.GetComponent<UIPartsPresent>();
        }
        else
        {
            // 無いので作る
            obj = RsGUIManager.CreateUI<UIPartsPresent>("Others/UIPartsPresent");
        }

        // Every per-row field is set on each call, since a reused cell still carries the previous
        // row's data.
        obj.transform.name = "presentItem" + index;

        obj.rootObj = this;

        obj.isSpecial = special;
        
        Debug.LogWarning("@@@@@ index = " + index + ", receiveId = " + prizeData.receiveId);
        
        obj.PresentId = prizeData.receiveId;
        obj.PresentData = prizeData;
        obj.Index = index;
        obj.CheckButtonCallback = (UIPartsPresent _present) =>
        {
            this.cbSelectCheckItem(_present);
        };

        if (IsEnableLabelForDebug())
        {
            SetupDebugLabel();
        }

        return obj.gameObject;
    }

    // Cellの削除
    public void CellRemove(int index, GameObject obj)
    {
        if (IsEnableLabelForDebug())
        {
            SetupDebugLabel();
        }

        // Removed cells go back to the table view's pool, which CellForRowAtIndexPath draws from.
        TableView.AddObjToPool(obj);
    }
    #endregion

    /// <summary>
    /// Prizeのリストで ListForTableView を上書きする
    /// </summary>
    private void RebuildPrizeList()
    {
        // Copies every loaded prize into a new list, recording money receive IDs and whether any
        // card is present. It then merges the copy into ListForTableView through
        // TableView.RebuildListData.
        List<uPrizeListData> getList = masterDataManager.Instance.PrizeList.prizeList;

        List<uPrizeListData> dispList = new List<uPrizeListData>();

        // Both values are reset on each rebuild so they reflect only the current PrizeList.
        m_isReceiveCard = false;
        currentDispNum = 0;
        if (getList != null)
        {
            labelNoData.gameObject.SetActive(false);

            // ゼニーだから
            int mana = 0;
            for (int i = 0; i < masterDataManager.Instance.PrizeList.prizeList.Count; i++)
            {
                uPrizeListData data = masterDataManager.Instance.PrizeList.prizeList[i];

                dispList.Add(data);
                currentDispNum++;

                // ゼニーならIDを入れて置く
                if (data.AssetCategoryId == masterDataManager.eAssetCategory.MONEY)
                {
                    // manaList is appended to on every rebuild and not cleared here, so one
                    // receive ID can appear in it more than once.
                    manaList.Add(data.receiveId);
                }
                // カードの存在判定を行う
                else if (data.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
                {
                    m_isReceiveCard = true;
                }
            }

            // 一件でもあれば「ぜんぶ受け取る」を押せるようにする（2018.02.23）
            if (currentDispNum > 0)
            {
                // The toggle is only switched on here; RebuildPrizeListPostProc switches it off
                // when nothing is loaded.
                ToggleBtnAllRecive.booleanValue = true;
            }
        }

        LogHelper.Log("dev_log !!!!! currentDispNum : " + currentDispNum);

        ListForTableView = this.TableView.RebuildListData<uPrizeListData>(ListForTableView, dispList);
        
        RebuildPrizeListPostProc();
	     SetupDebugLabel();
    }

    /// <summary>
    /// RebuildPrizeList / RebuildPrizeListPart で共通する後処理
    /// </summary>
    private void RebuildPrizeListPostProc()
    {
        barrier_cancel_stop = true;
        // The no-data text and the disabled toggle apply only when nothing was copied and the
        // merged list is empty as well.
        if (currentDispNum == 0 && ListForTableView.Count == 0)
        {
            labelNoData.gameObject.SetActive(true);

            switch (selectType)
            {
                case SelectType.ATTACK:
                    // 取得できる武具がないよ
                    labelNoData.text = "受け取れる武具はありません"; // 受け取れる武具はありません
                    break;

                case SelectType.ETC:
                    // 取得できるアイテムがないよ
                    labelNoData.text = "受け取れるアイテムはありません"; // 受け取れるアイテムはありません
                    break;

                case SelectType.ALL:
                default:
                    // 取得できるプレゼントがないよ
                    labelNoData.text = "受け取れるプレゼントはありません"; // 受け取れるプレゼントはありません
                    break;
            }
            ToggleBtnAllRecive.booleanValue = false;
        }

        SetupDebugLabel();
    }
}
