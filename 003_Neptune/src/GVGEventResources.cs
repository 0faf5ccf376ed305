/*
 * Serves per-event art names, text and colors for the guild battle screens from master data
 * records. Each accessor takes an optional event type, resolves a record through GetRecord on
 * every call and returns one field. Color fields are parsed from HTML-style strings through
 * ConvertColor. The default -1 means the current grand prix event. Any type without a record falls
 * back to the NORMAL_GPX record, so screens show that record's assets when an event has no entry.
 */
using UnityEngine;

/// <summary>
/// ギルド対抗戦リソース表示用クラス
/// </summary>
public class GVGEventResources
{
    public const int NORMAL_GVG = 9999;
    /// <summary>
    /// Event type used as the default when no grand prix info is loaded, and as the fallback when a
    /// lookup finds no record.
    /// </summary>
    public const int NORMAL_GPX = 0;

    /// <summary>
    /// Resolves the record in two steps. Example: with the default -1 and UserGrandPrixBaseInfo
    /// null, the type becomes 0 and the record for 0 is returned. With CurrentEventType 5 and no
    /// record for 5, the second lookup returns the record for 0. An explicit type such as
    /// NORMAL_GVG is looked up as given and falls back the same way.
    /// </summary>
    private static GvgLocalEventResourcesData GetRecord(int _eventType)
    {
        if (_eventType == -1)
        {
            if (masterDataManager.Instance.UserGrandPrixBaseInfo == null)
            {
                _eventType = NORMAL_GPX;
            }
            else
            {
                _eventType = masterDataManager.Instance.UserGrandPrixBaseInfo.CurrentEventType;
            }
        }
        GvgLocalEventResourcesData record = masterDataManager.Instance.GetGvgLocalEventResourcesData(_eventType);
        if (record == null)
        {
            record = masterDataManager.Instance.GetGvgLocalEventResourcesData(NORMAL_GPX);
        }
        return record;
    }

    /// <summary>
    /// Parses strings such as "#RRGGBB" or "#RRGGBBAA" with Unity's ColorUtility. The bool result
    /// is not checked, so the returned color is whatever the call wrote to the out argument.
    /// </summary>
    private static Color ConvertColor(string _htmlColor)
    {
        Color color = Color.white;
        ColorUtility.TryParseHtmlString(_htmlColor, out color);
        return color;
    }
    
    /// <summary>
    /// gvgtop_guildbtn_ready;ギルドメニュー申込中用ボタン
    /// </summary>
    public static string HomeGuildbtnReady(int _eventType = -1)
    {
        // Calling with no argument reads the record of the event in progress. Passing an explicit
        // type shows that event's art instead.
        return GetRecord(_eventType).HomeGuildbtnReady;
    }
    /// <summary>
    /// gvgtop_guildbtn_open_bg;ギルドメニュー開催中用ボタン(背景)
    /// </summary>
    public static string HomeGuildbtnOpenBg(int _eventType = -1)
    {
        return GetRecord(_eventType).HomeGuildbtnOpenBg;
    }
    /// <summary>
    /// gvgtop_guildbtn_open_front;ギルドメニュー開催中用ボタン(前景)
    /// </summary>
    public static string HomeGuildbtnOpenFront(int _eventType = -1)
    {
        return GetRecord(_eventType).HomeGuildbtnOpenFront;
    }

    /// <summary>
    /// gvgtop_opening_shield;デコレーション盾部分
    /// </summary>
    public static string OpeningShield(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningShield;
    }
    /// <summary>
    /// gvgtop_opening_dragon;デコレーションドラゴン部分
    /// </summary>
    public static string OpeningDragon(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningDragon;
    }
    /// <summary>
    /// gvgtop_opening_deco;デコレーション盾飾り
    /// </summary>
    public static string OpeningDeco(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningDeco;
    }
    /// <summary>
    /// gvgtop_opening_word;デコレーション 文字
    /// </summary>
    public static string OpeningWord(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningWord;
    }
    /// <summary>
    /// gvgtop_opening_word_battle;戦闘中ロゴ(進行状況表示時に使用)
    /// </summary>
    public static string OpeningWordBattle(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningWordBattle;
    }
    /// <summary>
    /// gvgtop_opening_description_otoku;月末ロゴ(戦闘中以外)
    /// </summary>
    public static string OpeningDescription(int _eventType = -1)
    {
        return GetRecord(_eventType).OpeningDescription;
    }

    /// <summary>
    /// gvgtop_help_header;ヘルプボタン(世界)
    /// </summary>
    public static string GuildTopHelp(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildTopHelp;
    }
    /// <summary>
    /// gvgtop_guild_header;ギルド対抗戦トップ上部
    /// </summary>
    public static string GuildTopHeader(int _eventType = -1)
    {
        // As with every accessor, a type without its own record returns the NORMAL_GPX record's
        // header name.
        return GetRecord(_eventType).GuildTopHeader;
    }
    /// <summary>
    /// gvgtop_guild_bg;ギルド対抗戦トップ背景
    /// </summary>
    public static string GuildTopBg(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildTopBg;
    }
    /// <summary>
    /// gvgtop_detail_btn;ギルド対抗戦詳細ボタン
    /// </summary>
    public static string GuildTopDetailBtn(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildTopDetailbtn;
    }
    /// <summary>
    /// gvgtop_gvgbtn_ready;ギルドメニュー申込中用ボタン
    /// </summary>
    public static string GuildTopGvgBtnReady(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildTopGvgbtnReady;
    }
    /// <summary>
    /// gvgtop_gvgbtn_open;ギルドメニュー開催中用ボタン
    /// </summary>
    public static string GuildTopGvgBtnOpen(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildTopGvgbtnOpen;
    }

