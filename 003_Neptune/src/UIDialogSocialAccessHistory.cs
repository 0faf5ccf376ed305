/*
 * Shows visitor and guild access history on two tabs, each in a pooled table view. The dialog
 * feeds the user table itself. A helper holding a reference back to the dialog feeds the guild
 * table from the dialog's public guild list and table. Init requests the user history and waits
 * until the list is built or the request fails. Guild history is requested when its tab opens and
 * is reused once it has been fetched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RsLib;

/// <summary>
/// Has no data of its own: every call reads ListForTableViewGuild and TableViewGuild from the
/// dialog, so both must be set before the guild table rebuilds.
/// </summary>
public class UIDialogSocialAccessHistoryGuild : UITableViewListener
{
	//----------------------------------------------
	// member val
	//----------------------------------------------
	UIDialogSocialAccessHistory rootObj;

	//----------------------------------------------
	// Initialize
	//----------------------------------------------
	public UIDialogSocialAccessHistoryGuild( UIDialogSocialAccessHistory rootObj ){
		this.rootObj = rootObj;
    }
	

	//----------------------------------------------
	// UITableViewListener
	//----------------------------------------------
	public int NumberOfCell()
    {
		if( null == rootObj.ListForTableViewGuild ) {
			return 0;
		}
        return rootObj.ListForTableViewGuild.Count;
    }
	public GameObject CellForRowAtIndexPath(int index)
    {
		if( null == rootObj.ListForTableViewGuild ) {
			return null;
		}
		// Any index outside 0 to Count-1 returns null instead of throwing.
		if (rootObj.ListForTableViewGuild.Count <= index)
        {
            return null;
        }
        if (index < 0)
        {
            return null;
        }
        
        uTeamRecruitData data = rootObj.ListForTableViewGuild[index];
        
        UITableViewWrapper wrapper = rootObj.TableViewGuild;
        UIPartsGuildListItem parts = null;
        
        // A pooled cell is reactivated and reused, otherwise a new one is created; either way the
        // fields below are assigned afresh.
        if (wrapper.HasPooledObj() == true)
        {
            GameObject poolObj = wrapper.GetPooledObj();
            poolObj.SetActive(true);
            
            parts = poolObj.GetComponent<UIPartsGuildListItem>();
        }
        else
        {
            parts = RsGUIManager.CreateUI<UIPartsGuildListItem>("UIPartsGuildListItem");
        }
        
        // TeamData is cleared so the row is driven only by GuildMemberData.
        parts.TeamData = null;
        parts.GuildMemberData = data;
        
        // The name carries the row index, for example UIPartsGuildListItem3 for row 3.
        parts.name = "UIPartsGuildListItem" + index;
        
        return parts.gameObject;
    }
    
    public void CellRemove(int index, GameObject obj)
    {
        // Removed cells go back to the pool for the next CellForRowAtIndexPath call.
        rootObj.TableViewGuild.AddObjToPool(obj);
    }

}

public class UIDialogSocialAccessHistory : UIDialog , UITableViewListener
{

    [SerializeField]
    private UITableViewWrapper TableViewUser;
    [SerializeField]
    public UITableViewWrapper TableViewGuild;
    
    List<uFriendListData> ListForTableViewUser;
    public List<uTeamRecruitData> ListForTableViewGuild;
    
    [HideInInspector]
    UIDialogSocialAccessHistoryGuild guildLister;
    
    [SerializeField]
    private UIScrollView scroll;
    [SerializeField]
    private UILabel labelNotice;

    List<uFriendListData> historyUserList;
    List<uTeamRecruitData> historyGuildList;
    
    private bool m_isInit;
    private bool isShowUser;
    private bool isCreatedGuild;

	//----------------------------------------------
	protected override IEnumerator Init()
	{
        guildLister = new UIDialogSocialAccessHistoryGuild(this);
		
        TableViewUser.Listener = this;
        // The dialog answers for user rows while the helper answers for guild rows.
        TableViewGuild.Listener = guildLister;
        
        labelNotice.text = string.Empty;
        
        m_isInit = false;
        
        APIRequestUserHistoryUser request = new APIRequestUserHistoryUser();
        // Init only finishes after the user list is built. If the request fails, m_isInit is set
        // so the loop below still ends.
        APIAgent.Instance.Access<uUserHistory> (request, res => {
            isShowUser = true;
            historyUserList = masterDataManager.Instance.UserHistoryUser.historyList;
            // The build coroutine sets m_isInit when it ends, which releases the wait loop below.
            RsUtil.StartCoroutineSafe (this, CreateUserHistoryList () );
        }, e => {
            m_isInit = true;
        });

        while (m_isInit == false)
        {
            yield return null;
        }
        
        yield break;
	}

	//----------------------------------------------
    private IEnumerator CreateUserHistoryList()
    {        
        // An empty list shows the notice and leaves the user table untouched.
        if( historyUserList.Count < 1 )
        {
            labelNotice.text = "訪問履歴はありません";
        }
        else
        {
            labelNotice.text = string.Empty;
            
            TableViewUser.gameObject.SetActive(true);
            ListForTableViewUser = historyUserList;
            // Rebuilding from row 0 calls back into NumberOfCell and CellForRowAtIndexPath on this
            // class.
            yield return TableViewUser.Rebuild(0, true);
            TableViewUser.scrollView.ResetPosition();
        }
        if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_HISTORY))
		{
		    RsSingleton<TutorialManager>.Instance.SubTutorialTalk(this.gameObject, TutorialManager.SUB_TUTORIAL_ID.SOCIAL_HISTORY, "TALK_SUB_SOCIAL_HISTORY_001");
		}
        yield return null;
        
        // Set last, after the tutorial check, so Init finishes only once the list and tutorial
        // prompt are in place.
        m_isInit = true;
    }
    
    private IEnumerator CreateGuildHistoryList()
    {
        // The guild table is rebuilt even when empty; the notice text is chosen after the rebuild.
        TableViewGuild.gameObject.SetActive(true);
        ListForTableViewGuild = historyGuildList;
        yield return TableViewGuild.Rebuild(0, true);
        TableViewGuild.scrollView.ResetPosition();
        // Marks the guild data as fetched, so later switches to this tab rebuild from
        // historyGuildList without a new request.
        isCreatedGuild = true;
        if (ListForTableViewGuild.Count > 0 )
        {
            labelNotice.text = string.Empty;
        }
        else
        {
            labelNotice.text = "訪問履歴はありません";
        }
        yield return null;
    }
    
	//----------------------------------------------
	private void OnChange_GroupTab( UICompositeToggle _v ) {
		// A false toggle selects the user tab, which rebuilds from the historyUserList kept since
		// Init.
		if( !_v.booleanValue ) {
            TableViewGuild.gameObject.SetActive(false);
            isShowUser = true;
            RsUtil.StartCoroutineSafe (this, CreateUserHistoryList () );
        }else {
            TableViewUser.gameObject.SetActive(false);
            isShowUser = false;
            if (isCreatedGuild == false)
            {
                APIRequestUserHistoryGuild request = new APIRequestUserHistoryGuild();
                // A failed request does nothing and leaves isCreatedGuild false, so the next
                // switch to the guild tab asks again.
                APIAgent.Instance.Access<uGuildHistory> (request, res => {
                    historyGuildList = masterDataManager.Instance.UserHistoryGuild.historyList;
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

    //----------------------------------------------
    public int NumberOfCell()
    {
        if (ListForTableViewUser == null)
        {
            return 0;
        }

        return ListForTableViewUser.Count;
    }

    public GameObject CellForRowAtIndexPath(int index)
    {
        if (ListForTableViewUser == null)
        {
            return null;
        }

        if (ListForTableViewUser.Count <= index)
        {
            return null;
        }
        if (index < 0)
        {
            return null;
        }

        uFriendListData buddyData = ListForTableViewUser[index];

        UIPartsFriendList parts = null;

        if (TableViewUser.HasPooledObj() == true)
        {
            GameObject poolObj = TableViewUser.GetPooledObj();
            poolObj.SetActive(true);

            parts = poolObj.GetComponent<UIPartsFriendList>();
        }
        else
        {
            // Initialize runs only on freshly created cells; pooled cells keep the setup from when
            // they were made.
            parts = RsGUIManager.CreateUI<UIPartsFriendList>("Others/UIPartsFriendListShort");
			parts.Initialize( true, UIPartsFriendList.BUTTON_TYPE.HISTORY );
			
        }

        // Equipment and status are assigned on every call, for new and pooled cells alike.
        parts.Equip = buddyData.userData.leaderEquipment;
        parts.SetUserStatusData( buddyData.userData, string.Empty );

        parts.name = "UIPartsFriendListShort" + index;

        return parts.gameObject;
    }

    public void CellRemove(int index, GameObject obj)
    {
        TableViewUser.AddObjToPool(obj);
    }
}
