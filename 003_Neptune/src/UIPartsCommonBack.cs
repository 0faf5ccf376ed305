/*
 * A back button part that chooses which of its button looks to show from the screen the player
 * came from, and on click returns there. The static Create overloads build the part under a
 * dialog, panel or object, and may set its panel depth and the dialog it belongs to. On the first
 * frame, Start positions it and derives the button category unless a nonzero index was already
 * set, for example by ForceSetButton. The category index and prevScreen are the shared state that
 * OnClick_back reads to pick its action. Depending on flags and that state, it runs a callback,
 * closes dialogs, restarts the raid or requests the saved screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsCommonBack : MonoBehaviour
{
    //ボタンの種類
    public enum category
    {
        NONE,
        HOME,           //ホーム
        PALACE,         //王宮
        GUILD,          //ギルド
        PVP,            //対人戦
        RANKING,        //ランキング
        SMITH,          //鍛冶
        STATUS,         //ステータス
        GVG,            //ギルド対戦
        RAID,           //レイド
        BATTLELEAGUE,   //対戦モード
        MONSTERSUBJUGATIONTOP,          //魔物掃討
        PVP_DECK,       //対人戦のデッキ
        STORY_TOP,          //ストーリー
        GACHATOP,           //ガチャトップ
        ITEM_LIST_TOP,      //アイテムリスト一覧
        SOCIAL_TOP,         //ソーシャルメニュー
        QUEST_TOP,          //クエストトップ
        HOME_LONG,          //ホーム長ボタン
        SOCIAL_LONG,        //ソーシャル長ボタン
        GUILD_LONG,         //ギルド長ボタン
        QUEST_BACK,         //クエストへ戻るボタン
        EVENT,              //イベント戻る
        BLACK_MARKET,       //ブラックマーケット
        AVATARGACHATOP,     //アバター召喚トップ
        SSRTICKET_GACHA,    //SSRチケット召喚
        AVALON_WAR,         //BC
        STORY_STAGE_SELECT,         //ストーリー

    }
    /// <summary>
    /// Its indexValue is the single record of the chosen category: Start, UpsateButtonToggle, the
    /// Force methods and OnClick_back all read or write it.
    /// </summary>
    [SerializeField]
    private UICompositeToggle cToggleButton;    //差し替え用ボタン

    [SerializeField]
    private UISprite test;

    public UIWidget widgetThis;

    /// <summary>
    /// Transform of the toggle root that holds every button variant, not of the variant currently
    /// shown.
    /// </summary>
    public Transform RootButton
    {
        get { return this.cToggleButton.transform; }
    }

    /// <summary>
    /// Returns the UIButtonTween on whichever toggle child is active now, or null when the toggle
    /// has no active object, so callers must check for null.
    /// </summary>
    public UIButtonTween Button
    {
        get
        {
            GameObject activeButton = this.cToggleButton.ActiveToggleObject;
            if (activeButton == null)
            {
                return null;
            }
            return activeButton.transform.GetComponent<UIButtonTween>();
        }
    }

    /// <summary>
    /// When true, Start moves the part to a fixed spot near the bottom of the screen.
    /// </summary>
    public bool FixedPos = false;
    public bool isDialog = false;   //ダイアログならtrueを設定
    public bool isDialogBack = false;   //ダイアログから戻るならtrue
    /// <summary>
    /// Any nonzero value overrides the index found from the screen name at the end of
    /// UpsateButtonToggle; 0 means no override, so NONE cannot be forced this way.
    /// </summary>
    public int backDialog = 0;          //ダイアログから強制でどのボタンに戻るかを指定する時に使用
    public bool isQuestRaid = false;        //クエストレイドのダイアログならtrue
    public bool isProfile = false;          //プロフィール画面から戻る場合はtrue
    /// <summary>
    /// When set, a click runs this instead of any dialog removal or screen request, unless
    /// isProfile is true.
    /// </summary>
    private System.Action CallBackFunc;     //コールバック関数あり
    /// <summary>
    /// Set only by the Create overloads that take a UIBase; it is the dialog that the back actions
    /// remove.
    /// </summary>
    UIBase baseDialog = null;               //このダイアログのBase

    /// <summary>
    /// Screen name that a plain back click passes to RsGUIManager.ReqScreen; set by
    /// UpsateButtonToggle or ForceSetButton.
    /// </summary>
    private string prevScreen;

    void Start()
    {
        if (this.FixedPos) {
            // The x value is the screen centre minus 320 units scaled by height/1136, with y at
            // the bottom edge. On a 1920x1080 screen it is 960 - 320*1080/1136 ≈ 655.8 px.
            this.transform.position = RsGUIManager.uiCamera.cachedCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f + -320f * Screen.height / 1136f, 0f, 0f));
        }
        // A nonzero index here means it was forced or serialized beforehand, and auto-detection
        // would overwrite it.
        if (cToggleButton.indexValue != (int)category.NONE) return;
        UpsateButtonToggle();
    }

    /// <summary>
    /// 強制ボタンセット
    /// </summary>
    /// <param name="screen"></param>
    /// <param name="index"></param>
    public void ForceSetButton(string screen, int index)
    {
        // Sets both the navigation target and the look; a nonzero index set before Start also
        // stops Start from recomputing it.
        this.prevScreen = screen;
        cToggleButton.indexValue = index;
    }

    /// <summary>
    /// 強制ボタンセット(コールバックメソッド付き)
    /// </summary>
    /// <param name="func"></param>
    /// <param name="index"></param>
    public void ForceSetButtonFunc(System.Action func, int index)
    {
        // prevScreen is left as it is, since the callback takes priority over navigation in
        // OnClick_back.
        this.CallBackFunc = func;
        cToggleButton.indexValue = index;
    }

    /// <summary>
    /// トグルの切り替え
    /// </summary>
    public void UpsateButtonToggle()
    {
        //直前の画面を取得
        if (isDialog) {
            // In dialog mode, the name comes from RsGUIManager.currentScreen2 rather than from the
            // top of the screen stack.
            this.prevScreen = RsGUIManager.currentScreen2.name;
            LogHelper.Log("=======prev1: " + prevScreen);
        } else {
            // Takes the top of the screen stack and assumes the stack has at least one entry.
            this.prevScreen = RsGUIManager.screenStack[RsGUIManager.screenStack.Count - 1];
            LogHelper.Log("=======prev2: " + prevScreen);
        }

        // Unmatched names fall to NONE, but prevScreen keeps the unmatched name, so a back click
        // still requests that screen.
        switch (this.prevScreen) {
            case "UIScreenGuildBattle":  // ギルドバトル
                cToggleButton.indexValue = (int)category.GVG;
                break;

            case "UIScreenMyPage":  // マイページ
                cToggleButton.indexValue = (int)category.HOME;
                if (this.isProfile) {
                }
                break;

            case "Quest/UIScreenRaidTop":  // レイド
                cToggleButton.indexValue = (int)category.RAID;
                break;

            case "UIDialogRankingTop":  // ランキング
                cToggleButton.indexValue = (int)category.RANKING;
                break;

            case "Colosseum/UIScreenColosseumTop":  // PVPデッキ
                cToggleButton.indexValue = (int)category.PVP;
                break;

            case "UIScreenSmithTop":  // 鍛冶
                cToggleButton.indexValue = (int)category.SMITH;
                break;

            case "UIScreenMyStatus":  // ステータス
                cToggleButton.indexValue = (int)category.STATUS;
                break;

            case "Town/UIScreenCastleTop":  // 王宮
                cToggleButton.indexValue = (int)category.PALACE;
                break;

            case "Town/UIScreenMonsterSubjugationTop":  // 魔物掃討
                cToggleButton.indexValue = (int)category.MONSTERSUBJUGATIONTOP;
                break;

            case "Story/UIScreenStoryTop":  // ストーリートップ
                cToggleButton.indexValue = (int)category.STORY_TOP;
                break;

            case "Gacha/UIScreenGachaTop":  // 召喚ガチャ
                cToggleButton.indexValue = (int)category.GACHATOP;
                break;

            case "UIScreenSocialTop":  // 交友
                cToggleButton.indexValue = (int)category.SOCIAL_TOP;
                if (this.isProfile) {
                }
                break;

            case "UIScreenSocialAccessHistory":
                cToggleButton.indexValue = (int)category.SOCIAL_TOP;
                // Access history shows the social button and also rewrites the target, so back
                // goes to the social top instead of returning to the history screen.
                this.prevScreen = "UIScreenSocialTop";
                break;

            // コロシアム対戦モードページ
            case "Colosseum/Pvp/UIScreenBattleLeague":
                cToggleButton.indexValue = (int)category.BATTLELEAGUE;
                break;

            case "Guild/UIScreenGuildTop":  // ギルドトップ
                cToggleButton.indexValue = (int)category.GUILD;
                if (this.isProfile) {
                }
                break;


            case "Town/UIScreenBlackMarketTop":  // ブラックマーケット
                cToggleButton.indexValue = (int)category.BLACK_MARKET;
                break;

            case "Fullmoon/UIScreenFullMoonTop":  // フルムーン経験値変換
                cToggleButton.indexValue = (int)category.EVENT;
                break;

            case "Gacha/UIScreenGachaAvatarList":  // アバター召喚
                cToggleButton.indexValue = (int)category.AVATARGACHATOP;
                break;

            case "Gacha/UIScreenGachaSSRTicket":  // SSRチケット召喚
                cToggleButton.indexValue = (int)category.SSRTICKET_GACHA;
                break;

            case "AvalonWar/UIScreenAvalonWarTop":
                cToggleButton.indexValue = (int)category.AVALON_WAR;
                break;

            default:
                cToggleButton.indexValue = (int)category.NONE;
                break;
        }

        // Applied after the switch so that a forced dialog target wins over the screen match.
        if(this.backDialog != 0) {
            cToggleButton.indexValue = this.backDialog;
        }
    }

    /// <summary>
    /// Creates the part under the dialog, gives its panel a depth one above the dialog's current
    /// maximum so it draws on top, then recalculates the dialog's maximum so it includes the new
    /// panel. FixedPos stays false here.
    /// </summary>
    public static UIPartsCommonBack Create(UIBase _ui)
    {
        UIPanel[] panels = _ui.GetComponentsInChildren<UIPanel>(true);
        UIPartsCommonBack back = RsGUIManager.CreateUI<UIPartsCommonBack>("UIPartsCommonBack", _ui, true);
        back.GetComponent<UIPanel>().depth = (int)_ui.maxDepth + 1;
        _ui.culculateMaxDepth();
        back.baseDialog = _ui;
        return back;
    }

    /// <summary>
    /// No depth change and no base dialog are set, so dialog-removal clicks have no dialog to act
    /// on; FixedPos defaults to true.
    /// </summary>
    public static UIPartsCommonBack Create(GameObject _parentObj, bool _fixedPos = true)
    {
        UIPartsCommonBack back = RsGUIManager.CreateUI<UIPartsCommonBack>("UIPartsCommonBack", _parentObj, true);
        back.FixedPos = _fixedPos;
        return back;
    }

    /// <summary>
    /// Depth goes one above the given panel; the base dialog is optional and may stay null.
    /// </summary>
    public static UIPartsCommonBack Create(UIPanel _ui, bool fixedPos = true, UIBase base_ui = null)
    {
        UIPartsCommonBack back = RsGUIManager.CreateUI<UIPartsCommonBack>("UIPartsCommonBack", _ui, true);
        back.GetComponent<UIPanel>().depth = _ui.depth + 1;
        back.FixedPos = fixedPos;
        back.baseDialog = base_ui;
        return back;
    }

    /// <summary>
    /// When the stack top is the status screen, the entry below it and the status mode choose
    /// PVP_DECK or STATUS. That case needs at least two stack entries. Example: a stack ending in
    /// Colosseum/UIScreenColosseumTop, then UIScreenMyStatus, with mode TYPE_COLOSSEUM, forces
    /// index 12 (PVP_DECK). Being nonzero, Start keeps it. For any other screen, the index is left
    /// for Start to detect.
    /// </summary>
    public static UIPartsCommonBack CreateStatusDeck(GameObject _parentObj)
    {
        string prevScreen = RsGUIManager.screenStack[RsGUIManager.screenStack.Count -1];

        UIPartsCommonBack back = Create(_parentObj);
        switch (prevScreen) {
            case "UIScreenMyStatus":
                string lastScreen = RsGUIManager.screenStack[RsGUIManager.screenStack.Count - 2];
                bool iscolosseum = false;

                if (lastScreen.CompareTo("Colosseum/UIScreenColosseumTop") == 0) {
                    iscolosseum = true;
                }
                if (lastScreen.CompareTo("Colosseum/Pvp/UIScreenBattleLeague") == 0) {
                    iscolosseum = true;
                }

                if (iscolosseum == true && masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM) {
                    back.ForceSetButton("UIScreenMyStatus", (int)category.PVP_DECK);
                } else {
                    back.ForceSetButton("UIScreenMyStatus", (int)category.STATUS);
                }
                break;
            default:
                break;
        }
        return back;
    }

    static Dictionary<string, int> ForceBackDialogScreenDict = new Dictionary<string, int>() {
        {"UIScreenMyStatus",0 },
        {"UIScreenAvatarEquip",1 },
    };

    static Dictionary<string, int> ForceBackNotDialogScreenDict = new Dictionary<string, int>() {
        { "Gacha/UIScreenGachaSSRTicket",3 },
        { "Gacha/UIScreenGachaPonchoTicket",3 },
    };

    /// <summary>
    /// Checks in a fixed priority order: profile mode first, then the callback, then dialog-back,
    /// then the raid category, then the exchange ticket screen, and finally a plain screen request.
    /// </summary>
    private void OnClick_back()
    {
        if (this.isProfile) {
            // From the exchange ticket start-up screen, a profile back clears and drops the
            // profile view history and closes only the base dialog. Any other profile back closes
            // every dialog.
            if (this.prevScreen == "Town/UIScreenExchangeTicketStartUp") 
            {
                LogHelper.Log("dev_log _____ AAA");
                if (masterDataManager.profileWork.viewHistory != null) {
                    masterDataManager.profileWork.viewHistory.Clear();
                    masterDataManager.profileWork.viewHistory = null;
                }

                RsGUIManager.RemoveDialog(this.baseDialog);
            } else {
                OnClick_RemoveDialogAll();
            }
        } else {
            if (this.CallBackFunc != null) {
                LogHelper.Log("dev_log _____ BBB");
                CallBackFunc();
            } else if (this.isDialogBack) {
                LogHelper.Log("dev_log _____ CCC");
                // With dialog-back on but no base dialog, the click does nothing.
                if (baseDialog != null) {
                    LogHelper.Log("dev_log _____ DDD");
                    RsGUIManager.RemoveDialog(this.baseDialog);
                }
            } else {
                LogHelper.Log("dev_log _____ EEE" );
                // This tests the index, not the screen name, so a RAID index set by force or
                // backDialog also restarts the raid instead of requesting prevScreen.
                if (cToggleButton.indexValue == (int)category.RAID) {
                    LogHelper.Log("dev_log _____ FFF");
                    RaidBattleManager.InitRaid();
                } else {
                    LogHelper.Log("dev_log _____ GGG");
                    if (this.prevScreen == "Town/UIScreenExchangeTicketStartUp") {
                        LogHelper.Log("dev_log _____ hhh");
                        RsGUIManager.RemoveDialog(this.baseDialog);
                    } else {
                        LogHelper.Log("dev_log _____ iii" );
                        // Requests whatever name prevScreen holds, including names that matched no
                        // category.
                        RsGUIManager.ReqScreen(this.prevScreen);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes every dialog and then clears the profile view history before dropping it.
    /// </summary>
    private void OnClick_RemoveDialogAll() {
        RsGUIManager.RemoveDialogAll(true);
        if (masterDataManager.profileWork.viewHistory != null) {
            masterDataManager.profileWork.viewHistory.Clear();
            masterDataManager.profileWork.viewHistory = null;
        }
    }
}
