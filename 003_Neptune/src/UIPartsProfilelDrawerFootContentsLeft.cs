/*
 * Drives the left footer drawer of a profile screen, with three message tabs and a stamp palette.
 * Tab index 0, 1 and 2 map to the left, center and right message types. Each tab's list is fetched
 * for the profile's target user, cached in its own field, and rebuilt into rows from that cache on
 * later tab switches. Every fetch ends in CreateList, which builds rows for whichever tab is
 * current, not for the tab that was requested. SetListParts must run first, and SetTab then opens
 * or closes the drawer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class UIPartsProfilelDrawerFootContentsLeft : MonoBehaviour {

    [SerializeField]
    private UITransition transitionTabStamp;
    [SerializeField]
    private UITransition transitionTabOther;
    [SerializeField]
    private UITransition transitionBG;

    /// <summary>
    /// Per-tab caches; null means not fetched, and a tab with a null cache fetches again when
    /// selected.
    /// </summary>
    private uSocialMessageList _messageLeft  = null;
    private uSocialMessageList _messageCenter  = null;
    private uSocialMessageList _messageRight  = null;

    //Widgetから作成しているから、一番外側の親Widgetの座標をいじっても動かない
    //必ず一階層内側のWidgetをいじらないと動かない
    [SerializeField]
    private UIScrollView scrollView = null;
    [SerializeField]
    private UITable Table_MessageList;
    [SerializeField]
    private UILabel Label_EmptyMessage;

    /// <summary>
    /// The tab types are told apart by equality in ApiAccess_MessageList and CreateListCoroutine,
    /// so they must stay distinct; if two matched, the earlier branch would take both.
    /// </summary>
    private uSocialMessageItem.MessageType currentMessageType = uSocialMessageItem.MessageType.USER_BBS;
    private uSocialMessageItem.MessageType leftMessageType = uSocialMessageItem.MessageType.USER_BBS;
    private uSocialMessageItem.MessageType centerMessageType = uSocialMessageItem.MessageType.BIT_YELL;
    private uSocialMessageItem.MessageType rightMessageType = uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT;

    [SerializeField]
    private UICompositeToggle toggleTab;
    [SerializeField]
    private UICompositeToggle toggleTabArrow;
    [SerializeField]
    private UIGrid Grid_StampList;

    public UITransition parentFootButton;
    public UITransition parentFootStampButton;
    public UITransition parentFootStampButtonOpen;

    public bool isSelfProfile = false;
    public bool isStampTab = false;
    /// <summary>
    /// Set after a stamp is posted so the next center build adds one row instead of rebuilding all
    /// rows.
    /// </summary>
    private bool isRefreshStamp = false;

    /// <summary>
    /// Hides the three transitions instantly, loads the left tab, and fills the stamp grid with one
    /// button per master stamp of category 1. Each button's EventDelegate calls OnClick_StampButton
    /// by name with its stamp, so that method's name must not change. Calling this twice adds a
    /// second set of stamp buttons.
    /// </summary>
    public void SetListParts()
    {
        transitionTabStamp.Hide(false);
        transitionTabOther.Hide(false);
        transitionBG.Hide(false);

        leftMessageType |= uSocialMessageItem.MessageType.USER_BBS;
        centerMessageType |= uSocialMessageItem.MessageType.BIT_YELL;
        rightMessageType |= uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT;

        currentMessageType = leftMessageType;
        ApiAccess_MessageList(currentMessageType);

        List<ChatStampData> noSepList = masterDataManager.Instance.MasterChatStampList.FindAll(x => x.chatStampCategoryId == 1);
        foreach (ChatStampData stamp in noSepList)
        {
            UIPartsChatStampBtn obj = RsGUIManager.CreateUI<UIPartsChatStampBtn>("UIPartsChatStampBtn", Grid_StampList.gameObject);
            obj.StampData = stamp;
            obj.Button_Select.CallbackOnClick.Add(new EventDelegate(this, "OnClick_StampButton", stamp));
        }
        Grid_StampList.Reposition();
    }

    /// <summary>
    /// Drops all three caches and the current rows, then requests the left list again; the other
    /// tabs reload only when next selected.
    /// </summary>
    public void ResetListParts()
    {
        _messageLeft = null;
        _messageCenter = null;
        _messageRight = null;

        ClearList();

        ApiAccess_MessageList(leftMessageType);
    }

    /// <summary>
    /// Opening animates the tabs and background in and, if isStampTab is set, switches to the stamp
    /// tab after 0.8 seconds through Invoke by method name. Closing resets the toggle to the
    /// message tab, animates everything out and reselects the message tab, so a later open starts
    /// there unless isStampTab is set.
    /// </summary>
    public void SetTab(bool _isOpen)
    {
        if (_isOpen)
        {
            transitionTabStamp.Show(true);
            transitionTabOther.Show(true);
            transitionBG.Show(true);

            if (isStampTab) Invoke("Onclick_StampTab", 0.8f);
        }
        else
        {
            toggleTab.indexValue = 0;
            transitionTabStamp.Hide(true);
            transitionTabOther.Hide(true);
            transitionBG.Hide(true);

            Onclick_MsgTab();
        }

        toggleTabArrow.booleanValue = _isOpen;
    }

    /// <summary>
    /// Requests up to 10 messages of the given type for profileWork.TargetUserId. The branches
    /// differ only in which success handler runs. The handlers ignore the response object and cache
    /// whatever masterDataManager.Instance.UserSocialMessageList holds when the callback fires.
    /// </summary>
    private void ApiAccess_MessageList(uSocialMessageItem.MessageType _messageType)
    {
        APIAccessParameter apiParam = new APIAccessParameter();

        apiParam.m_nTargetUserId = masterDataManager.profileWork.TargetUserId;
        apiParam.m_nMessageType = (int)_messageType;
        apiParam.m_nListLimit = 10;

        if (_messageType == leftMessageType)
        {
            APIAgent.Instance.AccessHiddenUserMessageList(apiParam,
                                                          (uSocialMessageList res) =>
                                                          {
                                                              OnSuccess_ApiMessageLeft();
                                                          },
                                                          (APIError e) =>
                                                          {
                                                          }
                                                          );
        }
        else if (_messageType == rightMessageType)
        {
            APIAgent.Instance.AccessHiddenUserMessageList(apiParam,
                                                          (uSocialMessageList res) =>
                                                          {
                                                              OnSuccess_ApiMessageRight();
                                                          },
                                                          (APIError e) =>
                                                          {
                                                          }
                                                          );
        }
        else
        {
            APIAgent.Instance.AccessHiddenUserMessageList(apiParam,
                                                          (uSocialMessageList res) =>
                                                          {
                                                              OnSuccess_ApiMessageCenter();
                                                          },
                                                          (APIError e) =>
                                                          {
                                                          }
                                                          );
        }
    }

    private void OnSuccess_ApiMessageLeft()
    {
        _messageLeft = masterDataManager.Instance.UserSocialMessageList;
        CreateList();
    }

    private void OnSuccess_ApiMessageRight()
    {
        _messageRight = masterDataManager.Instance.UserSocialMessageList;
        CreateList();
    }

    private void OnSuccess_ApiMessageCenter()
    {
        _messageCenter = masterDataManager.Instance.UserSocialMessageList;
        CreateList();
    }

    /// <summary>
    /// Destroys every child row of the table, including the spacer widget, and hides the empty-list
    /// label.
    /// </summary>
    private void ClearList()
    {
        Label_EmptyMessage.gameObject.SetActive(false);
        foreach (Transform item in Table_MessageList.GetChildList())
        {
            Destroy(item.gameObject);
        }
    }

    private void CreateList()
    {
        RsUtil.StartCoroutineSafe(this, CreateListCoroutine());
    }
    private IEnumerator CreateListCoroutine()
    {
        // Waiting one frame lets objects passed to Destroy by ClearList go away, since Unity
        // destroys them at the end of the frame, before new rows are added and laid out.
        yield return null;

        uSocialMessageList _messageList = null;

        // Uses the current tab's cache, which is still null if that tab's fetch has not finished.
        if (currentMessageType == leftMessageType)
        {
            _messageList = _messageLeft;
        }
        else if (currentMessageType == rightMessageType)
        {
            _messageList = _messageRight;
        }
        else
        {
            _messageList = _messageCenter;
        }

        //これしないとスクロールさせられないです
        scrollView.contentPivot = UIWidget.Pivot.TopLeft;

        //メッセージリストがからっぽかどうか確認
        if (_messageList == null || _messageList.messageList.Count == 0)
        {
            Label_EmptyMessage.gameObject.SetActive(true);
        }
        else
        {
            //空テキスト削除
            Label_EmptyMessage.gameObject.SetActive(false);

            // Left and right tabs add one UIPartsSocialCommonList row per message under the table.
            if (currentMessageType == leftMessageType)
            {
                foreach (uSocialMessageItem _message in _messageList.messageList)
                {
                    UIPartsSocialCommonList _item = RsGUIManager.CreateUI<UIPartsSocialCommonList>("UIPartsSocialCommonList", Table_MessageList.gameObject);
                }
            }
            else if (currentMessageType == rightMessageType)
            {
                foreach (uSocialMessageItem _message in _messageList.messageList)
                {
                    UIPartsSocialCommonList _item = RsGUIManager.CreateUI<UIPartsSocialCommonList>("UIPartsSocialCommonList", Table_MessageList.gameObject);
                }
            }
            else
            {
                //下からのスクロールにしとく
                scrollView.contentPivot = UIWidget.Pivot.Bottom;

                // A full build picks the self prefab when a message's userId equals the logged-in
                // player's userId, and the other prefab otherwise.
                if (!isRefreshStamp)
                {
                    foreach (uSocialMessageItem _message in _messageList.messageList)
                    {
                        if (_message.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                        {
                            UIViewSocialItemSummary chatItemSelf = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampSelfItem", Table_MessageList.gameObject);

                            chatItemSelf.SocialItemData = _message;

                        }
                        else
                        {
                            UIViewSocialItemSummary chatItemOther = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampOtherItem", Table_MessageList.gameObject);

                            chatItemOther.SocialItemData = _message;
                        }
                    }
                }
                else
                {
                    // After a stamp post, only the first entry of the refetched list is added to
                    // the existing rows and the flag is cleared. If that list comes back empty,
                    // the empty branch runs and the flag stays set.
                    if (_messageList.messageList[0].userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                    {
                        UIViewSocialItemSummary chatItemSelf = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampSelfItem", Table_MessageList.gameObject, true);

                        chatItemSelf.SocialItemData = _messageList.messageList[0];
                    }
                    else
                    {
                        UIViewSocialItemSummary chatItemOther = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampOtherItem", Table_MessageList.gameObject, true);

                        chatItemOther.SocialItemData = _messageList.messageList[0];
                    }

                    isRefreshStamp = false;
                }
            }

            //空の表示幅を出す空Widget
            UIWidget w = NGUITools.AddWidget<UIWidget>(Table_MessageList.gameObject);
            // A 2 by 150 spacer named __empty is added last; OnClick_StampButton finds it by that
            // name and removes it before a refresh, so only one spacer remains afterwards.
            w.width = (int)(2);
            w.height = (int)(150);
            w.name = "__empty";

            //1フレームあける
            yield return null;
            // Reposition runs a frame after the rows and spacer are created, and the scroll
            // position is reset one frame later, after the table has laid them out.
            Table_MessageList.Reposition();
            yield return null;

            scrollView.ResetPosition();
        }

        yield return null;

        // The table component is turned off after every build, empty or not.
        Table_MessageList.enabled = false;
    }

    /// <summary>
    /// Clears rows first, then sets the current type for the chosen index. It fetches when that
    /// tab's cache is null and otherwise rebuilds from the cache. Index values other than 0, 1 and
    /// 2 leave the table empty.
    /// </summary>
    private void OnChange_TabValue(int _v)
    {
        ClearList();
        switch (_v)
        {
            case 0:

                currentMessageType = leftMessageType;
                if (_messageLeft == null)
                {
                    ApiAccess_MessageList(currentMessageType);
                }
                else
                {
                    CreateList();
                }
                break;
            case 1:

                currentMessageType = centerMessageType;
                if (_messageCenter == null)
                {
                    ApiAccess_MessageList(currentMessageType);
                }
                else
                {
                    CreateList();
                }
                break;
            case 2:

                currentMessageType = rightMessageType;
                if (_messageRight == null)
                {
                    ApiAccess_MessageList(currentMessageType);
                }
                else
                {
                    CreateList();
                }
                break;
        }
    }

    /// <summary>
    /// Flips the given toggle's boolean value.
    /// </summary>
    private void compositeToggleToggle(UICompositeToggle _v)
    {
        _v.booleanValue = !_v.booleanValue;
    }

    /// <summary>
    /// Each tab handler sets the toggle index and loads that tab. On another user's profile, the
    /// stamp tab swaps the normal footer for the stamp footer button, and the message and other
    /// tabs restore the normal one. On the player's own profile the footers are left as they are.
    /// </summary>
    private void Onclick_MsgTab()
    {
        toggleTab.indexValue = 0;
        OnChange_TabValue(0);
        if (!isSelfProfile)
        {
            parentFootStampButton.Hide(true);
            parentFootButton.Show(true);
        }
    }

    private void Onclick_StampTab()
    {
        toggleTab.indexValue = 1;
        OnChange_TabValue(1);
        if (!isSelfProfile)
        {
            parentFootStampButton.Show(true);
            parentFootButton.Hide(true);
        }
    }

    private void Onclick_OtherTab()
    {
        toggleTab.indexValue = 2;
        OnChange_TabValue(2);
        if (!isSelfProfile)
        {
            parentFootStampButton.Hide(true);
            parentFootButton.Show(true);
        }
    }

    /// <summary>
    /// Swaps the collapsed stamp footer button for its expanded form; OnClick_StampClose does the
    /// reverse.
    /// </summary>
    private void OnClick_StampOpen()
    {
        parentFootStampButton.Hide(true);
        parentFootStampButtonOpen.Show(true);
    }

    private void OnClick_StampClose()
    {
        parentFootStampButton.Show(true);
        parentFootStampButtonOpen.Hide(true);
    }

    /// <summary>
    /// Posts the stamp's chatStampId as the comment of a message-type 2 board write to the target
    /// user. On success the center cache is dropped, the spacer is removed, and the center list is
    /// refetched with isRefreshStamp set, so one row is appended instead of a rebuild. The append
    /// happens only if the center tab is current when the fetch returns.
    /// </summary>
    private void OnClick_StampButton(ChatStampData _stamp)
    {
        APIRequestUserBbsWrite request = new APIRequestUserBbsWrite();
        request.targetUserId = masterDataManager.profileWork.TargetUserId;
        request.messageType = 2;
        request.comment = _stamp.chatStampId.ToString();

        APIAgent.Instance.Access<APIResponseBase>(request,
                                        (APIResponseBase res) =>
                                        {
                                            _messageCenter = null;

                                            foreach (Transform item in Table_MessageList.GetChildList())
                                            {
                                                if (item.name == "__empty")
                                                {
                                                    Destroy(item.gameObject);
                                                }
                                            }

                                            isRefreshStamp = true;
                                            ApiAccess_MessageList(centerMessageType);
                                        },
                                        (APIError e) =>
                                        {
                                        }
                                      );
    }

    private void SetWidgetSizeWidth(float Size)
    {
    }
}
