/*
 * Shows one kill-count reward. Boot starts loading the reward image asynchronously and writes the
 * kill count. It then repositions the table so the count is laid out again, and writes the asset
 * name with its amount.
 */
using UnityEngine;

/// <summary>
/// ストーリー　上へ展開ビュー　タップ報酬UI
/// </summary>
public class UIPartsSubdueReward : MonoBehaviour {
    #region SerializeField
    [SerializeField]
    UITexture Texture_Image;       //!< 報酬テクスチャー
    [SerializeField]
    UILabel subdueNumLabel;        //!< 討伐数ラベル
    [SerializeField]
    UITable Table_SubdueCount;     //!< 討伐数テーブル
    [SerializeField]
    UILabel assetNameLabel;     //!< 報酬名称ラベル
    #endregion

    #region 関数

    public void Boot(ExtendRewardData _data, int _killCount) {

        AssetSupport.LoadAsync(Texture_Image, _data.AssetCategoryId, _data.AssetValue, null, texture => { 
            // The texture is applied only if the load produced one and the UITexture still exists.
            if(texture!=null && Texture_Image!=null)
                Texture_Image.mainTexture = texture; 
        }, material=> { 
            Texture_Image.material = material; 
        }, 0);
        
        subdueNumLabel.text = _killCount.ToString();
        Table_SubdueCount.Reposition();

        string assetNameAndNum = AssetSupport.GetAssetNameAndNum(_data.AssetCategoryId, _data.AssetValue, _data.AssetNum);
        assetNameLabel.text = assetNameAndNum;
    }
    
    #endregion


}
