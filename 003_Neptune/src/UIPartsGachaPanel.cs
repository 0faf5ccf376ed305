/*
 * Shows one gacha banner on the gacha top screen. Its look follows four deadlines, and a tap opens
 * the matching gacha screen. SetView stores the master data and theme, registers disp_start,
 * exec_start, exec_end and disp_end with the UIPartsGachaTimer, and runs SetState once. After
 * that, the timer's callback feeds each deadline that reaches zero back into SetState. SetState
 * keeps the current phase string in currentMsg, shows or hides the banner, and loads its texture
 * and item label. SetCountDownTab turns the phase into period or remaining-time text, and OnClick
 * checks the same deadlines before it opens a screen and records seen banners in SaveDataManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガシャ概要情報
/// </summary>
public class UIPartsGachaPanel : MonoBehaviour
{
    //----------------------------------
    // 変数
    //----------------------------------
    [SerializeField]
    private string currentMsg=string.Empty;

    /// <summary>
    /// Copied from GachaTopData.GachaTopId in SetView.
    /// </summary>
    public int gachaTopId = 0;
    
    /// <summary>
    /// SetView sets these three references. SetState, SetTexture, SetCountDownTab and the click
    /// handlers all read them, so SetView has to run before the timer callback or a tap reaches
    /// this panel.
    /// </summary>
    private GachaTopData gachaTopData;
    private GachaThemeData gachaThemeData;
    private UIScreenGachaTop screen;

    /// <summary>
    /// SetObject switches these three together, so a hidden banner also stops taking taps.
    /// </summary>
    [SerializeField] private BoxCollider boxCollider;
    [SerializeField] private UIWidget widget;
    [SerializeField] private UITexture texture;
    //アイテムラベル
    [SerializeField] private UILabel labelItem;
    [SerializeField] private UISprite grow;
    [SerializeField] private UISprite uiCommonNew;

    //カウントダウン
    [SerializeField] private UISprite countDownTab;
    [SerializeField] private UILabel countDownLabel;
    [SerializeField] private UILabel labelNote;
    /// <summary>
    /// Holds the four named deadlines. Every phase check in this class goes through its
    /// GetRemineTime.
    /// </summary>
    [SerializeField] private UIPartsGachaTimer stateTimer;
    //時間ラベル
    [SerializeField] private GameObject text01;
    /// <summary>
    /// Inside text01, which only display type 4 shows; its time label gets the remaining joker
    /// time.
    /// </summary>
    [SerializeField] private UILabel labelText01_Ato;   //通常：「ガシャ終了まで」    ジョーカー：「終了まで」
    [SerializeField] private UILabel labelText01_Time;  //通常：「分/時間/日」 ジョーカー：「日」     
    [SerializeField] private UILabel labelText01_End;   //「end」というオブジェクトがラベルで存在する
    /// <summary>
    /// text02 and labelText02 show the period text or the end text for display types 1, 2 and 4.
    /// </summary>
    [SerializeField] private GameObject text02;
    [SerializeField] private UILabel labelText02;

    /// <summary>
    /// When this sprite is missing, SetLabelItem returns before it touches the item label for
    /// DisplayData2 values 2 and 3.
    /// </summary>
    [SerializeField] private UISprite oval;

    
    //----------------------------------
    // メソッド
    //----------------------------------
    public int displayPriority;
    /// <summary>
    /// SetView copies this from the theme data. IsNewGachaBanner compares it with the saved banner
    /// version, and CheckNewGachaBanner writes it as the new saved version.
    /// </summary>
    public int version;
    //ガシャ本体
    public List<APIResponseGachaTheme> gachaThemes;
    /// <summary>
    /// The getter returns the first theme, or null for a missing or empty list. The setter appends
    /// instead of replacing, so every assignment grows gachaThemes while the getter keeps returning
    /// the earliest entry. For example, after two SetView calls the list holds two themes and
    /// gachaTheme is still the first.
    /// </summary>
    public APIResponseGachaTheme gachaTheme
    {
        get
        {
            if (gachaThemes == null || gachaThemes.Count == 0)
            {
                return null;
            }
            return gachaThemes[0];
        }
        set {
            if (gachaThemes == null)
            {
                gachaThemes = new List<APIResponseGachaTheme>();
            }
            gachaThemes.Add(value);
        }
    }
    /// <summary>
    /// SetLabelItem sets this to true whenever DisplayData4 is not the string "0".
    /// </summary>
    public bool ovalMark;
    public bool newMark;
    public bool isDisplayEnd;
    /// <summary>
    /// SetCountDownTab sets this for display type 4 once at most one whole day remains before
    /// exec_end, and clears it when it shows the end text.
    /// </summary>
    public bool isLastDay;
    /// <summary>
    /// Collects whether any branch of OnClick changed banner save data, so the save happens only
    /// once, at the end of the click.
    /// </summary>
    public bool isSave;
    /// <summary>
    /// 更新処理
    /// </summary>
    public void Update()
    {
        // The panel's own countdown text is not updated by the timer component. While this flag is
        // set, the text is reformatted every frame so the hh:mm:ss value keeps ticking.
        if (isLastDay)
        {
            SetCountDownTab(currentMsg);
        }
    }
    /// <summary>
    /// 表示設定
    /// </summary>
    /// <param name="uiScreen"></param>
    /// <param name="gachaTopData"></param>
    /// <param name="gachaThemeData"></param>
    /// <param name="gachaTheme"></param>
    public void SetView( UIScreenGachaTop uiScreen , GachaTopData gachaTopData , GachaThemeData gachaThemeData, APIResponseGachaTheme gachaTheme)
    {
        // These fields must be stored before SetTimer, because SetTimer reads gachaTheme and
        // SetState reads the master data.
        screen = uiScreen;
        this.gachaTopData = gachaTopData;
        this.gachaThemeData = gachaThemeData;
        // This goes through the appending setter, so the passed theme is added to gachaThemes
        // rather than replacing earlier entries.
        this.gachaTheme = gachaTheme;

        gachaTopId = gachaTopData.GachaTopId;
        displayPriority = gachaTheme.displayPriority;
        version = gachaThemeData.Version;

        //表示タイマー初期設定
        SetTimer();
        // An empty message makes SetState work out the phase from the timers and also reload the
        // texture and item label.
        SetState(string.Empty);
    }
    /// <summary>
    /// 表示設定をまとめたメソッド
    /// </summary>
    /// <param name="enabled"></param>
    private void SetObject(bool enabled)
    {
        boxCollider.enabled = enabled;
        widget.enabled = enabled;

        texture.gameObject.SetActive(enabled);
    }
    /// <summary>
    /// ガシャタイマー設定
    /// </summary>
    private void SetTimer()
    {
        // The callback gets the label of whichever deadline reaches zero in the timer's Update.
        // The starting remaining times are measured from the user time string held by
        // masterDataManager.
        stateTimer.callback = CallBackTimer;
        string  timeStamp = masterDataManager.Instance.UserTime.dateTime;
        // A deadline that already passed by more than a second is stored with zero remaining time.
        // It never fires, and SetState treats it as already reached.
        stateTimer.AddEndTime("disp_start", gachaTheme.displayStartTime, timeStamp);
        stateTimer.AddEndTime("exec_start", gachaTheme.execStartTime, timeStamp);
        stateTimer.AddEndTime("exec_end", gachaTheme.execEndTime, timeStamp);
        stateTimer.AddEndTime("disp_end", gachaTheme.displayEndTime, timeStamp);
    }
    
    /// <summary>
    /// 状態メソッド呼び出しによる状態更新
    /// </summary>
    /// <param name="msg">表示開始日のみ引数msgが"disp_start"</param>
    public void CallBackTimer(string msg)
    {
        // Reaching display start also tells the screen to refresh its banners. Every other label
        // only updates the state.
        if (msg == "disp_start")
        {
            SetState(msg);
            screen.IsUpdateGachaBanner = true;
            return;
        }
        SetState(msg);
    }
    /// <summary>
    /// 状態更新
    /// </summary>
    /// <param name="msg"></param>
    private void SetState(string msg)
    {
        // Find returns null for an unregistered label, so this relies on SetTimer having
        // registered disp_start.
        UIPartsGachaTimer.TimeInfo timeInfo0 = stateTimer.GetRemineTime("disp_start");
        
        //まだdisp_start前だったら
        if (timeInfo0.remainTime > 0)
        {
            SetObject(false);
            currentMsg = "disp_prev";
            return;
        }

        // The deadlines are checked from latest to earliest, and the phase becomes the latest one
        // already passed, falling back to disp_start. For example, with exec_start passed and
        // exec_end two hours away, currentMsg becomes "exec_start".
        if (msg == string.Empty)
        { 
            //カウントダウンタブの表示非表示、オブジェクトの表示非表示
            //テクスチャ、アイテムラベル、時間ラベルの更新
            UIPartsGachaTimer.TimeInfo timeInfo = stateTimer.GetRemineTime("exec_end");
            UIPartsGachaTimer.TimeInfo timeInfo2 = stateTimer.GetRemineTime("exec_start");
            UIPartsGachaTimer.TimeInfo timeInfo3 = stateTimer.GetRemineTime("disp_end");
            //表示終了になったら
            if (timeInfo3.remainTime <= 0)
            {
                currentMsg = "disp_end";
            }
            //ガシャの実行期間（終了）
            else if (timeInfo.remainTime <= 0)
            {
                currentMsg = "exec_end";
            }
            //ガシャの実行期間（開始）
            else if (timeInfo2.remainTime <= 0)
            {
                currentMsg = "exec_start";
             }
            else
            { 
                currentMsg = "disp_start";
            }
            SetObject(true);
            SetTexture();
            SetLabelItem();

        } else {
            // On the callback path, the label that just fired becomes the phase directly, and the
            // texture and item label are not reloaded.
            currentMsg = msg;
        }

        // Both paths end by redrawing the countdown for the phase just chosen.
        SetCountDownTab(currentMsg);
    }
    /// <summary>
    /// バナーのテクスチャを更新
    /// </summary>
    private void SetTexture(bool isGrayScale = false)
    {
        // The old material is dropped first, so the previous banner image does not stay on screen
        // while the new one loads asynchronously.
        if (texture.material != null)
        {
            texture.material = null;
        }

       // The banner number comes from GachaTopBannerList for this theme id. A negative result
       // falls back to DisplayData2.
       int bannerNo = masterDataManager.Instance.GachaTopBannerList.GetSize(gachaTheme.gachaThemeId);
        if (bannerNo < 0)
        {
            bannerNo = gachaTopData.DisplayData2;
        }

        string suffix = string.Empty;
        // A suffix is added only for theme category 16, and only when the constant table and its
        // entry both exist. Otherwise the suffix stays empty.
        if (gachaThemeData.CategoryId == 16 && masterDataManager.Instance.DataBaseUnityConst != null)
        {
            uDataBaseUnityConstData data = masterDataManager.Instance.DataBaseUnityConst.gachaRaidSuffixWord;
            if(data != null)
            {
                suffix = data.unityValue;
            }
        }

        //Assetバンドルからバナー画像を取得
        string path = string.Format("UIParts/Gacha/GachaBanner_{0:000}_{1:000}{2}", gachaTopData.DisplayData3, bannerNo, suffix);
        // Example: DisplayData3 = 5, bannerNo = 12 and no suffix give
        // "UIParts/Gacha/GachaBanner_005_012". The lambda captures isGrayScale, so a grayscale
        // request swaps the loaded material's shader before it is assigned.
        RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path, (mat) =>
        {
            if (isGrayScale)
            {
                mat.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
            }

            texture.material = mat;

        });
    }

    private void SetLabelItem()
    {
        LogHelper.Log(" ###################### id : " + gachaTopData.GachaTopId + " , name : " + gachaTopData.GachaTopName + " , data2 : " + gachaTopData.DisplayData2);
        // DisplayData2 values 2 and 3 show the DisplayData4 text and set the oval flag, and they
        // leave the label's active state as it is. Any other value lets DisplayData1 pick which
        // count the label shows, and hides the label when DisplayData1 matches none of the cases.
        switch (gachaTopData.DisplayData2)
        {
            case 2:
            case 3:
                if(oval==null)
                {
                    return;
                }
                ovalMark = ! gachaTopData.DisplayData4.Equals("0");
                labelItem.text = gachaTopData.DisplayData4;
                break;
            default:
                LogHelper.Log(" ###################### id : " + gachaTopData.GachaTopId + " , name : " + gachaTopData.GachaTopName + " , data1 : " + gachaTopData.DisplayData1);
                bool active = false;
                switch (gachaTopData.DisplayData1)
                {
                    //アイテム、ジュエル有料、ジュエル無料の順に設定
                    case 1:
                    case 2:
                        // DisplayData1 = 1 reads item kind 33 and DisplayData1 = 2 reads kind 122.
                        // A missing item is shown as the formatted zero, "0".
                        int itemKind = gachaTopData.DisplayData1 == 1 ? 33 : 122;
                        uUserItemListData item = masterDataManager.Instance.GetUserItem(itemKind);
                        int itemLife = item == null ? 0 : item.itemLife;
                        labelItem.text = (item == null) ? string.Format("{0:#,0}", itemLife) : NumberDisp.Instance.ConvNumItem(item.itemLife, item.itemId);
                        active = true;
                        break;
                    case 3:
                    case 4:
                        // DisplayData1 = 3 shows the crystal count and DisplayData1 = 4 shows the
                        // free crystal count.
                        int jewelry = gachaTopData.DisplayData1 == 3 ? masterDataManager.Instance.UserStatus.playerInfo.crystal : masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
                        labelItem.text = NumberDisp.Instance.ConvNum(jewelry, 4, false, false);
                        active = true;
                        break;
                    default:
                        break;
                }
                //True・FALSE代入
                labelItem.gameObject.SetActive(active);
                break;
        }
    }


    /// <summary>
    /// Public switch for the oval sprite; it does nothing when the sprite is not assigned.
    /// </summary>
    public void SetOval( bool isOval)
    {
        if (oval == null)
        {
            return;
        }

        oval.gameObject.SetActive(isOval);
    }
    /// <summary>
    /// Public switch for the new marker; it does nothing when the sprite is not assigned.
    /// </summary>
    public void SetUiCommonNew(bool isNew)
    {
        if (uiCommonNew == null)
        {
            return;
        }

        uiCommonNew.gameObject.SetActive(isNew);
    }


    /// <summary>
    /// Both text groups are hidden first, so at most one group is visible afterwards. DisplayData5
    /// = 0 leaves both hidden, and so does display type 3.
    /// </summary>
    private void SetCountDownTab(string msg)
    {
        if (text01 != null)
        {
            text01.SetActive(false);
        }
        if (text02 != null)
        {
            text02.SetActive(false);
        }

        //MasterDataのCDDisplayTermにより全表示の場合は深掘しない
        if (gachaTopData.DisplayData5 == 0)
        {
            return;
        }
        
        // The execution period is parsed again on every call, which for display type 4 while
        // isLastDay is set means every frame.
        System.DateTime startTime = DateTime.Parse(gachaTheme.execStartTime);
        System.DateTime stopTime = System.DateTime.Parse(gachaTheme.execEndTime);

        string label = string.Empty;
        switch (gachaTopData.DisplayData5)
        {
            //1,2:期間表示
            case 1:
            case 2:
                if (text02 != null)
                {
                    text02.SetActive(true);
                }
                // During disp_start or exec_start, the text shows the execution window. For
                // example, a start of March 1 and an end of March 15 at 14:00 give "3/1～3/15
                // 14:00" inside the colour tag. After that, type 1 shows the ended text, while
                // type 2 shows the wait text and reloads the banner in grayscale.
                if (msg == "disp_start" || msg == "exec_start")
                {
                    label = string.Format("開催期間 [fff600]{0}/{1}～{2}/{3} {4}:{5:00}[-]"
                        , startTime.Month, startTime.Day, stopTime.Month, stopTime.Day, stopTime.Hour, stopTime.Minute);
                }
                else
                {
                    if (gachaTopData.DisplayData5 == 1)
                    {
                        label = "終了しました";
                    }
                    else
                    {
                        label = "次回開催までしばらくお待ち下さい";
                        SetTexture(true);
                    }
                }
                labelText02.text = label;
                
                break;
            case 3:
                break;
            //ジョーカー
            case 4:
                if (msg == "disp_start" || msg == "exec_start")
                {
                    if (text01 != null)
                    {
                        text01.SetActive(true);
                    }

                    //ジョーカーガシャの残り日数を日で表記に変更
                    UIPartsGachaTimer.TimeInfo timeInfo = stateTimer.GetRemineTime("exec_end");
                    // remainTime is in ticks. A span of one whole day or less sets isLastDay,
                    // which makes Update redraw this text every frame.
                    TimeSpan jokerTime = new TimeSpan(timeInfo.remainTime);
                    if (jokerTime.Days <= 1) { 
                        isLastDay = true;
                    }
                    // Partial days are rounded up. For example, 1 day 3 hours gives days = 2 and
                    // shows "2日". Below two days the text switches to hh:mm:ss built from total
                    // hours, so 0 days 5 hours shows "05:00:00" and exactly 1 day shows
                    // "24:00:00".
                    int days = jokerTime.Days;
                    int remainS = jokerTime.Hours*60*60 + jokerTime.Minutes*60+ jokerTime.Seconds;
                    if(remainS > 0)
                    {
                        days++;
                    }
                    //残り2日未満は時間で表示
                    if (days < 2) {
                        int hour = jokerTime.Days*24 + jokerTime.Hours;
                        label = string.Format("[fff600]{0:00}:{1:00}:{2:00}[-]", (hour%100), jokerTime.Minutes, jokerTime.Seconds);
                    }
                    else
                    {
                        label = string.Format("[fff600]{0}日[-]", days);
                    }
                    labelText01_Time.text = label;
                }
                else 
                {
                    // Once execution has ended, the end text replaces the countdown and isLastDay
                    // is cleared, so Update stops redrawing.
                    if (text02 != null)
                    {
                        text02.SetActive(true);
                    }
                    //開催終了
                    label = "終了しました";
                    labelText02.text = label;
                    isLastDay = false;
                }
                break;
        }
    }
    /// <summary>
    /// タッチイベント
    /// 選択所によってシーン切り替えの条件分岐
    /// </summary>
    private void OnClick()
    {
        // A tap goes on only inside the execution window. Before exec_start, after disp_end and
        // after exec_end, each shows its own message and returns. The disp_end message also opens
        // the gacha top reset screen when it closes.
        UIPartsGachaTimer.TimeInfo timeInfo = stateTimer.GetRemineTime("exec_start");

        if (timeInfo.remainTime > 0)
        {
            // ※exec_start以前の場合
            UISupporter.ReqValidateMsg("GACHABANNER_EXEC_PREPARATION");
            return;
        }
        timeInfo = stateTimer.GetRemineTime("disp_end");
        // 表示終了
        if (timeInfo.remainTime <= 0)
        {
            UISupporter.ReqValidateMsg("GACHABANNER_DISP_TIMEOUT", delegate()
            {

                RsGUIManager.ReqScreen("Gacha/UIScreenResetGachaTop");
            });
            return;
        }

        timeInfo = stateTimer.GetRemineTime("exec_end");
        //このifで実行終了後にガシャ画面へ遷移することを防ぐ
        if (timeInfo.remainTime <= 0)
        {
            UISupporter.ReqValidateMsg("GACHABANNER_EXEC_TIMEOUT");
            return;
        }
        // Cleared before the branches that can set it, so only this click's changes lead to a
        // save.
        isSave = false;
        // This is checked before routing, so the new flag passed on reflects the saved versions
        // before this tap records them.
        bool isNew = CheckNewGachaBanner();
        switch(gachaThemeData.GachaCategory)
        {
            //イベントフェス
            case 16:
                this.OnClick_Raid();
                break;
            //通常ガシャ
            case 0:
                // Category 0 opens its GUI screen without passing theme data, and it never shows
                // the opening screen.
                this.OnClick_Base(isNew, false);
                break;
            default:
                this.OnClick_Base(isNew);
                break;
        }
        if (isSave)
        {
            // One save covers both the banner version records and the opening flags set during
            // this click.
            RsSingleton<SaveDataManager>.Instance.Save();
            isSave = false;
        }

        screen.StopSE();
    }

    private void OnClick_Base(bool isNew, bool isGacha = true)
    {
        // Looks up the saved banner record for this theme. A negative index means there is no
        // record yet.
        short i = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(this.gachaTheme.gachaThemeId, false);
        // A negative index from SearchGachaBannerList counts as not yet seen, matching the >= 0
        // check used in the loop below.
        bool isOp = i >= 0 && RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerOp[i];

        // "0" in this string turns off the one-time opening screen for the theme.
        string key = gachaThemeData.DisplayData5;

        // The opening screen is shown only when it is enabled, not yet seen and the call is for a
        // gacha screen. Afterwards, every related theme id is marked as seen: the ids come from
        // the mapping data when it exists, otherwise from every theme in gachaThemes.
        if (!key.Equals("0") && !isOp && isGacha)
        {
            LogHelper.Log(" ========================= gacha op theme id " + gachaTheme.gachaThemeId + " , " + i);
            System.Action<UIScreenGachaOP> action = (screen) =>
            {
                screen.gachaTheme = gachaTheme.Clone();
                screen.categorySubId = gachaThemeData.DisplayData4;
            };
            RsGUIManager.ReqScreen<UIScreenGachaOP>("Gacha/UIScreenGachaOP", true, false, false, action);
            GachaLocalOpMappingData mappingData = masterDataManager.Instance.GetGachaLocalOpMappingData(gachaTheme.gachaThemeId);
            List<int> idList;
            if (mappingData == null)
            {
                idList = new List<int>();
                foreach (APIResponseGachaTheme item in this.gachaThemes)
                {
                    idList.Add(item.gachaThemeId);
                }
            }
            else
            {
                idList = mappingData.GachaThemeIdList;
            }
            foreach (int themeId in idList)
            {
                // Theme ids without a saved banner record are skipped and stay unmarked. isSave is
                // still set below.
                i = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(themeId, false);
                if (i >= 0)
                {
                    RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerOp[i] = true;
                }
                LogHelper.Log(" ######################### gacha op theme id " + themeId + " , " + i);
            }
            isSave = true;
        }
        else
        {
            // The target screen is the master GUI screen whose screenid equals DisplayData3.
            GuiScreenData guiScreen = masterDataManager.Instance.MasterGuiScreenList.Find(x => { return x.screenid == gachaThemeData.DisplayData3; });

            if (isGacha)
            {
                System.Action<UIScreenGachaBase> gachaScreenAction = (screen) =>
                {
                    // Each theme is assigned in turn, so the screen keeps the last one in
                    // gachaThemes.
                    foreach (APIResponseGachaTheme item in this.gachaThemes)
                    {
                        screen.gachaTheme = item.Clone();
                    }
                    screen.categorySubId = gachaThemeData.DisplayData4;
                    screen.isFirst = isNew;
                };
                RsGUIManager.ReqScreen<UIScreenGachaBase>(guiScreen.screenname, true, false, false, gachaScreenAction);
            }
            else
            {
                RsGUIManager.ReqScreen(guiScreen.screenname, true, false, false);
            }
        }
    }
    private void OnClick_Raid()
    {
        // The raid route crossfades the BGM and opens the subjugation gacha screen. It does no
        // opening-screen handling and leaves isSave alone.
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM025, 2f, true);
        RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationGacha",true,false,false);
    }

    /// <summary>
    /// Returns true when any theme has no saved record or a saved version lower than version. For
    /// example, a saved 3 against a version of 4 counts as new. It reads save data only.
    /// </summary>
    public bool IsNewGachaBanner()
    {
        bool isNew = false;
        foreach (APIResponseGachaTheme gt in this.gachaThemes)
        {//登録があるか調べる
            int themeId = gt.gachaThemeId;
            short gachaBnrId = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(themeId, false);
            if (gachaBnrId >= 0)
            {//あったらバナーバージョンをチェック
                if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[gachaBnrId] < version )
                {
                    isNew = true;
                }
            }
            else
            {
                isNew = true;
                
            }

        }
        return isNew;

    }
    /// <summary>
    /// For a new banner, this writes version for each theme in list order. It stops at the first
    /// theme whose master category is 12 and returns true without recording that theme or any after
    /// it. For example, with themes [A (category 5), B (category 12)], A is recorded and B is not.
    /// </summary>
    private bool CheckNewGachaBanner()
    {
        //レアから入ったガシャは、SaveDataを保存しない
        if (IsNewGachaBanner())
        {
            foreach (APIResponseGachaTheme gt in this.gachaThemes)
            {//登録があるか調べる
                int themeId = gt.gachaThemeId;
                GachaThemeData date = masterDataManager.Instance.GetGachaThemeData(themeId);
                if (date.GachaCategory == 12)
                {
                    return true;
                }
                RsSingleton<SaveDataManager>.Instance.GachaBannerListAdd(themeId, version);
                isSave = true;
            }
            return true;
        }
        return false;
    }
}
