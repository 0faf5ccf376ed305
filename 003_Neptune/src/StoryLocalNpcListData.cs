using UnityEngine;
using System;

/// <summary>
/// フルムーン/ストーリー/ローカルNPC一覧リスト情報
/// </summary>
[System.Serializable]
public class StoryLocalNpcListData : response_BASE
{
	/// <summary>
	/// 行クエスト/フルムーン/ストーリー/ローカルNPC一覧リストID情報ID
	/// </summary>
	public int StoryLocalNpcListId;
	/// <summary>
	/// 優先度
	/// </summary>
	public int Priority;
	/// <summary>
	/// 名前
	/// </summary>
	public string Name;
	/// <summary>
	/// アセットシンボル
	/// </summary>
	public string AssetSymbol;
	/// <summary>
	/// アルファベット表記の名前
	/// </summary>
	public string AlphabetName;
	/// <summary>
	/// タイトル
	/// </summary>
	public string Title;
	/// <summary>
	/// 概要
	/// </summary>
	public string Description;
	/// <summary>
	/// NextOpenフラグ
	/// </summary>
	public bool IsNextOpenNpc;
	/// <summary>
	/// レジェンドカードID
	/// </summary>
	public int LegendCardId;
}
