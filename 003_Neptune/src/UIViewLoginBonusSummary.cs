using UnityEngine;


public class UIViewLoginBonusSummary : UIViewRewardSummary {


    [SerializeField]
    protected UITexture textureBonusReward;
    [SerializeField]
    protected UILabel labelBonusRewardName;
    [SerializeField]
    protected UILabel labelBonusTitle;
    [SerializeField]
    protected UILabel labelBonusDescription;
    [SerializeField]
    protected UILabel labelBonusCount;
    [SerializeField]
    protected UILabel labelBonusCountRest;




    private uLoginBonusData _data;
    /// <summary>
    /// Every assignment redraws the view straight away, so the value must not be null.
    /// </summary>
    public uLoginBonusData data
    {
        set
        {
            _data = value;
            ApplyParam ();
        }
        get
        {
            return _data;
        }
    }



    /// <summary>
    /// Builds the reward from master data for this bonus id and login count, then fills the labels.
    /// It is called from the data setter, so each new value redraws the whole view.
    /// </summary>
    protected override void ApplyParam() {
        //定数抽出

        LoginBonusData _loginBonusData = masterDataManager.Instance.GetLoginBonusData (data.loginBonusId);
        LoginBonusRewardData _loginBonusRewardData = masterDataManager.Instance.GetLoginBonusRewardData (data.loginBonusId, data.loginCount);

        // A fresh RewardData is created each time, so no field from an earlier reward carries
        // over. It is set on the field, as the property's setter would run this method again.
        _rewardData = APIResponseBase.CreateInstance<uRewardListData> (null);
        RewardData.AssetCategoryId = _loginBonusRewardData.AssetCategoryId;
        RewardData.AssetNum = _loginBonusRewardData.AssetNum;
        RewardData.AssetValue = _loginBonusRewardData.AssetValue;


        if (labelRewardName) {
            // Reads "reward name×count". For example, AssetNum 5 with title Potion gives
            // "Potion×5". The name is looked up by AssetCategoryId.
            labelRewardName.text = RewardData.GetRewardName() + "×" + RewardData.AssetNum.ToString ();
        }

        if (textureBonusReward) {
            // The texture is set only when the async load calls back.
            AssetSupport.LoadAsync(
                textureBonusReward, RewardData.AssetCategoryId, RewardData.AssetValue,
                (Texture2D x) => {
                    textureBonusReward.mainTexture = x;
                }, null
            );
        }

        if (this.labelBonusRewardName) {
            this.labelBonusRewardName.text = _loginBonusData.Name;
        }

        if (this.labelBonusTitle) {
			this.labelBonusTitle.text =_loginBonusData.Name;

        }
        if (this.labelBonusDescription) {
            this.labelBonusDescription.text = _loginBonusData.Name;

        }

        if (labelBonusCount) {
            this.labelBonusCount.text = _loginBonusData.Name;
        }
        if (labelBonusCountRest) {
            labelBonusCountRest.text = _loginBonusData.Name;
        }


    }




}
