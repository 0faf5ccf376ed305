/*
 * Fills one reward row from a reward status. It sets the achieved-count label, loads the icon,
 * sets the reward name and turns the row toggle on when receiveFlg is 0. Only the first entry of
 * the status's reward list drives the name and the icon.
 */
using UnityEngine;

/// <summary>
/// 達成報酬表示リストアイテム
/// </summary>
public class UIPartsMetalRashKingEggRewardListItem : MonoBehaviour
{
    //----------------------------------
    // 変数
    //----------------------------------
    /// <summary>
    /// 達成報酬アイコン画像
    /// </summary>
    [SerializeField]
    private UITexture Texture_Icon;
    /// <summary>
    /// 達成状態トグル
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleItemObject;
    /// <summary>
    /// 達成数表示ラベル
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleDefeatNumLabel;
    /// <summary>
    /// 達成報酬名表示ラベル
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleRewardNameLabel;

    //----------------------------------
    // メソッド
    //----------------------------------
    /// <summary>
    /// メタルラッシュ報酬情報を設定
    /// </summary>
    /// <param name="Data"></param>
    public void SetData( uMetalRushSubjugationRewardStatus Data)
    {
        // The reward name comes from the master extended reward entry whose id matches this first
        // entry, converted into reward data.
        uMetalRushSubjugationRewardList rewardData = Data.rewardList[0];

        //報酬名情報を読み込み
        uRewardListData rewardlist = masterDataManager.Instance.MasterExtendRewardList.Find(x=>x.ExtendRewardId == rewardData.extendRewardId).ConvartRewardData();

        //達成数をラベルに表示
        if(toggleDefeatNumLabel)
        { 
            // This runs only when the toggle is assigned, because Unity's bool test fails for
            // missing or destroyed objects.
            UISupporter.SetToggleLabel(toggleDefeatNumLabel, Data.count.ToString());
        }


        //アイコン画像を読み込み
        ShowReward(Data,Texture_Icon);

        //報酬名をラベルに表示
        if( rewardlist!=null && toggleRewardNameLabel )
        {
            UISupporter.SetToggleLabel(toggleRewardNameLabel, rewardlist.GetRewardNameWithNum());
        }

        //トグルの状態を切り替え
        toggleItemObject.SetBooleanValue(Data.receiveFlg == 0);
    }

    /// <summary>
    /// 報酬取得UI用画像管理
    /// </summary>
    /// <param name="reward">報酬情報</param>
    /// <param name="tex2D">アセットからロードして入れておくやつ</param>
    private void ShowReward(uMetalRushSubjugationRewardStatus reward, UITexture tex2D)
    {
        if (reward != null && reward.rewardList != null && reward.rewardList.Count > 0)
        {
            // The icon uses the first reward's asset category, value and count. ShowReward does
            // nothing for a null status or an empty list.
            AssetSupport.LoadIconAsync(tex2D, (masterDataManager.eAssetCategory)reward.rewardList[0].assetCategoryId, reward.rewardList[0].assetValue, reward.rewardList[0].assetNum, true);
        }
    }
}
