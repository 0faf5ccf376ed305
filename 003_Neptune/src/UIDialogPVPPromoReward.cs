/*
 * Plays the promotion screen after a rank-up. Init shows the new league's name and loads its icon
 * into both side textures. When shown, StartTalk builds a talk key and plays the talk only for
 * beginner leagues; either way, the flow reaches TalkEnd. TalkEnd shows the first rank-up reward
 * in a common reward dialog and closes this dialog half a second after that one closes, or closes
 * at once when there is no reward. Without BattleResultData, rank falls back to 1 in Init and
 * TalkEnd, but to the player's stored rank in the talk methods.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIDialogPVPPromoReward : UIDialog
{
	[SerializeField]
	private TextMeshPro TMPro_RankName;

	[SerializeField]
	private UITexture textureIconL;

	[SerializeField]
	private UITexture textureIconR;

	[SerializeField]
	private UIViewAssetSummary View_Asset;

	/// <summary>
	/// Battle result carrying afterRank and the rank-up reward list. It must be assigned before
	/// Init to take effect; while null, the fallbacks above apply.
	/// </summary>
	public uBattleTowerBattle BattleResultData { get; set; }

	protected override IEnumerator Init()
	{
		int _rank = 1;
		if (this.BattleResultData != null)
		{
			_rank = this.BattleResultData.afterRank;
		}
		BattleTowerRankData _rankData = masterDataManager.Instance.GetBattleTowerRankData(_rank);
		this.TMPro_RankName.text = _rankData.RankName;
		RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(_rankData.Rank, delegate(Texture2D x)
		{
			this.textureIconL.mainTexture = x;
		});
		RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(_rankData.Rank, delegate(Texture2D x)
		{
			this.textureIconR.mainTexture = x;
		});
		// The asset view is always hidden here; rewards are shown through the common reward dialog
		// instead.
		this.View_Asset.gameObject.SetActive(false);
		yield break;
	}

	protected override void OnShown()
	{
		this.StartTalk();
	}

	private void StartTalk()
	{
		string talkKey = string.Empty;
		talkKey += "RANKUP_" + ((this.BattleResultData != null) ? this.BattleResultData.afterRank : masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank).ToString();
		// afterRank 5 with a non-empty reward list gives RANKUP_5_FIRST_UP, while a null or empty
		// list gives RANKUP_5_SECOND_UP. With no result data, the player's stored rank is used and
		// the middle part is always FIRST.
		talkKey = talkKey + "_" + ((this.BattleResultData == null || (this.BattleResultData.rewardRankUpList != null && this.BattleResultData.rewardRankUpList.Count > 0)) ? "FIRST" : "SECOND");
		talkKey += "_UP";
		int rank = (this.BattleResultData != null) ? this.BattleResultData.afterRank : masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;
		BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(rank);
		// Non-beginner leagues skip the talk and go straight to TalkEnd.
		if (!battleTowerRankData.IsBeginnerLeague)
		{
			this.TalkEnd();
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, this._StartTalk(talkKey));
		}
	}

	private IEnumerator _StartTalk(string TalkKey)
	{
		LogHelper.Log("_StartTalk(" + TalkKey + ")");
		int _newRank = (this.BattleResultData != null) ? this.BattleResultData.afterRank : masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;
		BattleTowerRankData currentRankData = masterDataManager.Instance.GetBattleTowerRankData(_newRank);
		// The league name is registered as the LEAGUE_NAME macro before StartTalk. The talk's end
		// callback continues to TalkEnd.
		RsSingleton<TalkManager>.Instance.AddMacro("LEAGUE_NAME", currentRankData.RankName);
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_colosseum_001");
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, delegate(int x)
		{
			this.TalkEnd();
		}, TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
		yield break;
	}

	private void TalkEnd()
	{
		if (this.BattleResultData != null && this.BattleResultData.rewardRankUpList != null && this.BattleResultData.rewardRankUpList.Count > 0)
		{
			// Only the first entry of the reward list is shown.
			uBattleTowerBattleRewardData data = this.BattleResultData.rewardRankUpList[0];
			int rank = 1;
			if (this.BattleResultData != null)
			{
				rank = this.BattleResultData.afterRank;
			}
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(rank);
			UIDialogCommonReward uidialogCommonReward = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, delegate(int x)
			{
				// Closing the reward dialog closes this one 0.5s later through DelayClose.
				RsUtil.StartCoroutineSafe(this, this.DelayClose());
			}, null);
			uidialogCommonReward.DirectTitle = rankData.RankName + "\n初昇格報酬";
			uidialogCommonReward.SetAssetValues((masterDataManager.eAssetCategory)data.assetCategoryId, data.assetValue, data.assetNum);
		}
		else
		{
			base.OnClick_BackButton();
		}
	}

	private IEnumerator DelayClose()
	{
		yield return new WaitForSeconds(0.5f);
		base.OnClick_BackButton();
		yield break;
	}
}
