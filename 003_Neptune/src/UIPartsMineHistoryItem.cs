/*
 * Fills one mine history row from a reward record: the date label, the item texture of the reward
 * from UIMine.GetTodayReward, the found toggles and the got-it sprite.
 */
using System;
using UnityEngine;

public class UIPartsMineHistoryItem : MonoBehaviour {
	[SerializeField] UICompositeToggle[ ]	toggleFind;
	[SerializeField] UITexture				texItem;
	[SerializeField] UILabel				labelDate;
	[SerializeField] UISprite				spriteGetit;

	public void SetData( uMineRewardItemData data )
	{
		if (data == null) {
			LogHelper.LogWarning ("UIPartsMine HistorySetData null.");
			return;
		}
		//日付に関しては表記を変えています//
		DateTime day = DateTime.Parse(data.day);
		labelDate.text = "開催日:" + day.Year + "/" + day.Month + "/" + day.Day;
		//日付に関しては表記を変えています//

		ExtendRewardData rewardData = UIMine.GetTodayReward();// マスターデータから報酬情報を引き抜いて
		if (rewardData != null) {
			AssetSupport.LoadTextureAsync (texItem, rewardData.AssetCategoryId, rewardData.AssetValue);//描画するだけ
		}
		// The first num toggles are set false and the rest true, up to numMax or the toggle count;
		// num 2 and numMax 4 give false, false, true, true.
		for( int i = 0; i < data.numMax; i++ )
		{
            bool tf = i < data.num;
			if (toggleFind.Length > i)
			{
				toggleFind [i].booleanValue = !tf;
			}
		}
		// The sprite shows only when all numMax items are found and numMax is positive.
		bool getRank = data.num >= data.numMax && data.numMax > 0;

        spriteGetit.gameObject.SetActive( getRank );

	}

}
