/*
 * Shows one raid boss: its name, icon, the player's win count against the target and the last-kill
 * reward. Buttons open the raid info and reward dialogs or start the boss's opening or ending
 * movie. RaidbossId must be set for anything to load, since Init waits while it is 0. The boss
 * image load is awaited inside Init, while the reward icon load is only started.
 */
using UnityEngine;
using System.Collections;

public class UIDialogQuestWantedRaid : UIDialog
{
    [SerializeField]
    private UILabel labelRaidName;  // レイド名.
	[SerializeField]
	private UITexture textureRaid;
	[SerializeField]
	private UITexture textureLastKillReward;
	[SerializeField]
	private UILabel progressKillNum;
	[SerializeField]
	private UILabel labelRewardDescription;
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UICompositeToggle toggleClear;
	[SerializeField]
	private UICompositeToggle toggleEd;

	private int raidbossId = 0;

	/// <summary>
	/// レイドID <see cref="raidbossId"/>.
	/// </summary>
	public int RaidbossId { get{return raidbossId;} set{raidbossId = value;} }

	private uUserRaidbossProgress progressData;

	/// <summary>
	/// Shows progress over target and turns both toggles on once progress reaches the target: 3 of
	/// 5 leaves them off, 5 of 5 turns them on.
	/// </summary>
	void SetProgressKillNum(int target,int progress)
	{
		progressKillNum.text = progress + "/" + target;
		toggleClear.booleanValue = (target <= progress);
		toggleEd.booleanValue = toggleClear.booleanValue;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		while(RaidbossId == 0)
		{
			yield return null;
		}
		canvas.CanvasIn();
		ExtendRewardData raidReward= UISupporter.GetRaidbossLastReward(raidbossId);
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(RaidbossId);
		if(labelRaidName != null)
		{
			labelRaidName.text = raidbossData.RaidbossName;
		}
		if(textureRaid != null)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(RaidbossId,(Texture2D x) =>
				{
					textureRaid.mainTexture = x;
				});
		}
		int winCount = 0;
		// Find returns null when there is no progress entry for this boss, and winCount then
		// stays 0.
		uRaidbossProgressData data = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData.Find((uRaidbossProgressData x) => { return x.raidbossId == raidbossId; });
		if(data != null)
		{
			winCount = data.winCount;
		}
		// RaidbossMaxLevel serves as the target kill count, both here and in the reward text
		// below.
		SetProgressKillNum(raidbossData.RaidbossMaxLevel,winCount);

		// 報酬文言
		if(labelRewardDescription != null)
		{
			labelRewardDescription.text = "自発" + raidbossData.RaidbossMaxLevel + "体討伐で\n" + AssetSupport.GetRewardName(raidReward.AssetCategoryId,raidReward.AssetValue);
		}
		// 参考アイコン
		if(textureLastKillReward !=null)
		{
			// The callback keeps the current texture when the load yields null.
			AssetSupport.LoadAsync(textureLastKillReward,raidReward.AssetCategoryId,raidReward.AssetValue,(Texture2D x) =>{ if(x!=null){textureLastKillReward.mainTexture = x;} },null,null,0,true);
		}

		yield return null;
	}

    override protected void OnShown()
    {
        base.OnShown();
		RsUtil.StartCoroutineSafe(this,canvas.FadeIn(false));
    }

    /// <summary>
    /// 閉じるボタン.
    /// </summary>
    override public void OnClick_BackButton()
    {
		base.OnClick_BackButton();
    }


    /// <summary>
    /// レイド情報ボタン.
    /// </summary>
    private void OnClick_RaidInfo()
    {
        // The child dialog gets the same boss id, as does the reward list dialog below.
        UIDialogRaidInfo dialog = RsGUIManager.ReqDialog<UIDialogRaidInfo>("QuestUI/UIDialogRaidInfo",true);
        dialog.RaidbossId = RaidbossId;
    }

	/// <summary>
	/// レイド報酬一覧ボタン.
	/// </summary>
	private void OnClick_QuestWantedRaidReward()
	{
		UIDialogQuestWantedRaidReward dialog = RsGUIManager.ReqDialog<UIDialogQuestWantedRaidReward>("QuestUI/UIDialogQuestWantedRaidReward",true);
		dialog.RaidbossId = RaidbossId;
	}

	/// <summary>
	/// オングイベント開始
	/// </summary>
	private void OnClick_Op()
	{
		// A fresh movie info object is created so only the opening id is set; OnClick_Ed does the
		// same with the ending id.
		masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
		masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId = this.raidbossId;
		RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie",true);
	}
	/// <summary>
	/// 討伐成功イベント開始
	/// </summary>
	private void OnClick_Ed()
	{
		masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
		masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = this.raidbossId;
		RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie",true);
	}

}
