using UnityEngine;
using System;

/// <summary>
/// フルムーン/ストーリー/ローカル動画情報
/// </summary>
[System.Serializable]
public class StoryLocalMovieData : response_BASE
{
	/// <summary>
	/// フルムーン/ストーリー/ローカル動画情報ID
	/// </summary>
	public int StoryLocalMovieId;
	/// <summary>
	/// フルムーン/ストーリー/ローカル動画/カテゴリー情報ID
	/// </summary>
	public int StoryLocalMovieCategoryId;
	/// <summary>
	/// 動画タイプ
	/// </summary>
	public int Type;
	/// <summary>
	/// フルムーン/ストーリー/会話名
	/// </summary>
	public int TalkName;
	/// <summary>
	/// コンテンツアイコン用バンドル名
	/// </summary>
	public string IconBandleName;
	/// <summary>
	/// 告知バナー用バンドル名
	/// </summary>
	public string BannerBundleName;
}
