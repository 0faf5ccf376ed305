/*
 * Fills one row of a battle tower history list from a uBattleTowerBattle. SetData chooses the win
 * or lose visuals, result toggle, date and opponent view, and keeps the record so that
 * OnClick_Item can open a detail dialog for it. isAttackHistory must be set before SetData,
 * because it decides both the ribbon and how the result is read.
 */
using UnityEngine;
using System;

public class __UIPartsPVPHistoryItem : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle		Toggle_Ribon;			// 挑戦 or 挑戦された の表示トグル

	[SerializeField]
	private GameObject				Obj_Win;				// 勝利背景
	[SerializeField]
	private GameObject				Obj_Lose;				// 敗北背景
	[SerializeField]
	private UICompositeToggle		Toggle_Win;				// 勝利成績表示トグル
	[SerializeField]
	private UICompositeToggle		Toggle_Lose;				// 敗北成績表示トグル
	[SerializeField]
	private UILabel					Label_PVPPt_Win;		// 勝利時PVPポイント表記
	[SerializeField]
	private UILabel					Label_PVPPt_Lose;		// 敗北時PVPポイント表記
	[SerializeField]
	protected	UILabel				labelBattleTime;			// 対戦日
	[SerializeField]
	private UIViewPvpUserSummary	View_PvpUser;			// 対戦相手情報

	[SerializeField]
	private UITexture	Texture_Avatar;					// ユーザアイコン

	// 対戦履歴情報
	private uBattleTowerBattle	_historyData;

	// 挑戦した履歴か
	public bool isAttackHistory = true;

	// 対戦履歴情報セット
	public void SetData( uBattleTowerBattle _data )
	{
		_historyData = _data;

		bool _isWin;
		// For battles the player started, only a Win result counts as a win. For defended battles
		// every result except Lose counts as a win.
		if(isAttackHistory)
			_isWin = (_data.result.total == uBattleTowerBattleResult.eResult.Win) ? true : false;
		else
			_isWin = (_data.result.total == uBattleTowerBattleResult.eResult.Lose) ? false : true;

		// The ribbon shows its true state for battles where the player was challenged.
		Toggle_Ribon.booleanValue = !isAttackHistory;

		Obj_Win.SetActive(_isWin);
		Obj_Lose.SetActive(!_isWin);

		if( _isWin )
		{
			// Winning rows keep the avatar in colour, while losing rows switch it to a grayscale
			// shader.
			Texture_Avatar.shader =  Shader.Find("Unlit/Transparent Colored") ;
			SetWinToggle( _data );
		}
		else
		{
			Texture_Avatar.shader =  Shader.Find("Rising/Grayscale(For NGUI)") ;
			SetLoseToggle( _data );
		}

		if(labelBattleTime)
		{
			// createTime must parse with DateTime.Parse under the current culture, or an exception
			// is thrown here.
			DateTime battleDateJP = DateTime.Parse(_data.createTime);
			labelBattleTime.text = UISupporter.GetDateStringFull(battleDateJP);
		}

		if ( View_PvpUser )
		{
			uBattleTowerUserRankStatusData userRankStatus = null;
			// The opponent view gets no rank status, so only the opponent's user status is passed
			// to it.
			View_PvpUser.ApplyParam( _data.vsUserStatus, userRankStatus, null );
		}
	}

	// 勝利した時の処理
	private void SetWinToggle( uBattleTowerBattle _data )
	{

		// The toggle index is 3 for a defended rank-up battle, 2 for any other rank-up battle, 1
		// with a "+n" label when points are above 0, and 0 otherwise. For example, tougiPt 15
		// shows "+15".
		if(!isAttackHistory && _data.isRankUpBattle==1)
		{
			Toggle_Win.indexValue = 3;
			return;
		}

		//ランクアップの場合
		bool isRankup = (_data.isRankUpBattle == 1);
		
		if( isRankup )
		{
			Toggle_Win.indexValue = 2;
			return;
		}
		
		int _pvptpPlus = _data.tougiPt;
		if( _pvptpPlus > 0 )
		{
			Toggle_Win.indexValue = 1;
			Label_PVPPt_Win.text = "+" + _pvptpPlus.ToString();
		}
		else
		{
			Toggle_Win.indexValue = 0;
		}
	}

	// 敗北した時の処理
	private void SetLoseToggle( uBattleTowerBattle _data )
	{
		if(!isAttackHistory && _data.isRankUpBattle==1)
		{
			Toggle_Lose.indexValue = 3;
			return;
		}
		//ランクアップの場合
		bool isRankup = (_data.isRankUpBattle == 1);
		
		if( isRankup )
		{
			Toggle_Lose.indexValue = 2;
			return;
		}
		
		// The losing branch reads PointPlus rather than tougiPt but uses the same index scheme as
		// SetWinToggle.
		int _pvptpPlus = _data.PointPlus;
		if( _pvptpPlus > 0 )
		{
			Toggle_Lose.indexValue = 1;
			Label_PVPPt_Lose.text = "+" + _pvptpPlus.ToString();
		}
		else
		{
			Toggle_Lose.indexValue = 0;
		}
	}

	// 闘技場履歴閲覧用ダイアログ
	private void OnClick_Item()
	{
		// The dialog receives the record stored by SetData and the attack flag. Before SetData has
		// run, the record is null.
		UIDialogPVPResultDetail detailDialog = RsGUIManager.ReqDialog<UIDialogPVPResultDetail>("Colosseum/Pvp/UIDialogPVPResultDetail", true, null );
		detailDialog.SetDataHistory(_historyData, isAttackHistory);
	}
}
