/*
 * Builds the raid battle history dialog by creating ten history row parts under the grid, setting
 * each up with SetParam and keeping it in HistoryList, then laying the grid out once. The back
 * button uses the base dialog behaviour.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// レイド対戦履歴画面
/// </summary>
public class UIDialogRaidBattleHistory : UIDialog {
	/***************************************
	* 変数宣言
	***************************************/
	[SerializeField]
	public UIGrid uiGrid;
	[SerializeField]
	public List<UIPartsRaidBattleHistory> HistoryList;
	
	/***************************************
	* 関数宣言
	***************************************/
	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init() {
		// The row count is fixed at ten and does not depend on any history data.
		int ListMax = 10;
		
		for( int i = 0; i < ListMax; i++ ) {
			UIPartsRaidBattleHistory raidListObj = RsGUIManager.CreateUI<UIPartsRaidBattleHistory>("UIPartsRaidBattleHistory", uiGrid.gameObject);
			raidListObj.SetParam();
			HistoryList.Add( raidListObj );
		}
		
		// Runs once after every row is added, so the grid lays out all ten children together.
		uiGrid.Reposition();
		yield break;
	}

	/// <summary>
	/// もどるボタン
	/// </summary>
	public override void OnClick_BackButton() {
		base.OnClick_BackButton();
	}
}
