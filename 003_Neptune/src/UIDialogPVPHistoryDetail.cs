/*
 * Shows the detail of one tower battle result. SetData stores the record, and Init derives the
 * before and after rank data to pick the header, win/lose and per-side result states, then fills
 * the attack and defense views and repositions the table. The OK button goes through the job
 * level-up dialog only when the job level rose; in both cases BackToTop then leaves the battle
 * stage and switches screens. SetData has to be called before Init runs, since every step reads
 * the stored record.
 */
using UnityEngine;
using System.Collections;

using MasterData;
using Master;

public class UIDialogPVPHistoryDetail : UIDialog 
{
	uBattleTowerBattle _battleResultData;

	[SerializeField]
	UIScrollView Scroll_All;
	[SerializeField]
	UITable Table_Layout;

	[SerializeField]
	UICompositeToggle Toggle_WinOrLose;
	[SerializeField]
	UITexture Texture_ResultBg;

	[SerializeField]
	UICompositeToggle Toggle_Header;

	[SerializeField]
	UICompositeToggle Toggle_AttackResult;
	[SerializeField]
	UICompositeToggle Toggle_DefenseResult;

	[SerializeField]
	UIViewPvpResultsRoundSummary View_AttackResult;
	[SerializeField]
	UIViewPvpResultsRoundSummary View_DefenseResult;

	public void SetData(uBattleTowerBattle _data)
	{
		_battleResultData=_data;
	}

	protected override IEnumerator Init()
	{
        uBattleTowerUserStatusData _pvpData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;

        int oldRank = _battleResultData.beforeRank;
        BattleTowerRankData oldRankData = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

        int newRank = _battleResultData.afterRank;
        // Example: beforeRank 5 and afterRank 5 with isRankUp set give newRank 6, so newRankData
        // is looked up for the rank the player moved into.
        if (_battleResultData.isRankUp && oldRank == newRank)
        {
            // ランク未変動だけど昇格してるケースを補正
            newRank++;
        }
        BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(newRank);

        // Index 0 is for a total win; any other total result, not only a loss, gives 1.
        Toggle_WinOrLose.indexValue = (_battleResultData.result.total == uBattleTowerBattleResult.eResult.Win) ? 0 : 1;

        // Leaving the beginner league is checked first, so it takes the header even if
        // isRankUpBattle is also positive.
        if (_battleResultData.isRankUp && oldRankData.IsBeginnerLeague && !newRankData.IsBeginnerLeague)
        {
            Toggle_Header.indexValue = 2;
        }
        else if (_battleResultData.isRankUpBattle > 0)
        {
            Toggle_Header.indexValue = 1;
            // Each toggle is on only when that side was lost.
            Toggle_AttackResult.booleanValue = _battleResultData.result.attack == uBattleTowerBattleResult.eResult.Lose;
            Toggle_DefenseResult.booleanValue = _battleResultData.result.defense == uBattleTowerBattleResult.eResult.Lose;
        }
        else
        {
            Toggle_Header.indexValue = 0;
        }


        View_AttackResult.ApplyParam(_battleResultData, true);
        // An Invalid defense result hides the defense view instead of filling it.
        if (_battleResultData.result.defense == uBattleTowerBattleResult.eResult.Invalid)
        {
            View_DefenseResult.gameObject.SetActive(false);
        }
        else
        {
            View_DefenseResult.gameObject.SetActive(true);
            View_DefenseResult.ApplyParam(_battleResultData, true);
        }

        // The table is repositioned one frame after the views are filled and the defense view is
        // shown or hidden.
        yield return null;
        Table_Layout.Reposition();

        yield return null;

		yield break;
	}

	protected void OnClick_OkButton()
	{
        // Only a rise in job level opens the job level-up dialog, whose callback calls BackToTop;
        // otherwise BackToTop runs at once.
        if(_battleResultData.afterJobLevel > _battleResultData.beforeJobLevel)
        {
            UIDialogJobLvUp _instance = RsGUIManager.ReqDialog<UIDialogJobLvUp>("Job/UIDialogJobLvUp", false, (x) => {
                BackToTop();
            });

            uJobListData job = _battleResultData.userStatus.userData.jobData;
            _instance.Initialize(job.jobId, job.jobAvatarId, _battleResultData.beforeJobLevel, _battleResultData.afterJobLevel);
        }
        else
        {
            BackToTop();
        }
	}

    void BackToTop()
    {
        AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);

        if (_battleResultData.ExistsSpecialReward)
        {
            // 特別報酬がある時はコロシアムトップへ戻る
            RsGUIManager.CameraFadeBlackOut(0.0f, () => { });
            RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop");
        }
        else
        {
            // 特別報酬がなければそのまま画面更新して戻る
            RsGUIManager.ReqScreen<UIScreenBattleLeague>("Colosseum/Pvp/UIScreenBattleLeague", true);
        }
    }
}
