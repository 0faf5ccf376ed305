/*
 * Shows the first-damage ranking of a rare raid. Init reads the rare raid data from the user's
 * raid attack result, shows the maximum first damage, and creates one ranking row per entry under
 * the grid. On the first update, the row matching the user's own rank slides in from the left
 * while fading in.
 */
using System.Collections;
using System.Collections.Generic;

using TMPro;

using UnityEngine;

public class UIDialogRaidDamageRanking : UIDialog {
	[SerializeField] public UIGrid uiGrid;
	[SerializeField] public TextMeshPro labelDamage;
	[SerializeField] List<UIPartsRaidDamageRanking> RankingList = new List<UIPartsRaidDamageRanking>();

	private float moveTime;
	private bool moveFlg = true;


	protected override IEnumerator Init ()
	{
		uRaidbossAttackResultRareRaidData rareRaidData = masterDataManager.Instance.UserRaidbossAttack.rareRaidData;
		labelDamage.text = string.Format("{0:#,0}", rareRaidData.maxFirstDamage);
		this.moveTime = 1.0f;
		foreach (uRaidbossAttackResultDamageRankingData rankingData in rareRaidData.firstDamageRankingList) {
			var rankingListObj = RsGUIManager.CreateUI<UIPartsRaidDamageRanking>("UIPartsRaidDamageRanking", this.uiGrid.gameObject, true);
			rankingListObj.RankingData = rankingData;
			// A row is marked as the user's own when its rank equals the user's
			// firstDamageRanking.
			rankingListObj.IsOwn = rareRaidData.firstDamageRanking == rankingData.rank;
			rankingListObj.ApplyParam();
			RankingList.Add (rankingListObj);
		}
		this.uiGrid.Reposition ();
		yield break;
		
	}

	protected override void OnUpdate () {
		// moveFlg makes the entrance run only on the first update. The break stops after the first
		// own row, so only that row animates.
		if (moveFlg) {
			foreach (var rankingData in RankingList) {
				if (!rankingData.IsOwn)
					continue;
				// MoveFrom starts the row at local x -300 at its current y and eases it back to
				// its laid-out position over moveTime, one second.
				iTween.MoveFrom (rankingData.gameObject, iTween.Hash (
					"x", -300,
					"y", rankingData.transform.localPosition.y,
					"islocal", true,
					"time", moveTime,
					"easetype", iTween.EaseType.easeInCubic
				));
				System.Action<object> OnupdateMoveFrom = (value) => rankingData.GetComponent <UIWidget>().alpha = (float)value;
				// Alpha is set to 0 before ValueTo starts, so the row stays invisible until the
				// fade drives it up to 1.
				rankingData.GetComponent<UIWidget>().alpha = 0.0f;
				iTween.ValueTo (rankingData.gameObject, iTween.Hash (
					"from", 0.0f,
					"to", 1.0f,
					"time", this.moveTime,
					"onupdate", OnupdateMoveFrom,
					"easetype", iTween.EaseType.easeInCubic
				));
				break;

			}
			moveFlg = false;
		}

	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton();
	}
}
