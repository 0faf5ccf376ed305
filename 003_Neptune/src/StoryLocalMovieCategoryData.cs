using UnityEngine;
using System;

/// <summary>
/// フルムーン/ストーリー/ローカル動画/カテゴリ情報
/// </summary>
[System.Serializable]
public class StoryLocalMovieCategoryData : response_BASE
{
	/// <summary>
	/// フルムーン/ストーリー/ローカル動画/カテゴリ情報ID
	/// </summary>
	public int StoryLocalMovieCategory;
	/// <summary>
	/// 優先度
	/// </summary>
	public int Priority;
	/// <summary>
	/// アセットバーンドル名
	/// </summary>
	public string BundleName;
}
