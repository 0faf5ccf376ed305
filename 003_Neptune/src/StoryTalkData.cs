using UnityEngine;
using System;

/// <summary>
/// フルムーンストーリー/会話名情報
/// </summary>
[System.Serializable]
public class StoryTalkData : response_BASE
{
	/// <summary>
	/// These are fixed StoryTalkId values that the code compares against.
	/// </summary>
	public static readonly int STORY_TALK_ID_FULLMOON_OP = 5;
	public static readonly int STORY_TALK_ID_FULLMOON_ED = 6;

	/// <summary>
	/// 動画種類
	/// </summary>
	public enum TYPE
	{
		/// <summary>
		/// タイムラインオープニング
		/// </summary>
		TIMELINE_OP = 1,
		/// <summary>
		/// ムービーの再生
		/// </summary>
		MOVIE = 2,
		/// <summary>
		/// アニメーターで作られたムービー
		/// </summary>
		ANIMATOR = 3,
	}

	public int StoryTalkId;			// フルムーンストーリー/会話名情報ID
	public int StoryTalkCampaignId;	// フルムーン/ストーリー/会話名/キャンペーン設定情報ID
	/// <summary>
	/// The enum starts at 1, so a value of 0 matches no named member.
	/// </summary>
	public TYPE Type;				// 動画タイプ
	public string TalkName;			// 会話名
	public string IconBandleName;	// コンテンツアイコン用バンドル名
	public int AlwaysFlg;			// では常に表示するか否か
	public string BannerBundleName;	// 告知バナー用バンドル名
}
