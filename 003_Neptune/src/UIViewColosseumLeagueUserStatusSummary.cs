/*
 * Shows the current user's own league standing, taken from masterDataManager's
 * BattleTowerUserStatus. Setting TargetUserId refreshes the base summary with null, then fills one
 * of two panels: the beginner panel (points and wins left to promotion) or the ranked panel
 * (league points, ranking position, countdown). It then passes the rank to the nested league
 * summary and writes the overall, per-rank, attack, defence and reward-battle counts. The empty
 * Update override replaces the base per-frame work, so refreshes happen only through TargetUserId.
 */
using UnityEngine;

public class UIViewColosseumLeagueUserStatusSummary : UIViewUserSummary
{
	[SerializeField]
	private UIViewColosseumLeagueSummary viewColosseumLeagueSummary;
	
	[SerializeField]
	private UILabel labelTotalStatus;
	[SerializeField]
	private UILabel labelTotalWin;
	[SerializeField]
	private UILabel labelTotalLose;
	[SerializeField]
	private UILabel labelTotalDraw;
	
	[SerializeField]
	private UILabel labelRankWin;
	[SerializeField]
	private UILabel labelRankLose;
	[SerializeField]
	private UILabel labelRankDraw;

	[SerializeField]
	private UILabel labelAttackStatus;
	[SerializeField]
	private UILabel labelDeffenceStatus;
	[SerializeField]
	private UILabel labelRewardBattleCnt;
	
	[SerializeField]
	private string formatTotalStatus    	= "{0:#,0}[ff0000]勝[-] {1:#,0}[0000ff]敗[-]";
	[SerializeField]
	private string formatAttackStatus    	= "{0:#,0}[ff0000]勝[-] {1:#,0}[0000ff]敗[-]";
	[SerializeField]
	private string formatDeffenceStatut		= "{0:#,0}[ff0000]勝[-] {1:#,0}[0000ff]敗[-]";

	// Unrankedの時の表示
	[SerializeField] private UIToggleGroup Toggle_LookieOr;			// 表示切り替え用
	[SerializeField] private UILabel labelWinForRankup;
	[SerializeField] private UILabel labelWinToRankup;
	// Rank持ち時（bool値で表示が入れ替わる）
	[SerializeField] private UILabel labelLeaguePoint;
	[SerializeField] private UILabel labelRankingOrder;
	[SerializeField] private UIPartsCountDownTimer cdTimer;			// リーグポイント表示用タイマー

	
	private int _targetUserId = -1;
	
	public int TargetUserId{
		get{
			return _targetUserId;
		}
		set{
			// Every assignment refreshes, even one with the same id.
			_targetUserId = value;
			ApplyParam();
		}
	}
	
	protected override void Update()
	{
	}
	/// <summary>
	/// パラメータ適用.
	/// </summary>
	protected void ApplyParam()
	{
		// The base summary is refreshed first with a null argument, before the league-specific
		// fields below are written.
		base.ApplyParam( null );

		uBattleTowerUserStatusData battleTowerUserStatusData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		uBattleTowerUserRankStatusData battleTowerRankUserStatusData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerRankStatus;

		// rankData is used without a null check, so the user's rank must have a master record.
		BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData( battleTowerUserStatusData.rank );
		BattleTowerRankData nextData = masterDataManager.Instance.GetBattleTowerRankData( rankData.NextRank );

		// ランクなしでの表示
		if( rankData.IsBeginnerLeague == true ){
			// ランクなしで表示切り替え
			if( Toggle_LookieOr ){
				// indexValue 0 selects the beginner layout here, and 1 selects the ranked layout
				// in the other branch.
				Toggle_LookieOr.indexValue = 0;	
			}
			// 勝敗表示
			if( labelWinForRankup ){
				labelWinForRankup.text = battleTowerUserStatusData.point.ToString();	
			}
			// 昇格までの残り勝数表示
			int remainWin = rankData.PromotionTerm - battleTowerUserStatusData.point;
			if( labelWinToRankup ){
				labelWinToRankup.text = remainWin.ToString();	
			}

		}
		// ランクありでの表示
		else{
			// ランクありで表示切り替え
			if( Toggle_LookieOr ){
				Toggle_LookieOr.indexValue = 1;
			}
			// リーグポイント
			if( labelLeaguePoint ){
				// The #,0 format adds thousands separators, so 12345 becomes 12,345.
				labelLeaguePoint.text = battleTowerUserStatusData.point.ToString( "#,0");	
			}
			// ランキング順位
			if( labelRankingOrder ){
				labelRankingOrder.text = battleTowerUserStatusData.rankingNum.ToString( "#,0" );	
			}
			// カウントダウン
			if( cdTimer ){
				// The countdown runs to LeagueEndTime from the same status record.
				cdTimer.SetEndTime( battleTowerUserStatusData.LeagueEndTime );
			}
		}

		// ランクによる表示
		{
			// ランク表示
			if (viewColosseumLeagueSummary )
			{
				// The nested summary reloads only when this rank differs from the one it already
				// holds.
				viewColosseumLeagueSummary.Rank = battleTowerUserStatusData.rank;
			}
		}

		{
			if (labelTotalWin)
			{
				labelTotalWin.text	= battleTowerUserStatusData.win.ToString();
			}

			if (labelTotalLose)
			{
				labelTotalLose.text	= battleTowerUserStatusData.lose.ToString();
			}
		 	
			if (labelTotalDraw)
			{
				labelTotalDraw.text	= battleTowerUserStatusData.draw.ToString();
			}
		}

		{
			if (labelRankWin)
			{
				// These counts come from the per-rank status, separate from the overall totals
				// above.
				labelRankWin.text	= battleTowerRankUserStatusData.win.ToString();
			}

			if (labelRankLose)
			{
				labelRankLose.text		= battleTowerRankUserStatusData.lose.ToString();
			}
			
			if (labelRankDraw)
			{
				labelRankDraw.text	= battleTowerRankUserStatusData.draw.ToString();
			}
		}
		
		{
			if (labelTotalStatus )
			{
				// Each serialized format takes wins then losses, so 12 and 3 render as 12勝 3敗 with
				// NGUI colour tags around each suffix. The attack line uses the challenging counts
				// and the defence line uses the challenged counts.
				labelTotalStatus.text	= string.Format(formatTotalStatus, battleTowerUserStatusData.win, battleTowerUserStatusData.lose );
			}

			if( labelAttackStatus )
			{
				labelAttackStatus.text	= string.Format( formatAttackStatus, battleTowerUserStatusData.challengingWin, battleTowerUserStatusData.challengingLose );
			}

			if (labelDeffenceStatus )
			{
				labelDeffenceStatus.text = string.Format( formatDeffenceStatut, battleTowerUserStatusData.challengedWin, battleTowerUserStatusData.challengedLose );
			}
			
			if( labelRewardBattleCnt )
			{
				labelRewardBattleCnt.text	= battleTowerUserStatusData.rewardBattleCnt.ToString("#,0");
			}
		}
	}
}
