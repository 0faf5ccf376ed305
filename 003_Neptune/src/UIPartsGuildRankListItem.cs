/*
 * One row of a guild rank conditions list. A caller sets DispType and RankNum, then runs SetData.
 * SetData waits until DispType is no longer NONE and selects the display toggle. It then fills the
 * condition text from a simple message keyed by RankNum, sets the frame type and loads the rank
 * icon into the widgets for that mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using enums;

public class UIPartsGuildRankListItem : MonoBehaviour
{
	/// <summary>
	/// SetData maps these to toggle index DispType − 1: OTHER_RANK → 0, NOW_RANK → 1, BLANK → 2.
	/// </summary>
	public enum eDispType
	{
		NONE,
		OTHER_RANK,
		NOW_RANK,
		BLANK,
	}
	// トグルで表示非表示を切り替える
	[SerializeField]
	private UICompositeToggle	toggleDispType;

	[SerializeField]
	private UILabel	labelTextOther;

	[SerializeField]
	private UILabel	labelTextNow;

	[SerializeField]
	private UITexture	textureRankIconOther;

	[SerializeField]
	private UITexture	textureRankIconNow;

	// 通常枠か自分の枠に関わるトグル
	[SerializeField]
	private UICompositeToggle	toggleFrameType;
	// 自分の枠に関わるトグル
	[SerializeField]
	private UICompositeToggle	toggleOwnFrameType;


	///<summary>毎週のギルド対戦情報  GuildbattleLeagueData</summary>
	public GuildbattleLeagueData LeagueData = null;

	/// <summary>表示モード</summary>
	public eDispType DispType = eDispType.NONE;

	///<summary>表示するランキング番号</summary>
	public int RankNum = 0;

	public IEnumerator SetData()
	{
		// Polls once per frame; if DispType is never set, the coroutine never gets past this line.
		while (DispType == eDispType.NONE){ yield return null; }
		toggleDispType.indexValue = (int)DispType - 1;
		yield return null;
		// "-" stays when no message exists for a key such as "GUILD_RANK_CONDITIONS_3".
		string txt = "-";
		SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANK_CONDITIONS_" + RankNum);
		if(message != null)
		{
			txt = message.Message;
		}
		if(DispType == eDispType.NOW_RANK)
		{
			if(labelTextNow != null)
			{
				labelTextNow.text = txt;
			}
			if(toggleOwnFrameType != null)
			{
				// Ranks below 4 use own-frame index 2 and the rest use 3; other-rank rows use 0
				// and 1 below.
				toggleOwnFrameType.indexValue = ( RankNum < 4 ? 2 : 3);
			}
			if(textureRankIconNow != null)
			{
				// The icon load is awaited, so the coroutine ends only after the texture is
				// assigned; BLANK rows only get the toggle.
				yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(RankNum,(x)=>{textureRankIconNow.mainTexture = x;return;});
			}
		}else if(DispType == eDispType.OTHER_RANK)
		{
			if(labelTextOther != null)
			{
				labelTextOther.text = txt;
			}
			if(toggleFrameType != null)
			{
				toggleFrameType.indexValue = (RankNum < 4 ? 0 : 1);
			}
			if(textureRankIconOther != null)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(RankNum,(x)=>{textureRankIconOther.mainTexture = x;return;});
			}
		}
	}
}
