/*
 * Keeps a header of item counters for the mine, where each preset part in GetItemList is tied to
 * one item asset value. Initialize zeroes every part's count and label and loads its name and
 * icon. AddItem then finds the part matching a reward and increments it, showing the part and
 * repositioning the table the first time it is used. OnDestroy clears the icon textures.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsMineHeader : MonoBehaviour {
	
	[SerializeField] UIWidget ObjTimer;
	[SerializeField] UIWidget ObjGetItem;

	[SerializeField] UITable TableGetItem;
	[SerializeField] List<UIPartsMineGetItem> GetItemList = new List<UIPartsMineGetItem>();

	public void Initialize()
	{
		foreach( UIPartsMineGetItem item in GetItemList )//各パーツのデータを初期化
		{
			// Skips empty slots in the list.
			if ( !item )	continue;

			ItemData data = masterDataManager.Instance.GetItemData( item.tgtAssetValue );
			item.rewardNum = 0;
			item.labelItemNum.text = "0";
			item.labelIconName.text = data.ItemTitle;
			RsSingleton< RsAssetManager >.Instance.LoadItemIconAsync( item.tgtAssetValue, (_ )=>
			{
				item.texIcon.mainTexture = _;
			} );
		}
	}

	private void OnDestroy()
	{
		foreach( UIPartsMineGetItem item in GetItemList )//テクスチャの削除
		{
			if ( item && item.texIcon )
			{
				item.texIcon.mainTexture = null;
			}
		}
	}

	public void AddItem( int rewardId )
	{
		ExtendRewardData data = UISupporter.GetMineQuestReward( rewardId );//取得アイテムからデータ取得
		if ( data == null ) {
			LogHelper.LogWarning( "MineRewardData Not Found!!" );
			return;
		}
		uRewardListData rewardData = data.ConvartRewardData();//報酬データ化
		foreach( UIPartsMineGetItem item in GetItemList )
		{
			// Only the first part with a matching asset value is counted, and a reward with no
			// matching part changes nothing.
			if ( item.tgtAssetValue != rewardData.AssetValue )	continue;
			//パーツにアイテムの情報がたりなかったら新たに追加表示
			if ( !item.gameObject.activeSelf )
			{
				item.gameObject.SetActive( true );
				TableGetItem.Reposition();
            }
			item.rewardNum++;
			item.labelItemNum.text = item.rewardNum.ToString();
			break;
        }
    }
}
