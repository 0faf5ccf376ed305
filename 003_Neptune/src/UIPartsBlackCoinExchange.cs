/*
 * Shows one normal-mission reward row and lets the player claim it. MissionNormalDetailData must
 * be assigned before SetView or a click, since every method reads it without a null check. SetView
 * looks up the reward record by mission id and fills the asset summary. It then picks a one-line
 * or two-line name depending on whether the reward is an ability, and greys the row out once the
 * status is RECEIVE. The claim handler sends the receive request together with status and list
 * refreshes. On success it opens a get-item dialog built from the same summary and reward record.
 */
using UnityEngine;

public class UIPartsBlackCoinExchange : MonoBehaviour {
	[SerializeField]
	private UIViewAssetSummary summary;
	[SerializeField]
	private GameObject clearObject;
	[SerializeField]
	private Shader grayScaleShader;

	[SerializeField]
	private Color defaultColor;
	[SerializeField]
	private Color grayScaleColor;

	[SerializeField]
	private UILabel assetName;

	[SerializeField]
	private UILabel[] assetNameLine2;

	[SerializeField]
	private UICompositeToggle toggleLine2;

	[SerializeField]
	private UILabel needNum;
	[SerializeField]
	private UILabel rewardLabel;
	[SerializeField]
	private UILabel rewardLbeltext;

	[SerializeField]
	private UICompositeToggle toggleWindow;
	[SerializeField]
	private UICompositeToggle buttonToggle;

	/// <summary>
	/// Read by SetView, the name helpers and both click paths to find the reward by
	/// normalMissionId.
	/// </summary>
	private uMissionNormalDetailListData data;
	#region property
	public uMissionNormalDetailListData MissionNormalDetailData {
		set {
			data = value;
		}
	}
	private bool isLoadTexture = false;
	public bool IsLoadTexture {
		get {
			return isLoadTexture;
		}
	}
	#endregion

	public void SetView() {
		NormalMissionRewardData rewardData = masterDataManager.Instance.GetMissionRewardData(data.normalMissionId);
		// GetAssetUnit, GetAssetUnitLine2 and the success dialog later read the summary's name and
		// texture, so these values are set first.
		summary.AssetNum = rewardData.AssetNum;
		summary.AssetCategoryId = rewardData.AssetCategoryId;
		summary.AssetValue = rewardData.AssetValue;
		Color backColor = defaultColor;
		Color nameColor = defaultColor;
		// Colours are reset to white before the status check, which only ever changes them to
		// grey.
		assetName.color = Color.white;
		foreach(var label in assetNameLine2) {
			label.color = Color.white; 
		}
		// Only ability rewards use the two-label layout, and toggleLine2 receives that choice.
		var isLine2 = GetAssetNameLine2();
		toggleLine2.booleanValue = isLine2;

		// A received reward is drawn in grayScaleColor, including the icon shader when one is
		// assigned. Other statuses keep defaultColor for the need count and the reward label.
		if(data.status == uMissionNormalDetailListData.STATUS.RECEIVE) {
			backColor = grayScaleColor;
			nameColor = grayScaleColor;
			assetName.color = backColor;
			rewardLbeltext.color = backColor;
			if (isLine2)
			{
				foreach (var label in assetNameLine2)
				{
					label.color = backColor;
				}
			}
			else
			{
				assetName.color = backColor;
			}
			if(grayScaleShader != null) {
				summary.textureAssetIcon.shader = grayScaleShader;
			}
		}

		// The two-line path writes assetNameLine2[0] and [1], so that array needs at least two
		// labels.
		if (isLine2)
			GetAssetUnitLine2(ref this.assetNameLine2);
		else
			assetName.text = GetAssetUnit();
		needNum.text = data.needValue.ToString();

		rewardLabel.color = nameColor;
		needNum.color = backColor;

		// The status enum value indexes the button toggle directly, so the enum's order must match
		// the toggle's states.
		buttonToggle.indexValue = (int)data.status;
		if(data.status==uMissionNormalDetailListData.STATUS.LOCK) {
			toggleWindow.indexValue = 1;
		}

		// Any status above the enum's zero value shows the clear marker.
		if(data.status>0 && clearObject != null) {
			clearObject.SetActive(true);
		}
	}

