/*
 * Screen version of the access history that builds every row directly into UIAutoTable grids
 * instead of pooled table views. Init adds the back button and chat parts, then requests user
 * history without waiting; the member grid is filled when the response arrives. Guild history is
 * fetched on the first switch to its tab. isCreatedMember and isCreatedGuild keep rows from being
 * created twice; later switches only reactivate, reposition and reset scroll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScreenSocialAccessHistory : UIScreen
{
	//----------------------------------------------
	// [SerializeField] 
	//----------------------------------------------
	[SerializeField] UIAutoTable gridMember;
	[SerializeField] UIAutoTable gridGuild;
	[SerializeField] UIScrollView scroll;
	[SerializeField] UILabel labelNotice;

    List<uFriendListData> historyUserList;
    /// <summary>
    /// Holds the whole guild response object, whereas historyUserList holds only the list.
    /// </summary>
    uGuildHistory historyGuildList;

    bool isCreatedMember;
    bool isCreatedGuild;

	//----------------------------------------------
	protected override IEnumerator Init ()
	{
        // 戻るボタン
        UIPartsCommonBack back = UIPartsCommonBack.Create(this);

        // おしゃべりシステム
        UIPartsPocoSystem.Create(this);

        labelNotice.text = string.Empty;               

        APIRequestUserHistoryUser request = new APIRequestUserHistoryUser();
        APIAgent.Instance.Access<uUserHistory> (request, res => {
            historyUserList = masterDataManager.Instance.UserHistoryUser.historyList;
        RsUtil.StartCoroutineSafe (this, CreateUserHistoryList () );
        }, e => {
        });
		
        // Returns at once; the member grid fills in later from the request callback.
        yield break;
	}

	//----------------------------------------------
    private IEnumerator CreateUserHistoryList()
    {
        // With no entries only the notice is set, and isCreatedMember stays false.
        if( historyUserList.Count < 1 ) {
            labelNotice.text = "訪問履歴はありません";
        }else {
            labelNotice.text = string.Empty;

            gridMember.gameObject.SetActive(true);

            // Rows are created once; switching back reuses the child objects already under the
            // grid.
            if (isCreatedMember == false)
            {
                foreach (var data in historyUserList)
                {
                    UIPartsFriendList parts = RsGUIManager.CreateUI<UIPartsFriendList>(
                        "Others/UIPartsFriendListShort",
                        gridMember.gameObject);
                    
                    parts.Initialize( true, UIPartsFriendList.BUTTON_TYPE.HISTORY );

                    parts.Equip = data.userData.leaderEquipment;
                    parts.SetUserStatusData( data.userData, string.Empty );
                }

                isCreatedMember = true;
            }

            gridMember.repositionNow = true;
            gridMember.Reposition();

            yield return null;

            // The scroll is reset one frame after the grid is repositioned.
            scroll.ResetPosition();
        }
        if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_HISTORY))
		{
		    RsSingleton<TutorialManager>.Instance.SubTutorialTalk(this.gameObject, TutorialManager.SUB_TUTORIAL_ID.SOCIAL_HISTORY, "TALK_SUB_SOCIAL_HISTORY_001");
		}
		yield return null;
    }
    
    private IEnumerator CreateGuildHistoryList()
    {
        // An empty guild list never sets isCreatedGuild, so each switch to this tab sends a new
        // request.
        if( historyGuildList.historyList.Count < 1 ) {
            labelNotice.text = "訪問履歴はありません";
        }else {
            labelNotice.text = string.Empty;

            gridGuild.gameObject.SetActive(true);
            yield return null;

            if (isCreatedGuild == false)
            {
                foreach (var data in historyGuildList.historyList)
                {
                    UIPartsGuildList parts = RsGUIManager.CreateUI<UIPartsGuildList>(
                        "Others/UIPartsGuildList",
                        gridGuild.gameObject);

                    // Each guild row gets its recruit data and is then switched into history
                    // display.
                    parts.GuildRecruitData = data;
					
					parts.SetHistorySet();
                }
                isCreatedGuild = true;
            }

            gridGuild.repositionNow = true;
            gridGuild.Reposition();

            yield return null;

            scroll.ResetPosition();
        }
        yield return null;
    }

	//----------------------------------------------
	private void OnChange_GroupTab( UICompositeToggle _v ) {
        // A false toggle selects the member tab and hides the guild grid.
        if (_v.booleanValue == false)
        {
            gridGuild.gameObject.SetActive(false);
            RsUtil.StartCoroutineSafe (this, CreateUserHistoryList () );
        }
        else
        {
            gridMember.gameObject.SetActive(false);

            if (isCreatedGuild == false)
            {
                APIRequestUserHistoryGuild request = new APIRequestUserHistoryGuild();
                // On failure nothing happens and isCreatedGuild stays false, so the next switch
                // tries again.
                APIAgent.Instance.Access<uGuildHistory> (request, res => {
                    historyGuildList = masterDataManager.Instance.UserHistoryGuild;
                RsUtil.StartCoroutineSafe (this, CreateGuildHistoryList () );
                }, e => {
                });
            }
            else
            {
            RsUtil.StartCoroutineSafe (this, CreateGuildHistoryList () );
            }
        }
	}
	
	private void OnClick_Tab( UICompositeToggle _v ) { _v.booleanValue = !_v.booleanValue; }
	private void OnClick_NoticeButton() { UIDialogWebView.ShowDialog( "訪問履歴とは", "help/HelpView/?helpId=8&isWebViewLaunch=1&id=section13" ); }
	private void OnClick_Bookmark() { RsGUIManager.ReqDialog<UIDialogRegiserUser>( "Profile/UIDialogRegiserUser" ); }
}
