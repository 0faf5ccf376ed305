/*
 * Shows the rewards from one raid boss attack in three optional sections: raid points,
 * first-attack reward and chain bonus. The title is shown only if at least one section is shown.
 * Assigning RaidAttackData re-renders the item immediately through ApplyParam. Each hidden section
 * also clears its canvas target list: 0 for the title, 1 for raid points, 2 for the first-attack
 * reward and 3 for the chain bonus. Null data hides every section and clears all four lists.
 */
using UnityEngine;


public class UIViewRaidBattleResultMessageItem : MonoBehaviour
{
	[SerializeField]
	GameObject Obj_Title;

	[Header("Raid Pt")]
	[SerializeField]
	GameObject Obj_RaidPt;
	[SerializeField]
	UILabel Label_RaidPt;
	[SerializeField]
	UILabel Label_RaidPtSub;

	[Header("First Attack Reward")]
	[SerializeField]
	GameObject Obj_FirstAttackReward;
	[SerializeField]
	UITexture Texture_FirstAttackReward;
	[SerializeField]
	UILabel Label_FirstAttackReward;

	[Header("Chain Bonus")]
	[SerializeField]
	GameObject Obj_ChainBonus;
	[SerializeField]
	UITexture Texture_ChainBonus;
	[SerializeField]
	UILabel Label_ChainBonusTitle;
	[SerializeField]
	UILabel Label_ChainBonus;

	[Header("Canvas")]
	[SerializeField]
	public UICanvasWidgetBase canvas;

	private uRaidbossAttack m_RaidAttackData;
	/// <summary>
	/// Every assignment re-renders, including re-assigning the same object or null.
	/// </summary>
	public uRaidbossAttack RaidAttackData
	{
		get { return m_RaidAttackData; }
		set
		{
			m_RaidAttackData = value;
			ApplyParam();
		}
	}


	void ApplyParam()
	{
		if( m_RaidAttackData == null )
		{
			if( Obj_Title )
			{
				Obj_Title.gameObject.SetActive( false );
			}
			if( Obj_RaidPt )
			{
				Obj_RaidPt.gameObject.SetActive( false );
			}
			if( Obj_FirstAttackReward )
			{
				Obj_FirstAttackReward.gameObject.SetActive( false );
			}
			if( Obj_ChainBonus )
			{
				Obj_ChainBonus.gameObject.SetActive( false );
			}

			if( canvas )
			{
				canvas.ClearTargetList(0,true);
				canvas.ClearTargetList(1,true);
				canvas.ClearTargetList(2,true);
				canvas.ClearTargetList(3,true);
			}
			return;
		}

		// Set true by any section that is shown, and used at the end to decide the title's
		// visibility.
		bool isPosit = false;

		// The section needs rare raid data with attack points above 0. The value shown is attack
		// plus defeat points: 1500 and 200 give "1,700". The NGUI color tags colour only the
		// number.
		if( m_RaidAttackData.rareRaidData != null && m_RaidAttackData.rareRaidData.raidPointAttack > 0 )
		{
			isPosit = true;
			if( Obj_RaidPt )
			{
				Obj_RaidPt.SetActive( true );
			}
			if( Label_RaidPt )
			{
				Label_RaidPt.text = string.Format( "討伐Pt [00ffff]{0:#,0}[-]獲得!"
				                                , m_RaidAttackData.rareRaidData.raidPointAttack + m_RaidAttackData.rareRaidData.raidPointDefeat
				                                );
			}
			if( Label_RaidPtSub )
			{
				Label_RaidPtSub.text = string.Format( "（所持討伐Pt　{0:#,0}）"
				                                     , m_RaidAttackData.rareRaidData.raidPointTotal
				                                     );
			}
		}
		else
		{
			if( Obj_RaidPt )
			{
				Obj_RaidPt.SetActive( false );
			}
			if( canvas )
			{
				canvas.ClearTargetList(1,true);
			}
		}

		// This section needs rareRaidData as well as a first bonus, and battleResult.reward is
		// read without a null check.
		if( m_RaidAttackData.rareRaidData != null && m_RaidAttackData.battleResult.reward.firstBonus != null )
		{
			isPosit = true;
			if( Obj_FirstAttackReward )
			{
				Obj_FirstAttackReward.SetActive( true );
			}

			uRaidbossAttackRewardFirstData rewardData = m_RaidAttackData.battleResult.reward.firstBonus;
			if( Texture_FirstAttackReward )
			{
				rewardData.GetRewardTexture( Texture_FirstAttackReward, (Texture2D x) => {
					Texture_FirstAttackReward.mainTexture = x;
				} );
			}
			if( Label_FirstAttackReward )
			{
				Label_FirstAttackReward.text = string.Format( "{0}を獲得!", rewardData.GetRewardName() );
			}
		}
		else
		{
			if( Obj_FirstAttackReward )
			{
				Obj_FirstAttackReward.SetActive( false );
			}
			if( canvas )
			{
				canvas.ClearTargetList(2,true);
			}
		}

		// Unlike the two sections above, the chain bonus does not depend on rareRaidData.
		if( m_RaidAttackData.battleResult.reward.chainBonus != null )
		{
			isPosit = true;
			if( Obj_ChainBonus )
			{
				Obj_ChainBonus.SetActive( true );
			}

			uRaidbossAttackRewardData rewardData = m_RaidAttackData.battleResult.reward.chainBonus;
			LogHelper.LogWarningFormat( "chain Id:{0} Num:{1} Value:{2}", rewardData.AssetCategoryId, rewardData.AssetNum, rewardData.AssetValue );
			// Texture_ChainBonus is used without a null check, so it must be assigned in the
			// prefab.
			rewardData.GetRewardTexture( Texture_ChainBonus, (Texture2D x) => {
				Texture_ChainBonus.mainTexture = x;
			} );
			if( Label_ChainBonusTitle )
			{
				// The title shows the battle's chain count, for example 5 gives "5" before the
				// bonus text.
				Label_ChainBonusTitle.text = string.Format( "{0}チェインボーナス"
				                                          , m_RaidAttackData.battleResult.chainCount );
			}
			if( Label_ChainBonus )
			{
				Label_ChainBonus.text = string.Format( "{0}を獲得!", rewardData.GetRewardName() );
			}
		}
		else
		{
			if( Obj_ChainBonus )
			{
				Obj_ChainBonus.SetActive( false );
			}
			if( canvas )
			{
				canvas.ClearTargetList(3,true);
			}
		}

		// The title stays visible while any section is shown; otherwise its canvas list 0 is
		// cleared as well.
		if( isPosit )
		{
			if( Obj_Title )
			{
				Obj_Title.SetActive( true );
			}
		}
		else
		{
			if( Obj_Title )
			{
				Obj_Title.SetActive( false );
			}
			if( canvas )
			{
				canvas.ClearTargetList(0,true);
			}
		}
	}
}
