/*
 * Recommended-friend search form. Init fills the rank and battle-power popups and restores their
 * last indices from profileWork. OnClick_Search sends a batched request and opens the results
 * dialog on success. It sends the search together with friend info and friend list requests. A
 * popup index above 0 becomes the request's range id, and the same value is saved for the next
 * visit. Showing the dialog can also start a sub-tutorial talk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSocialFriendSearchDetail : UIDialog
{
	[SerializeField] private UICustomPopupList customRank;
	[SerializeField] private UICustomPopupList customBattlePower;
	[SerializeField] private UICustomPopupList customLeagueList;
	[SerializeField] private UICustomPopupList customRaid;
	[SerializeField] private UICompositeToggle Toggle_EmptySeat;
	[SerializeField] private UICanvasWidgetBase canvasAnim;
	/// <summary>
	/// The values start at 1, so they line up with popup indices once the extra first item passed
	/// to GetConst is taken into account. Index 0 therefore adds no rank filter.
	/// </summary>
	public enum eLevelRangeType
	{
		[RsEnumAlias("1〜10")] CATEGORY1 = 1,
		[RsEnumAlias("11〜30")] CATEGORY2,
		[RsEnumAlias("31〜50")] CATEGORY3,
		[RsEnumAlias("51〜100")] CATEGORY4,
		[RsEnumAlias("101〜150")] CATEGORY5,
		[RsEnumAlias("151〜200")] CATEGORY6,
		[RsEnumAlias("201〜")] CATEGORY7
	}

	public enum eRaidAssistPace
	{
		[RsEnumAlias("非常に少ない")] CATEGORY1 = 1,
		[RsEnumAlias("少ない")] CATEGORY2,
		[RsEnumAlias("普通")] CATEGORY3,
		[RsEnumAlias("多い")] CATEGORY4,
		[RsEnumAlias("非常に多い")] CATEGORY5
	}

	override protected void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
        // The talk only starts while the friend-search sub-tutorial is pending. Variant 001 is
        // used when the request sub-tutorial is also pending, and 002 otherwise.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial (TutorialManager.SUB_TUTORIAL_ID.SOCIAL_SEARCH_FRIEND) ) {
            if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial (TutorialManager.SUB_TUTORIAL_ID.SOCIAL_REQUEST) ){
                RsSingleton<TutorialManager>.Instance.SubTutorialTalk (base.gameObject, TutorialManager.SUB_TUTORIAL_ID.SOCIAL_SEARCH_FRIEND, "TALK_SUB_SOCIAL_SEARCH_FRIEND_001");
            } else {
                RsSingleton<TutorialManager>.Instance.SubTutorialTalk (base.gameObject, TutorialManager.SUB_TUTORIAL_ID.SOCIAL_SEARCH_FRIEND, "TALK_SUB_SOCIAL_SEARCH_FRIEND_002");
            }
        }
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn(false) );
	}


	protected override IEnumerator Init()
	{
        canvasAnim.CanvasIn();

        customRank.dialogTitle = "ランク";
        // Items come from the level-range enum with "指定なし" passed as an extra entry. The stored
        // index is applied after SetItems.
        customRank.SetItems(GuildConst.GetConst(typeof(eLevelRangeType), "指定なし"));
        customRank.valueIndex = masterDataManager.profileWork.socialSearchFriendRank;

        customBattlePower.dialogTitle = "戦闘力";
        customBattlePower.SetItems(GuildConst.GetConst(typeof(GuildConst.ePowerRange), "指定なし"));
        customBattlePower.valueIndex = masterDataManager.profileWork.socialSearchFriendBattlePower;

		yield break;
	}
	/// <summary>
	/// Flips the empty-seat toggle. The value is only read when searching.
	/// </summary>
	private void OnClick_ButtonEmptySeat()
	{
		this.Toggle_EmptySeat.booleanValue = !this.Toggle_EmptySeat.booleanValue;
	}

	private void OnClick_Search()
	{
		var requestList = new List<APIRequestBase> ();
		var request = new APIRequestUserSearchRecomendEdit();
		request.offset = 0;
		// Asks for the first 30 results.
		request.limit = 30;
		// Index 0 leaves levelRangeId unset and keeps the previously saved rank index.
		if (customRank.valueIndex > 0) 
		{
			request.levelRangeId = customRank.valueIndex;
			masterDataManager.profileWork.socialSearchFriendRank = customRank.valueIndex;
		}

		if(customBattlePower.valueIndex > 0) 
		{
			request.totalStatusRangeId = customBattlePower.valueIndex;
			masterDataManager.profileWork.socialSearchFriendBattlePower = customBattlePower.valueIndex;
		}

		// The boolean is sent and stored as 1 or 0.
		request.friendLimit = this.Toggle_EmptySeat.booleanValue ? 1 : 0;
		masterDataManager.profileWork.socialSearchFriendEmptySeat = this.Toggle_EmptySeat.booleanValue ? 1 : 0; //ゲーム終了までなぜか送れないので記憶しておく必要がある。

		requestList.Add (request);
		//フレンド申請数のため行う。
		APIRequestFriendInfo APIRequestFriendInfo = new APIRequestFriendInfo ();
        requestList.Add (APIRequestFriendInfo);

        requestList.Add (new APIRequestFriendList ());
        

		// All three requests go in one call. On success the result dialog opens in recommend mode
		// and receives the same search request object, and the error callback does nothing.
		APIAgent.Instance.Access<uUserSearch>( requestList, res => 
		{
			UIDialogFriendSearchResult dialog = RsGUIManager.ReqDialog<UIDialogFriendSearchResult>("Others/UIDialogFriendSearchResult", true);
			dialog.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.RECOMMEND;
			dialog.tmpRecomendEdit = request;		
		}, error =>
		{
		});
	}
}
