/*
 * Fills a league summary panel with the deck attack, defence and job level from a battle result,
 * the medal count before or after the match, the current or next rank title, and fixed bonus
 * texts. Assigning BattleResultData or isResult calls ApplyParam. ApplyParam reloads the user's
 * tower status and the rank data for the current rank and rank + 1 from masterDataManager, then
 * runs ApplyAttack, ApplyNeedPoint and ApplyBonus in that order. ApplyNeedPoint reads the rank
 * data that ApplyParam caches, and both read BattleResultData, so the result data must be set
 * before isResult is assigned. Each label is written only when it is assigned in the inspector.
 */
using UnityEngine;

public class UIViewLeagueMainSummary : MonoBehaviour
{
	[SerializeField]
	private UILabel	m_LabelUserAttack;			//自分の攻撃力
	[SerializeField]
	private UILabel m_LabelOppoAttack;			//相手の攻撃力
	[SerializeField]
	private UILabel m_LabelUserDefence;			//自分の防御力
	[SerializeField]
	private UILabel m_LabelOppoDefence;			//相手の防御力
		
	[SerializeField]
	private UILabel m_LabelUserLevel;			//自分の職業レベル
	[SerializeField]
	private UILabel	m_LabelUserLevelUpRest;		//次のレベルまでの必要数
	[SerializeField]
	private UIProgressBar m_UserLevelUpGauge;	//次のレベルまでのゲージ

	[SerializeField] 
	private UILabel m_LabelTitle;				//称号
	[SerializeField]
	private UILabel	m_LabelMedal;				//必要メダル
	[SerializeField]
	private UILabel m_LabelStartTime;			//開催時間

	[SerializeField]
	private UILabel	m_LabelWinBonus;			//獲得メダル
	[SerializeField]
	private UILabel m_LabelDrawBonus;			//獲得メダル
	[SerializeField]
	private UILabel m_LabelLoseBonus;			//獲得メダル

	[SerializeField]
	private UIProgressBar m_barGauge;			//試練の過去結果のゲージ

    private uBattleTowerBattle _battleResultData = null;
    /// <summary>
    /// Every assignment redraws the whole panel at once, even when the same object is assigned
    /// again.
    /// </summary>
    public uBattleTowerBattle BattleResultData
    {
		get{
			return _battleResultData;
		}
		set{
			_battleResultData = value;
			ApplyParam();
		}
    }

	private uBattleTowerUserStatus _battleTowerUserStatus = null;
	/// <summary>
	/// Both rank fields are refilled on each ApplyParam call, so they always match the status read
	/// at the last redraw.
	/// </summary>
	private BattleTowerRankData _battleTowerNowRankData = null;			//現在の階級
	private BattleTowerRankData	_battleTowerNextRankData = null;		//次の階級

	//試合が終わった後かどうか
	public bool m_isResult = false;
	/// <summary>
	/// The setter redraws. Writing the public m_isResult field directly changes the flag without
	/// refreshing any label.
	/// </summary>
	public bool isResult
	{
		set{ m_isResult = value; ApplyParam(); }
		get{ return m_isResult; }
	}

	//最新版のステータスを適用する
	public void ApplyParam()
	{
		_battleTowerUserStatus = masterDataManager.Instance.BattleTowerUserStatus;
		// The next rank is looked up as the current rank number plus one. For example, rank 3
		// caches the data for ranks 3 and 4.
		_battleTowerNowRankData = masterDataManager.Instance.GetBattleTowerRankData( _battleTowerUserStatus.battleTowerStatus.rank );
		_battleTowerNextRankData = masterDataManager.Instance.GetBattleTowerRankData( _battleTowerUserStatus.battleTowerStatus.rank + 1 );
		
		// ApplyNeedPoint relies on the two rank fields set just above, so it must run after these
		// lookups.
		ApplyAttack();
		ApplyNeedPoint();
		ApplyBonus();
	}
    //攻撃力と防御力を反映する
    public void ApplyAttack()
    {
		if( m_LabelUserAttack )
			m_LabelUserAttack.text = BattleResultData.userDeck.attackAfter.ToString();
		if( m_LabelOppoAttack )
			m_LabelOppoAttack.text = BattleResultData.vsUserDeck.attackAfter.ToString();
		if( m_LabelUserDefence )
			m_LabelUserDefence.text = BattleResultData.userDeck.defenseAfter.ToString();
		if( m_LabelOppoDefence )
			m_LabelOppoDefence.text = BattleResultData.vsUserDeck.defenseAfter.ToString();
		if( m_LabelUserLevel )
			m_LabelUserLevel.text = BattleResultData.afterJobLevel.ToString();
    }
	//必要ポイントを反映
	public void ApplyNeedPoint()
	{
		if( m_LabelMedal )
		{

			//試合後かどうか
			if( isResult )
				m_LabelMedal.text = BattleResultData.pointAfter.ToString();
			else
				m_LabelMedal.text = BattleResultData.pointBefore.ToString();
		}
		
		//称号
		if( m_LabelTitle )
		{
			if( isResult )
			{
				// A promotion after the match shows the next rank's name. For example, at rank 3
				// with isPromotionTerm true, the title comes from rank 4's data. In every other
				// case the current rank's name is shown.
				if( BattleResultData.isPromotionTerm )
				{
					//昇給したので次の称号を適用
					m_LabelTitle.text = _battleTowerNextRankData.RankName;
				}
				else
				{
					m_LabelTitle.text = _battleTowerNowRankData.RankName;
				}
			}
			else
			{
				m_LabelTitle.text = _battleTowerNowRankData.RankName;
			}
		}
	}

	//報酬を反映
	public void ApplyBonus()
	{
		// The win, draw and loss bonuses are fixed texts, not values read from the result data.
		if( m_LabelWinBonus )
			m_LabelWinBonus.text = "+5";
		if( m_LabelDrawBonus )
			m_LabelDrawBonus.text = "+3";
		if( m_LabelLoseBonus )
			m_LabelLoseBonus.text = "+1";
	}

	public void ApplyJobLevel()
	{
	}
}
