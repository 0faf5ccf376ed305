/*
 * Fills a social summary panel with friend counts, bookmark and blacklist usage, and badges for
 * new notices, all read from the masterDataManager singleton. While the component is enabled it
 * listens for SocialEventManager.OnSocialDataChanged and only sets the isChanged flag in response.
 * CoApplyParam, which overrides the base view's coroutine, copies the current values into
 * whichever labels and badges are assigned. Each section is skipped when its widget is unassigned
 * or its data block is null, so that widget keeps the text or state it had before.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIViewSocialSummary : UIView
{
    [SerializeField]
    private UILabel labelFriendNumAll;

    [SerializeField]
    private UILabel labelFriendApplyNumAll;

    [SerializeField]
    private UILabel labelFriendWaitNumAll;

    [SerializeField]
    private UIBadge badgeNewFriend;

    [SerializeField]
    private UIBadge badgeNewWait;

    [SerializeField]
    private UIBadge badgeNewMessage;

    [SerializeField]
    private UIBadge badgeNewGuildChat;

    [SerializeField]
    private UILabel labelBookmarkMemberAll;

    [SerializeField]
    private UILabel labelBookmarkGuildAll;

    [SerializeField]
    private UILabel labelBlackListAll;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable pairs every add with a remove, so a disabled
    /// or destroyed view is not left attached to the static event.
    /// </summary>
    private void OnEnable()
    {
        SocialEventManager.OnSocialDataChanged += viewUpdate;
    }

    private void OnDisable()
    {
        SocialEventManager.OnSocialDataChanged -= viewUpdate;
    }

    /// <summary>
    /// Sets the inherited isChanged flag rather than touching any widget directly, so several
    /// events in a row leave the same single flag set.
    /// </summary>
    private void viewUpdate()
    {
        isChanged = true;
    }

    protected override IEnumerator CoApplyParam()
    {
        // The three friend labels need both UserFriendInfoOrigin and its friendInfo to be
        // non-null; the (bool) cast on a Unity object is false when the reference is unassigned or
        // destroyed.
        if (masterDataManager.Instance.UserFriendInfoOrigin != null)
        {
            uFriendInfoData _infodata = masterDataManager.Instance.UserFriendInfoOrigin.friendInfo;
            if ((bool)labelFriendNumAll && _infodata != null)
            {
                // Shown as current over maximum, so 12 friends with a limit of 50 reads "12/50".
                labelFriendNumAll.text = string.Format("{0}/{1}", _infodata.friendCount, _infodata.friendMaxCount);
            }
            if ((bool)labelFriendApplyNumAll && _infodata != null)
            {
                labelFriendApplyNumAll.text = string.Format("{0}", _infodata.friendApplicationCount);
            }
            if ((bool)labelFriendWaitNumAll && _infodata != null)
            {
                labelFriendWaitNumAll.text = string.Format("{0}", _infodata.friendUnapprovedCount);
            }
        }
        // Each badge is shown only for a count above zero. A count of zero or less hides its
        // GameObject and leaves num at its previous value.
        if ((bool)badgeNewFriend && masterDataManager.Instance.UserNewsCountInfo != null)
        {
            if (masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt > 0)
            {
                badgeNewFriend.gameObject.SetActive(true);
                badgeNewFriend.num = masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt;
            }
            else
            {
                badgeNewFriend.gameObject.SetActive(false);
            }
        }
        if ((bool)badgeNewWait && masterDataManager.Instance.UserNewsCountInfo != null)
        {
            if (masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt > 0)
            {
                badgeNewWait.gameObject.SetActive(true);
                badgeNewWait.num = masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt;
            }
            else
            {
                badgeNewWait.gameObject.SetActive(false);
            }
        }
        if ((bool)badgeNewMessage && masterDataManager.Instance.UserNewsCountInfo != null)
        {
            if (masterDataManager.Instance.UserNewsCountInfo.newUserBbsCnt > 0)
            {
                badgeNewMessage.gameObject.SetActive(true);
                badgeNewMessage.num = masterDataManager.Instance.UserNewsCountInfo.newUserBbsCnt;
            }
            else
            {
                badgeNewMessage.gameObject.SetActive(false);
            }
        }
        if ((bool)badgeNewGuildChat && masterDataManager.Instance.UserNewsCountInfo != null)
        {
            if (masterDataManager.Instance.UserNewsCountInfo.newTeamBbsCnt > 0)
            {
                badgeNewGuildChat.gameObject.SetActive(true);
                badgeNewGuildChat.num = masterDataManager.Instance.UserNewsCountInfo.newTeamBbsCnt;
            }
            else
            {
                badgeNewGuildChat.gameObject.SetActive(false);
            }
        }
        if ((bool)labelBookmarkMemberAll && masterDataManager.Instance.UserBookmarkList != null)
        {
            // Shown as used over limit, so 3 bookmarked members with a limit of 20 reads "3/20".
            // Only the list container is null-checked here; bookMarkList itself is read without a
            // check.
            labelBookmarkMemberAll.text = string.Format("{0}/{1}", masterDataManager.Instance.UserBookmarkList.bookMarkList.Count, masterDataManager.Instance.UserBookmarkList.bookMarkLimit);
        }
        if ((bool)labelBookmarkGuildAll && masterDataManager.Instance.UserBookmarkGuildList != null)
        {
            labelBookmarkGuildAll.text = string.Format("{0}/{1}", masterDataManager.Instance.UserBookmarkGuildList.bookMarkList.Count, masterDataManager.Instance.UserBookmarkGuildList.bookMarkLimit);
        }
        if ((bool)labelBlackListAll && masterDataManager.Instance.UserBlackList != null)
        {
            labelBlackListAll.text = string.Format("{0}/{1}", masterDataManager.Instance.UserBlackList.blackList.Count, masterDataManager.Instance.UserBlackList.blackListLimit);
        }
        // The coroutine finishes in its first step without waiting any frames.
        yield break;
    }
}