	/// <summary>
	/// Builds the one-line name. Limit-raising and deck-cost rewards read as name plus count, so
	/// AssetNum 5 gives "Name+5". Other categories give "Namex5". The ABILITY branch yields two
	/// lines with an action- or support-material header, but SetView sends abilities to
	/// GetAssetUnitLine2 instead.
	/// </summary>
	private string GetAssetUnit() {

		NormalMissionRewardData rewardData = masterDataManager.Instance.GetMissionRewardData(data.normalMissionId);

		string line1 = string.Empty;

		switch ((masterDataManager.eAssetCategory)rewardData.AssetCategoryId) {
            case masterDataManager.eAssetCategory.EQUIP_LIMIT:
            case masterDataManager.eAssetCategory.ABILITY_LIMIT:
            case masterDataManager.eAssetCategory.STAR_PIECE:
            case masterDataManager.eAssetCategory.CARD_LIMIT:
            case masterDataManager.eAssetCategory.FRIEND_LIMIT:
            case masterDataManager.eAssetCategory.DECK_COST:
                line1 = summary.AssetName + "+" + rewardData.AssetNum;
                break;
            case masterDataManager.eAssetCategory.ABILITY:
                AbilityData abilityData = masterDataManager.Instance.GetAbilityData(rewardData.AssetValue);
                // A missing ability record falls through to the support-material label.
                if (abilityData != null && abilityData.AbilityType == AbilityData.eType.Action) {
                    line1 = "アクションマテリアル\n[" + summary.AssetName + "]";
                }
                else {
                    line1 = "サポートマテリアル\n[" + summary.AssetName + "]";
                }
                break;
			default:
				line1 = summary.AssetName + "x" + rewardData.AssetNum;
				break;
		}
		
		return line1;
	}
    /// <summary>
    /// Only ability rewards are written; for any other category the labels keep their previous
    /// text.
    /// </summary>
    private void GetAssetUnitLine2(ref UILabel[] labelArray) {

		NormalMissionRewardData rewardData = masterDataManager.Instance.GetMissionRewardData(data.normalMissionId);

        switch ((masterDataManager.eAssetCategory)rewardData.AssetCategoryId)
        {
            case masterDataManager.eAssetCategory.ABILITY:
                AbilityData abilityData = masterDataManager.Instance.GetAbilityData(rewardData.AssetValue);
                if (abilityData != null && abilityData.AbilityType == AbilityData.eType.Action)
                {
                    labelArray[0].text = "アクションマテリアル";
                }
                else
                {
                    labelArray[0].text = "サポートマテリアル";
                }
                labelArray[1].text = "[" + summary.AssetName + "]";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns true only for the ABILITY category, and SetView uses it for both the layout and the
    /// grey-out branch.
    /// </summary>
    private bool GetAssetNameLine2()
    {
        bool isAbility = false;

        NormalMissionRewardData rewardData = masterDataManager.Instance.GetMissionRewardData(data.normalMissionId);

        switch ((masterDataManager.eAssetCategory)rewardData.AssetCategoryId)
        {
            case masterDataManager.eAssetCategory.ABILITY:
                isAbility = true;
                break;
            default:
                break;
        }

        return isAbility;
    }

    #region Action
    /// <summary>
    /// The receive request is batched with refreshes of user status, abilities, ability decks and
    /// items, all in one access.
    /// </summary>
    private void OnClick_GetButton() {
		System.Collections.Generic.List<APIRequestBase> reqs = new System.Collections.Generic.List<APIRequestBase>();
		APIRequestMissionNormalRewardReceive req = new APIRequestMissionNormalRewardReceive();
		req.missionId = data.normalMissionId;
		reqs.Add(req);
		reqs.Add(new APIRequestUserStatus());
		reqs.Add(new APIRequestAbilityList());
		reqs.Add(new APIRequestAbilityDeckList());
		reqs.Add(new APIRequestItemList());
		APIAgent.Instance.Access<uMissionRewardList>(reqs,cbSuccessForGetItem,cbErrorForGetItem);
	}

	/// <summary>
	/// The dialog reuses the summary's texture and name, so it shows what SetView last displayed.
	/// The receive-place text comes from the reward's PrizeReceiveFlg.
	/// </summary>
	private void cbSuccessForGetItem(uMissionRewardList res) {
		NormalMissionRewardData rewardData = masterDataManager.Instance.GetMissionRewardData(data.normalMissionId);
        UIDialogAnimGetItem dialog = RsGUIManager.ReqDialog<UIDialogAnimGetItem>("UIDialogAnimGetItem");
        string placeMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(rewardData.PrizeReceiveFlg);
        dialog.TopText = "アイテムGET!!";
        dialog.UnderText = rewardData.PrizeMsg + "\n\n" + placeMessage;
		dialog.ItemMaterial = summary.TextureMaterial;
        dialog.ItemTexture = summary.TextureImage;
        // The leading bracket is an NGUI colour tag applied to the name and amount.
        dialog.CenterText = "[ffff00]" + summary.AssetNameAndNum;
    }

	private void cbErrorForGetItem(APIError error) {

	}

	#endregion //Action
}
