/*
 * Shows the result of a monster subjugation gacha draw from the shared play data in
 * masterDataManager.Instance.GachaPlay. Init picks one of two layouts from GachaNum: a single card
 * summary, or a grid with one result part per hit card, tagged with mana totals and a new-card
 * mark. Init lifts the barrier once the layout is built. The back button fades to black and
 * returns control to the gacha screen underneath.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMonsterSubjugationGachaResult : UIDialog
{
	[SerializeField]
	private GameObject ObjSingle;
	[SerializeField]
	private UIViewCardSummary SummaryCarDetail;
	[SerializeField]
	private GameObject ObjPlural;
	[SerializeField]
	private UIGrid grid;
	/// <summary>
	/// GachaNum must be set before Init runs; 1 selects the single layout, any other value selects
	/// the grid.
	/// </summary>
	public int GachaNum = 1;

	protected override IEnumerator Init()
	{
		// Both layouts start hidden so that only the branch chosen below becomes visible.
		ObjSingle.SetActive(false);
		ObjPlural.SetActive(false);
		if (GachaNum == 1)
		{
			ObjSingle.SetActive(true);
			// The single layout only reads hitCard[0]; any further hit cards are not shown.
			SummaryCarDetail.CardId = UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[0].extendRewardId).AssetValue;
		}
		else
		{
			ObjPlural.SetActive(true);
			for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++)
			{
				UIPartsGachaResult tmpUI = RsGUIManager.CreateUI<UIPartsGachaResult>("UIPartsGachaResult", grid.gameObject, true);
				tmpUI.SetCard(UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[i].extendRewardId).AssetValue);
				// autoDivide is checked before autoEvolution, so a card with both only gets a
				// divide total. Only rewards with assetCategoryId 2 count; e.g. entries of 100 and
				// 50 in that category plus one of another category give SetDivide(150).
				if (masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide != null)
				{
					int mana = 0;
					for (int j = 0; j < masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide.divideReward.Count; j++)
					{
						if (2 == masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide.divideReward[j].assetCategoryId)
						{
							mana += masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide.divideReward[j].assetNum;
						}
					}
					tmpUI.SetDivide(mana);
				}
				else if (masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution != null)
				{
					int mana = 0;
					for (int j = 0; j < masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset.Count; j++)
					{
						if (2 == masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset[j].assetCategoryId)
						{
							mana += masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset[j].assetNum;
						}
					}
					tmpUI.SetEvolution(mana);
				}
				if (masterDataManager.Instance.GachaPlay.hitCard[i].newGetFlg > 0)
				{
					tmpUI.SetNew();
				}
			}
			// Reposition runs after all parts are created so the grid lays out every child at
			// once.
			grid.Reposition();
		}
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
		yield return null;
	}

	public override void OnClick_BackButton()
	{
		// Everything after the 0.8 fade happens only once the screen is black.
		RsGUIManager.CameraFadeBlackOut(0.8f, delegate
		{
			RsGUIManager.currentScreen2.gameObject.SetActive(true);
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			nodeParent.gameObject.SetActive(true);
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA);
			// All dialogs are removed, including this one, before the gacha screen fades back in
			// with BlackIn.
			RsGUIManager.RemoveDialogAll(true, null, false);
			RsGUIManager.currentScreen2.gameObject.GetComponent<UIScreenMonsterSubjugationGacha>().BlackIn();
		}, false);
	}
}
