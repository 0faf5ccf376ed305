/*
 * Shows one row of the palace's normal-mission list and lets the player claim its reward.
 * Assigning Data fills the level and name labels and copies the mission's reward asset from master
 * data into the asset summary view. It also sets the claimed, claimable and uncleared widgets from
 * the row's status. The receive button sends a batched claim request, and on success a get-item
 * dialog is built from the asset this row already shows.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
/// <summary>
/// UIパーツ宮殿_通常ミッション詳細
/// </summary>
public class UIPartsPalaceNormalMissionDetail : MonoBehaviour {

    uMissionNormalDetailListData _data
        ;

    /// <summary>
    /// The setter redraws at once, so Data must be set to a non-null row after the serialized
    /// references are wired; reading it never redraws.
    /// </summary>
    public uMissionNormalDetailListData Data { get{return _data;} set { _data = value; SetView(); } }

    [SerializeField]
    private UIViewAssetSummary Uiview;
    [SerializeField]
    private UILabel LabelTitle;
    [SerializeField]
    private UILabel LabelLv;
    [SerializeField]
    private GameObject SpriteGet;
    [SerializeField]
    private GameObject ButtonRecive;
    [SerializeField]
    private GameObject GetStump;

    /// <summary>
    /// Mapped from the row's integer status by a cast: 0 is NO_CLEAR, 1 is CAN_GET and 2 is GETED.
    /// </summary>
    private enum eType
    {
        NO_CLEAR,
        CAN_GET,
        GETED,
    }

    private void SetView()
    {
        LabelLv.text ="Lv."+ _data.level;
        LabelTitle.text = _data.missionName;

        // The reward is looked up by normalMissionId, and its three asset fields drive the summary
        // view; the success callback later reuses this view's texture and name instead of the
        // response.
        NormalMissionRewardData md = masterDataManager.Instance.GetMissionRewardData(_data.normalMissionId);
        Uiview.AssetNum = md.AssetNum;
        Uiview.AssetCategoryId = md.AssetCategoryId;
        Uiview.AssetValue = md.AssetValue;

        // A status outside 0 to 2 matches no case, so the three objects keep whatever active state
        // they had before.
        switch((eType)_data.status )
        {
            //受取済
            case eType.GETED:
            SpriteGet.SetActive(true);
            ButtonRecive.SetActive( false);
            GetStump.SetActive( true );
                break;
            //受取可能
            case eType.CAN_GET:
            SpriteGet.SetActive( false);
            ButtonRecive.SetActive( true);
            GetStump.SetActive(true );
                break;
            //未クリア
            case eType.NO_CLEAR:
            SpriteGet.SetActive( false);
            ButtonRecive.SetActive( false );
            GetStump.SetActive( false );
                break;
        }

    }

    private void OnClick_GetButton()
    {
        // The claim request goes first, followed by refreshes of user status, ability list,
        // ability deck and item list, all sent in one Access call with a single success and error
        // pair.
        List<APIRequestBase> list = new List<APIRequestBase>();

        //本体
        APIRequestMissionNormalRewardReceive body = new APIRequestMissionNormalRewardReceive();
        body.missionId = _data.normalMissionId;
        list.Add(body);
        list.Add(new APIRequestUserStatus());
        list.Add(new APIRequestAbilityList());
        list.Add(new APIRequestAbilityDeckList());
        list.Add(new APIRequestItemList());
        APIAgent.Instance.Access(list,
                                    new APIAccessBase.SuccessCallback<uMissionRewardList>(this.cbSuccessForGetItem),
                                    new APIAccessBase.ErrorCallback(this.cbErrorForGetItem)
                                );
    }

    private void cbSuccessForGetItem(uMissionRewardList res)
    {
        NormalMissionRewardData md = masterDataManager.Instance.GetMissionRewardData(_data.normalMissionId);

        UIDialogAnimGetItem dialog = RsGUIManager.ReqDialog<UIDialogAnimGetItem>("UIDialogAnimGetItem");



        //——とりでーうえ
        dialog.TopText = "ミッションCLEAR!!";
        // Category ids 1, 2, 3 and 11 get the notice line, and every other category gets an empty
        // bottom line.
        if (md.AssetCategoryId == 1 ||
          md.AssetCategoryId == 2 ||
          md.AssetCategoryId == 3 ||
          md.AssetCategoryId == 11)
        {
            dialog.UnderText = "※プレゼントボックスに送られました";

        }
        else
        {
            dialog.UnderText = string.Empty;
        }
        //あいてむ
        dialog.ItemMaterial = Uiview.TextureMaterial;
        dialog.ItemTexture = Uiview.TextureImage;
        //——もじ
        dialog.CenterText = "[ffff00]" + Uiview.AssetNameAndNum;
        

    }

    private void cbErrorForGetItem( APIError error)
    {


    }
    
}
