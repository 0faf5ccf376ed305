/*
 * Serializable row of per-event assets for the guild-battle screens, keyed by EventTypeId. Each
 * string names an image, background, header, button, 3D floor or wall resource, or a panel, text
 * or outline colour, grouped by the screen that shows it. It derives from response_BASE like the
 * other master rows, and GvgLocalEventResourcesMasterData stores a list of these rows in an asset.
 */
using UnityEngine;
using System;

[Serializable]
//	ギルド-イベントリソース
public class GvgLocalEventResourcesData : response_BASE
{
	/// <summary>
	/// The only non-string field in the row; every other field is text.
	/// </summary>
	public int				EventTypeId;								// GvgLocalEventResources_ID
	public string			HomeGuildbtnReady;							// ホーム_ギルドボタン_準備中
	public string			HomeGuildbtnOpenBg;							// ホーム_ギルドボタン_オープン中背景
	public string			HomeGuildbtnOpenFront;						// ホーム_ギルドボタン_オープン中前景
	public string			OpeningShield;								// オープニング_盾
	public string			OpeningDragon;								// オープニング_龍
	public string			OpeningDeco;								// オープニング_装飾
	public string			OpeningWord;								// オープニング_文字
	public string			OpeningWordBattle;							// オープニング_文字バトル画面用
	public string			OpeningDescription;							// オープニング_ゲーム説明
	public string			GuildTopHelp;								// ギルドトップ_ヘルプ
	public string			GuildTopHeader;								// ギルドトップ_ヘッダー
	public string			GuildTopBg;									// ギルドトップ_背景
	public string			GuildTopDetailbtn;							// ギルドトップ_詳細ボタン
	public string			GuildTopGvgbtnOpen;							// ギルドトップ_戦争中へ進むボタン
	public string			GuildTopGvgbtnReady;						// ギルドトップ_戦争準備中ボタン
	public string			GvgDetailHeader;							// 戦争詳細_ヘッダー
	public string			GvgDetailRewardBanner;						// 戦争詳細_報酬アイコン横帯
	/// <summary>
	/// Colours are held as plain strings here, and nothing in this class parses them, so their text
	/// format is whatever the reading code expects.
	/// </summary>
	public string			GvgDetailPanelColor1;						// 戦争詳細_説明パネル色1
	public string			GvgDetailTextColor1;						// 戦争詳細_説明テキスト色1
	public string			GvgDetailOutlineColor1;						// 戦争詳細_説明テキスト縁色1
	public string			GvgDetailPanelColor2;						// 戦争詳細_ランキングマスターパネル色2
	public string			GuildMenuTabBtn;							// ギルドメニュー_タブボタン
	public string			GuildMenuTabColor;							// ギルドメニュー_タブ選択時パネル色
	public string			GuildMenuDetailBtn;							// ギルドメニュー_詳細ボタン
	public string			GvgHistoryHeader;							// 戦争履歴_ヘッダー
	public string			GvgHistoryPanelColor;						// 戦争履歴_パネル色
	public string			GvgHistoryParts;							// 戦争履歴_部品
	public string			RankingHeader;								// 戦争ランキング_ヘッダー
	public string			EventName;									//イベント名
	public string			GvgTopBg2d;									// GVGトップの背景の2D素材
	public string			GvgTopBg2d12;								// GVGトップの背景の2D素材(12時から)
	public string			GvgBg3dFloor;								// GVGの背景の3Dの地面
	public string			GvgBg3dWall;								// GVGの背景の3Dの壁
}			