    /// <summary>
    /// gvgdetail_header;詳細画面上部
    /// </summary>
    public static string GvgDetailHeader(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgDetailHeader;
    }
    /// <summary>
    /// gvgdetail_rewardbanner;詳細画面報酬表示バナー
    /// </summary>
    public static string GvgDetailRewardBanner(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgDetailRewardBanner;
    }
    /// <summary>
    /// gvgdetail_panelcolor1;詳細画面パネル色(累計ギルド報酬)
    /// </summary>
    public static Color GvgDetailPanelColor1(int _eventType = -1)
    {
        // Each call repeats both the record lookup and the color parse; no result is kept between
        // calls.
        return ConvertColor(GetRecord(_eventType).GvgDetailPanelColor1);
    }
    /// <summary>
    /// gvgdetail_textcolor1;詳細画面文字色(累計ギルド報酬)
    /// </summary>
    public static Color GvgDetailTextColor1(int _eventType = -1)
    {
        return ConvertColor(GetRecord(_eventType).GvgDetailTextColor1);
    }
    /// <summary>
    /// gvgdetail_outlinecolor1;詳細画面アウトライン色(累計ギルド報酬)
    /// </summary>
    public static Color GvgDetailOutlineColor1(int _eventType = -1)
    {
        return ConvertColor(GetRecord(_eventType).GvgDetailOutlineColor1);
    }
    /// <summary>
    /// gvgdetail_panelcolor2;詳細画面パネル色(貢献者ボーナス)
    /// </summary>
    public static Color GvgDetailPanelColor2(int _eventType = -1)
    {
        // Uses the same lookup and parse as the other color accessors, so an event type without a
        // record yields the default record's panel color.
        return ConvertColor(GetRecord(_eventType).GvgDetailPanelColor2);
    }

    /// <summary>
    /// menu_guild_tabbtn;ギルドメニュータブボタン
    /// </summary>
    public static string GuildMenuTabBtn(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildMenuTabBtn;
    }
    /// <summary>
    /// gvgdetail_tabcolor;詳細画面タブ色(ギルド殿堂、貢献者殿堂)
    /// </summary>
    public static Color GuildMenuTabColor(int _eventType = -1)
    {
        return ConvertColor(GetRecord(_eventType).GuildMenuTabColor);
    }
    /// <summary>
    /// gvgdetail_detailbtn;詳細画面ボタン
    /// </summary>
    public static string GuildMenuDetailBtn(int _eventType = -1)
    {
        return GetRecord(_eventType).GuildMenuDetailBtn;
    }

    /// <summary>
    /// gvgdetail_historyheader;戦歴画面上部
    /// </summary>
    public static string GvgHistoryHeader(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgHistoryHeader;
    }
    /// <summary>
    /// gvgdetail_historycolor;戦歴画面パネル色
    /// </summary>
    public static Color GvgHistoryPanelColor(int _eventType = -1)
    {
        return ConvertColor(GetRecord(_eventType).GvgHistoryPanelColor);
    }
    /// <summary>
    /// gvgdetail_historyparts;戦歴画面部品
    /// </summary>
    public static string GvgHistoryParts(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgHistoryParts;
    }

    /// <summary>
    /// gvgdetail_rankingheader;ランキング画面上部
    /// </summary>
    public static string RankingHeader(int _eventType = -1)
    {
        return GetRecord(_eventType).RankingHeader;
    }

    /// <summary>
    /// gvg_event;ギルド対抗戦イベント名
    /// </summary>
    public static string EventName(int _eventType = -1)
    {
        // The name comes from the same resolved record, so an event type without a record reports
        // the default record's event name.
        return GetRecord(_eventType).EventName;
    }
    
    /// <summary>
    /// gvgtop_2dbg;全2Dバトル挟まり背景(11種類持ってるもの)
    /// </summary>
    public static string GvgTopBg2d(int _eventType = -1)
    {
        // Only the stored field value is returned; no variant is chosen here.
        return GetRecord(_eventType).GvgTopBg2d;
    }
    /// <summary>
    /// gvgtop_2dbg12;12名 2Dイベント用背景(12種類持っているもの)
    /// </summary>
    public static string GvgTopBg2d12(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgTopBg2d12;
    }

    /// <summary>
    /// gvgbg_3dfloor_background;3D背景の床を何にするか
    /// </summary>
    public static string GvgBg3dFloor(int _eventType = -1)
    {
        return GetRecord(_eventType).GvgBg3dFloor;
    }
    /// <summary>
    /// gvgbg_3dwall_background;3D背景の壁を何にするか
    /// </summary>
    public static string GvgBg3dWall(int _eventType = -1)
    {
        // Floor and wall are resolved by separate calls. With the same argument and unchanged user
        // info, both come from the same record.
        return GetRecord(_eventType).GvgBg3dWall;
    }

}
