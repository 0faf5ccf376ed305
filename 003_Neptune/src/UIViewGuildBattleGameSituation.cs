/*
 * Refreshes the in-battle guild-vs-guild display from a GVGStatus snapshot. That covers both
 * teams' points, chain counts and chain bonuses, plus the player's BP bar, tension bar, points,
 * point cap, action count and elixir count. SetData does nothing when the status or any of its own
 * user, own team or opposing team is null, so the labels keep their last values. RefreshElixerNum
 * updates only the elixir label, reading the owned item count from master data the same way
 * SetData does.
 */
using UnityEngine;
using TMPro;

using Rendaren;

/**
 * ギルドバトルゲーム中変更表示UI
 */
public class UIViewGuildBattleGameSituation : MonoBehaviour
{
	[SerializeField]
	private	UILabel					labelMyTeamPoint;	// 自軍獲得ポイント
	[SerializeField]
	private UILabel					labelEnemyTeamPoint;// 敵軍獲得ポイント

	[SerializeField]
	private	UILabel					labelMyTeamChain;	// 自軍連続技数
	[SerializeField]
	private UnityEngine.GameObject	Obj_MyTeamChain;	// 自軍連続技 親GameObject
	[SerializeField]
	private UILabel					labelEnemyTeamChain;// 敵軍連続技数
	[SerializeField]
	private UnityEngine.GameObject	Obj_EnemyTeamChain;	// 敵軍連続技 親GameObject

	[SerializeField]
	private UIPartsGVGChainBonus	MyTeamChainBonus;	// 自軍連続技ボーナス獲得数
	[SerializeField]
	private UIPartsGVGChainBonus	VsTeamChainBonus;	// 敵軍連続技ボーナス獲得数

	[SerializeField]
	private	UIPartsBPBar			barMyBp;			// 自軍BP
	[SerializeField]
	private	UIBar					barMyTension;		// エネルギー
	[SerializeField]
	private	UILabel					labelMyPoint;		// 獲得ポイント
	[SerializeField]
	private TextMeshPro				labelPointMax;		// ポイント上限値

	[SerializeField]
	private UILabel					Label_ActionCnt;	// 行動力
	[SerializeField]
	private UILabel					Label_ActionCntBack;// 行動力
	[SerializeField]
	private UILabel					Label_ElixerNum;	// エリクサー

	/** データ設定 */
	public void SetData( GVGStatus gvgStatus, bool direct = false )
	{
		if( gvgStatus == null ) return;

		GVGStatus.User	myUser	= gvgStatus.MyStatus;
		GVGStatus.Team	myTeam	= gvgStatus.MyTeam;
		GVGStatus.Team	vsTeam	= gvgStatus.VsTeam;

		// All three parts are needed before any widget is touched, so a partial status never
		// half-updates the display.
		if( myUser == null ) return;
		if( myTeam == null ) return;
		if( vsTeam == null ) return;

		// 連続技
		if( labelMyTeamPoint )
		{
			labelMyTeamPoint.text = string.Format("{0:#,0}", myTeam.teamPoint );
		}
		if( Obj_MyTeamChain )
		{
			// The chain parent objects are switched on every call, so they are visible once any
			// complete status arrives.
			Obj_MyTeamChain.SetActive( true );
		}
		if( labelMyTeamChain )
		{
			labelMyTeamChain.text = string.Format("{0:#,0}", myTeam.chainNum );
		}
		if( labelEnemyTeamPoint )
		{
			labelEnemyTeamPoint.text = string.Format("{0:#,0}", vsTeam.teamPoint );
		}
		if( Obj_EnemyTeamChain )
		{
			Obj_EnemyTeamChain.SetActive( true );
		}
		if( labelEnemyTeamChain )
		{
			labelEnemyTeamChain.text = string.Format("{0:#,0}", vsTeam.chainNum );
		}
		if( MyTeamChainBonus )
		{
			// Each bonus part receives its team's chain bonus win and lose values.
			MyTeamChainBonus.SetData(myTeam.ChainBonusWin,myTeam.ChainBonusLose);
		}
		if( VsTeamChainBonus )
		{
			VsTeamChainBonus.SetData(vsTeam.ChainBonusWin,vsTeam.ChainBonusLose);
		}



		// BP
		if( barMyBp )
		{
			// The BP bar takes no value from gvgStatus; it is refreshed through its own ReRead
			// call.
			barMyBp.ReRead();
		}
		if( barMyTension )
		{
			barMyTension.ValueMax = myUser.TensionMax;
			barMyTension.Value = myUser.Tension;
		}
		// 個人ポイント
		if( labelMyPoint )
		{
			labelMyPoint.text = string.Format("{0:#,0}", myUser.point );
		}
		// ポイント上限値
		if( labelPointMax )
		{
			// This TextMeshPro label uses plain ToString without grouping, so 12000 shows as
			// "12000" while the other points show "12,000".
			labelPointMax.text = myUser.maxPoint.ToString();
		}

		// 行動力
		if( Label_ActionCnt )
		{
			// Both action labels get the same number.
			Label_ActionCnt.text = gvgStatus.ActionCount.ToString();
		}
		if( Label_ActionCntBack )
		{
			Label_ActionCntBack.text = gvgStatus.ActionCount.ToString();
		}
		if( Label_ElixerNum )
		{
			uUserItemListData	_item = masterDataManager.Instance.GetUserItem( 21 );		// 21：エリクサー
			// A user without the item shows 0; otherwise the count is the item's itemLife.
			int					_num = _item == null ? 0 : _item.itemLife;
			Label_ElixerNum.text		= _num.ToString();
		}
	}

	/// <summary>
	/// エリクサー 所持数反映
	/// </summary>
	/// <param name="gvgStatus"></param>
	public void	RefreshElixerNum( GVGStatus gvgStatus )
	{
		if( Label_ElixerNum )
		{
			// The gvgStatus argument is not read; the count comes from user item 21 in master
			// data.
			uUserItemListData	_item = masterDataManager.Instance.GetUserItem( 21 );		// 21：エリクサー
			int					_num = _item == null ? 0 : _item.itemLife;
			Label_ElixerNum.text		= _num.ToString();
		}
	}
}
