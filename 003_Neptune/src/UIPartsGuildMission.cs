/*
 * Shows one guild mission's reward, description, required win count and clear state, and claims
 * the reward when the button is clicked. TeamMissionDetailData must be assigned and SetView run
 * before a click. The click reads the mission id, and the callback receives the reward that
 * SetView picked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGuildMission : MonoBehaviour
{
    [SerializeField] private UIViewAssetSummary			summary;
	// <summary>
	// 素材テクスチャ
	// </summary>
	[SerializeField] private UITexture                  assetTexture;
    [SerializeField] private UILabel                    Label_NeedWinNum;

	[SerializeField] private GameObject                 clearObject;

	// <summary>
	// 素材名テキスト
	// </summary>
	[SerializeField] private UILabel				    assetName;
	
	// <summary>
	// ボタンレイキャストターゲットトグル
	// </summary>
	[SerializeField] private UICompositeToggle			buttonToggle;
	
	// <summary>
	// アニメーションコントローラー
	// </summary>
	[SerializeField] private AnimationTransformController	animController;

	private uTeamMissionInfoListData data;
	public uTeamMissionInfoListData TeamMissionDetailData
	{
		set{ data = value; }
	}

    private bool isLoadTexture;
	public bool IsLoadTexture { get { return isLoadTexture; } }

    private uTeamMissionInfoListRewardData rewardData;
    public System.Action<uTeamMissionInfoListRewardData> Callback;

	/// <summary>
	/// Starts co_SetView and yields on it, so callers can wait until the row is filled.
	/// </summary>
	public IEnumerator SetView()
	{
        yield return RsUtil.StartCoroutineSafe(this, co_SetView());
	}

    private IEnumerator co_SetView()
    {
        // Only the first reward in the list is shown; a missing mission, an empty list or a null
        // first reward leaves the view untouched.
        if( data == null || data.rewardList.Count <= 0 ) { yield break; }
        rewardData = data.rewardList[0];
        if( rewardData == null ) { yield break; }

        summary.AssetNum = rewardData.rewardNum;
        // Each reward type uses a different icon source. Types 1 and 3 go through the summary's
        // category and value, types 2, 5 and 6 load a texture directly, and type 4 sets only the
        // count.
        switch( rewardData.rewardType ) {
        case 1: //メモリ
            summary.AssetCategoryId = 3;
            summary.AssetValue = 21;
            break;
        case 2: //役割イコンメダル
            RsSingleton<RsAssetManager>.Instance.LoadRoleMemberIconAsync((x) => { assetTexture.mainTexture = x; });
            break;
        case 3: //エッグ
            summary.AssetCategoryId = 3;
            summary.AssetValue = rewardData.rewardValue;
            break;
        case 4: //ジェム
            break;
        case 5: //役割チケット
            RsSingleton<RsAssetManager>.Instance.LoadRoleIconAsync(rewardData.rewardValue, (x) => { assetTexture.mainTexture = x; });
            break;
        case 6: //ギルド備品
			AssetSupport.LoadTeamAssetIconAsync( assetTexture, masterDataManager.eTeamAssetCategory.TROPHY, rewardData.rewardValue );
            break;
        }

        if (assetName != null)
        {
            assetName.text = data.description;
        }

		// A cleared mission shows the clear marker and hides the claim button's object.
		if (data.isClear == 0)
		{
			if (clearObject != null)
			{
				clearObject.SetActive( false );
			}
		}
		else
		{
			if (clearObject != null)
			{
				clearObject.SetActive( true );
			}
			
			buttonToggle.gameObject.SetActive( false );
		}

        if (Label_NeedWinNum != null)
        {
            // The required count gets a wins suffix, so 5 becomes "5勝".
            Label_NeedWinNum.text = data.needValue.ToString() + "勝";
        }
	}

	// <summary>
	// ボタンがクリックされた時の処理
	// </summary>
	private void OnClick_GetButton()
	{
		List<APIRequestBase> _requestList = new List<APIRequestBase>();

		// 報酬受領処理
		APIRequestMissionNormalRewardReceive _reward = new APIRequestMissionNormalRewardReceive();
		_reward.missionId = data.teamMissionId;
		_requestList.Add( _reward );

		// The reward claim is batched with user status, ability list, deck list and item list
		// requests, so the same call also fetches those.
		_requestList.Add( new APIRequestUserStatus() );
        _requestList.Add( new APIRequestAbilityList() );
        _requestList.Add( new APIRequestAbilityDeckList() );
		_requestList.Add( new APIRequestItemList() );

		APIAgent.Instance.Access<uMissionRewardList>( _requestList,
            cbSuccessForGetItem, cbErrorForGetItem );
	}

    private void cbSuccessForGetItem(uMissionRewardList res)
    {
        if( buttonToggle != null ) {
            // Moves the button toggle to index 2 after a successful claim.
            buttonToggle.indexValue = 2;
        }
        if( Callback != null ) {
            Callback( rewardData );
            // Cleared after one call, so a later successful claim does not notify again unless
            // Callback is reassigned.
            Callback = null;
        }

    }
    private void cbErrorForGetItem(APIError error)
    {
    }
}
