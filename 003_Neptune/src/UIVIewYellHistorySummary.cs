/*
 * Fills one entry of the yell history list from a uUserAreData record. Assigning a different
 * record through UserYellData sets isChanged. CoApplyParam then writes the record's fields into
 * whichever widgets are assigned, skipping any that are missing.
 */
using System.Collections;
using System;
using UnityEngine;

/*
UIView UIVIewYellHistorySummary
*/
public class UIVIewYellHistorySummary : UIView
{
	[SerializeField] private UITexture textureAvatarIcon;
	[SerializeField] private UILabel labelUserName;
	[SerializeField] private UILabel labelPostTime;
	[SerializeField] private UILabel labelComment;
	[SerializeField] private UILabel labelRank;
	[SerializeField] private UILabel labelTotalStatus;
	[SerializeField] private UILabel labelBtRank;

	uUserAreData _userYellData;
	public uUserAreData UserYellData
	{
		get
		{
			return _userYellData;
		}
		set
		{
			// Assigning the same reference again leaves isChanged untouched.
			if (_userYellData != value)
			{
				_userYellData = value;
				isChanged = true;
			}
		}
	}

	protected override IEnumerator CoApplyParam()
	{
		if (textureAvatarIcon)
		{
			// The texture is applied in the callback once loading finishes, which can be after
			// this coroutine has ended.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_userYellData.jobAvatarId, (Texture2D texture) =>
			{
				textureAvatarIcon.mainTexture = texture;
			});
		}

		if (labelUserName)
		{
			labelUserName.text = _userYellData.nickname;
		}

		if (labelPostTime)
		{
			// createTime must be a string DateTime.Parse accepts; it is shown as two-digit
			// month/day and 24-hour hour:minute.
			labelPostTime.text = DateTime.Parse(_userYellData.createTime).ToString("MM/dd HH:mm");
		}

		if (labelComment)
		{
			labelComment.text = _userYellData.nickname;
		}

		if (labelRank)
		{
			labelRank.text = "ランク" + _userYellData.level;
		}

		if (labelTotalStatus)
		{
			labelTotalStatus.text = _userYellData.totalStatus.ToString();
		}

		if (labelBtRank)
		{
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(_userYellData.btRank);
			// A btRank with no master entry clears the label instead of leaving older text.
			if (rankData == null)
			{
				labelBtRank.text = string.Empty;
			}
			else
			{
				labelBtRank.text = rankData.RankName;
			}
		}

		yield break;
	}
}
