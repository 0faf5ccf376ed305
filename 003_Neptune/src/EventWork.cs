/*
 * Holds raid event state in public fields of a class derived from RsSingleton<EventWork>: event,
 * movie and banner ids and data, boss and item names, and callbacks that other code sets and
 * invokes; the class has no logic of its own.
 */
using UnityEngine;

/// <summary>
/// イベントの動き
/// レイドイベントクエスト用
/// </summary>
public class EventWork : RsSingleton<EventWork>
{
	public int EventType;			//コレでムービーを切り替える
	public int MovieType;			//ムービーのタイプ☆演出
	public int EventId;
	public string MoviePath;		//ムービーのファイルパス
	/// <summary>
	/// Names start as empty strings rather than null.
	/// </summary>
	public string itemName = string.Empty;
	public string bossName = string.Empty;
	public int EventMovieId;			//======会話による動き
	/// <summary>
	/// Action fields stay null until assigned, so callers must check them before invoking.
	/// </summary>
	public System.Action OneTimeEndCallback;		//頭にワンが付く系。撃破演出終了時に呼ぶコールバック。（応援クエストで利用。）

    public System.Action SuperOneTimeEndCallback;  // スーパーシロップイベントで利用

    public int SubjugationCount;		//撃破数（応援クエストで利用。）
	public Material TextureRewardMat;

    public int TapBannerId;
    public APIResponseSystemBannerListData TapBannerData;
    public APIResponseSystemBannerListData BannerData_FullMoon;
    public APIResponseSystemBannerListData BannerData_ErrandRodori;
    public APIResponseSystemBannerListData BannerData_Mine;
    public APIResponseSystemBannerListData BannerData_JokerHouse;
    public APIResponseSystemBannerListData BannerData_MetalRush;

    public bool IsRareRaidEd;

    /// <summary>
    /// トーク演出のタイプ
    /// </summary>
    public enum TALK_EVENT
    {
        SAKURA,
        GUY,
        RODRI,
        LAPIS,
        EXCALIBUR,
        DAMOCLES,
    };
}
