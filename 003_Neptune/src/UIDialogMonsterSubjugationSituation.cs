/*
 * Builds the subjugation status list at Init without sending a request. It adds 15 rows, gives
 * each raid boss id 1 and has it apply its summary, then lays out the grid once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//UIDialog為前提
public class UIDialogMonsterSubjugationSituation : UIDialog
{
	[SerializeField]	UIGrid grid;

	/// <summary>
	/// ガード無しUIダイアログ初期化処理.
	/// </summary>
	protected override IEnumerator Init()
	{
		cbSuccessSubjugationSituation();
		yield break;
	}

	void cbSuccessSubjugationSituation()
	{
		LogHelper.Log ("=======レイド討伐状況取得成功");

		//		以下は仮のAPIを予定
		for (int i = 0; i < 15; i++) 
		{
			var uiParts = RsGUIManager.CreateUI<UIPartsMonsterSubjugationSituation>(
				"UIPartsMonsterSubjugationSituation", grid.gameObject, true);
			uiParts.RaidBossId = 1;
			uiParts.SetParam();
		}

		// Repositioning after all rows exist lets the grid arrange them in one pass.
		grid.Reposition();
	}

	void cbErrorForRecipeList()
	{
		LogHelper.Log ("=======レイド討伐状況取得失敗");
	}

	//	戻る
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
