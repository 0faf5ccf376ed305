/*
 * Fills a rank detail panel through SetData: rank name, capacity, effect text, win and loss
 * points, a first-time reward, up to three win-count rewards and the rank icon. With next set, the
 * name, capacity and effect text come from the next rank, while the rewards, points and icon
 * always use the rank passed in. Init snaps the canvas in and OnShown fades it in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPRankListDialog : UIDialog
{

	public UITexture m_TextureRankIcon;
	public UILabel m_Label_Rank;
	public UILabel m_Label_Peoples;
	public UILabel m_Label_Point;

    [SerializeField]
    private UILabel labelPointLose;

	public UILabel m_Label_Bonus;
	public UIViewAssetSummary m_Asset_FirstItem;
	public UIViewAssetSummary[] m_Asset_WinItem;
	public UILabel[] m_Label_WinCnt;
	public UILabel m_Label_FirstEmpty;
	public UILabel m_Label_WinCntEmpty;

    /// <summary>
    /// Its order sets the toggle index: 0 shows the reward, 1 shows the empty state.
    /// </summary>
    private enum TOGGLE_FIRST_REWARD
    {
        REWARD,
        NO_REWARD,
    }

    [SerializeField]
    UICompositeToggle toggleFirstReward;
	
	public void SetData(int rank , bool next = false)
	{
		// パラメータによっては次のランクの情報にする
		BattleTowerRankData data = masterDataManager.Instance.GetBattleTowerRankData(rank);
        BattleTowerRankData applyRankData = null;
        
        if(next)
        applyRankData = masterDataManager.Instance.GetBattleTowerRankData(data.NextRank);
        else
            applyRankData = masterDataManager.Instance.GetBattleTowerRankData(data.Rank);

        // 初回報酬取得
        var rewardList = masterDataManager.Instance.GetPvpRewardListForRank(rank);
        // Only the first reward entry of the rank is shown.
        var first_Reward = TOGGLE_FIRST_REWARD.NO_REWARD;
        if (rewardList != null && rewardList.Count > 0)
		{
			// 初回報酬
			m_Label_FirstEmpty.gameObject.SetActive(false);
			m_Asset_FirstItem.gameObject.SetActive(true);
			m_Asset_FirstItem.AssetCategoryId = (int)rewardList[0].AssetCategoryId;
			m_Asset_FirstItem.AssetNum = (int)rewardList[0].AssetNum;
			m_Asset_FirstItem.AssetValue = (int)rewardList[0].AssetValue;

            first_Reward = TOGGLE_FIRST_REWARD.REWARD;
        }
        else
        {
            m_Label_FirstEmpty.gameObject.SetActive(true);
			m_Asset_FirstItem.gameObject.SetActive(false);

            first_Reward = TOGGLE_FIRST_REWARD.NO_REWARD;
        }

        if(toggleFirstReward != null)
        {
            toggleFirstReward.indexValue = (int)first_Reward;
        }

        // Three slots are filled in order from the matching rows, and unused slots are hidden;
        // m_Asset_WinItem and m_Label_WinCnt need at least three entries each.
        var winReward = masterDataManager.Instance.MasterBattleTowerWinCountRewardList.FindAll(x => x.Rank == rank);
		for(var i = 0; i < 3; i++)
		{
			if(i < winReward.Count)
			{
				// 勝利報酬"
				m_Asset_WinItem[i].gameObject.SetActive(true);
				m_Asset_WinItem[i].AssetCategoryId = winReward[i].AssetCategoryId;
				m_Asset_WinItem[i].AssetNum = winReward[i].AssetNum;
				m_Asset_WinItem[i].AssetValue = winReward[i].AssetValue;
				m_Label_WinCnt[i].text = winReward[i].WinCount.ToString() + "勝目 ";
			}
			else
			{
				m_Asset_WinItem[i].gameObject.SetActive(false);
			}
		}
		m_Label_WinCntEmpty.gameObject.SetActive((winReward.Count == 0) ? true : false);

		// ランク情報取得
		m_Label_Rank.text = applyRankData.RankName;
		// ランク表示人数
		if(applyRankData.FixedNumber == 0)
		{
			m_Label_Peoples.text = "無制限";
		}
		else
		{
			m_Label_Peoples.text = string.Format("{0:#,0}人" , applyRankData.FixedNumber);
		}
		
		// Each full-width space becomes a line break, so every effect sits on its own line.
		m_Label_Bonus.text = applyRankData.EffectDetail.Replace("　","\n");

        var rankData = masterDataManager.Instance.GetBattleTowerRankData(rank);
        if (rankData != null)
        {
            m_Label_Point.text = string.Format("{0}Pt", rankData.WinPoint);

            labelPointLose.text = string.Format("{0}Pt", rankData.LosePoint);
        }

        RsAssetManager.Instance.LoadLeagueRankOrgIconAsync(rank, (Texture2D texture) =>
        {
            m_TextureRankIcon.mainTexture = texture;
        });
    }

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    [SerializeField]
    UICanvasWidgetBase canvas;
}
