/*
 * Message list screen with two tabs chosen by Toggle_MessageType: false shows all messages and
 * true shows user board posts. Init restores the last tab from profileWork and requests that tab's
 * list. Each response is cached in its own field and drawn only if its tab is still selected.
 * Switching tabs clears the rows and either draws the cached list or requests it. A coroutine
 * creates the rows from whichever cache matches the toggle when it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenSocialMessageList : UIScreen
{
    [SerializeField]
    UICompositeToggle Toggle_MessageType;

    [SerializeField]
    UIScrollView Scroll_MessageList;
    [SerializeField]
    UITable Table_MessageList;

    [SerializeField]
    UILabel Label_EmptyMessage;

    uSocialMessageList _messageListAll;
    uSocialMessageList _messageListMes;

    protected override IEnumerator Init()
    {
        ClearList();

        // The toggle is the inverse of isAllMessageType, so true means the board-post tab.
        Toggle_MessageType.booleanValue = !masterDataManager.profileWork.isAllMessageType;

        if (masterDataManager.profileWork.isAllMessageType)
        {
            ApiAccess_MessageList(uSocialMessageItem.MessageType.ALL);
        }
        else
        {
            ApiAccess_MessageList(uSocialMessageItem.MessageType.USER_BBS);
        }

        yield break;
    }

    void ApiAccess_MessageList(uSocialMessageItem.MessageType _messageType)
    {
        APIAccessParameter param = new APIAccessParameter();
        param.m_nTargetUserId = masterDataManager.profileWork.TargetUserId;
        param.m_nMessageType = (int)_messageType;
        // Each request asks for at most 30 messages.
        param.m_nListLimit = 30;

        if (_messageType == uSocialMessageItem.MessageType.ALL)
        {
            // Both branches call the same API and read the shared UserSocialMessageList; only the
            // success handler differs, choosing which cache receives it.
            APIAgent.Instance.AccessHiddenUserMessageList(param, _res =>
            {
                OnSuccess_ApiMessageListAll();
            }, _error =>
                {
                });
        }
        else
        {
            APIAgent.Instance.AccessHiddenUserMessageList(param, _res =>
            {
                OnSuccess_ApiMessageListMess();
            }, _error =>
                {
                });
        }
    }
    void OnSuccess_ApiMessageListAll()
    {
        _messageListAll = masterDataManager.Instance.UserSocialMessageList;
        // A response for a tab that is no longer selected is cached but not drawn.
        if (!Toggle_MessageType.booleanValue)
        {
            CreateList();
        }
    }
    void OnSuccess_ApiMessageListMess()
    {
        _messageListMes = masterDataManager.Instance.UserSocialMessageList;
        if (Toggle_MessageType.booleanValue)
        {
            CreateList();
        }
    }

    void OnClick_TypeChange()
    {
        bool AllTypeChangeFlag = true;
        // XOR with true flips the toggle on every click.
        Toggle_MessageType.booleanValue ^= AllTypeChangeFlag;

        ClearList();
        if (!Toggle_MessageType.booleanValue)
        {
            // A failed request leaves the cache null, so the next switch to this tab requests
            // again.
            if (_messageListAll == null)
            {
                ApiAccess_MessageList(uSocialMessageItem.MessageType.ALL);
            }
            else
            {
                CreateList();
            }
        }
        else
        {
            if (_messageListMes == null)
            {
                ApiAccess_MessageList(uSocialMessageItem.MessageType.USER_BBS);
            }
            else
            {
                CreateList();
            }
        }
    }

    void ClearList()
    {
        Label_EmptyMessage.gameObject.SetActive(false);

        foreach (Transform trans in Table_MessageList.GetChildList())
        {
            Destroy(trans.gameObject);
        }
        Table_MessageList.Reposition();
        Scroll_MessageList.ResetPosition();
    }

    void CreateList()
    {
        RsUtil.StartCoroutineSafe(this, CreateListCoroutine());
    }

    IEnumerator CreateListCoroutine()
    {
        // Waiting a frame lets the Destroy calls from ClearList take effect before new rows are
        // added.
        yield return null;

        uSocialMessageList _messageList = null;
        // The list is picked from the toggle when the coroutine runs, not from which request
        // finished, so the rows always match the tab that is showing.
        if (!Toggle_MessageType.booleanValue)
        {
            _messageList = _messageListAll;
        }
        else
        {
            _messageList = _messageListMes;
        }

        // A missing cache or a list with no messages shows the empty label instead of rows.
        if (_messageList == null || _messageList.messageList.Count == 0)
        {
            Label_EmptyMessage.gameObject.SetActive(true);
        }
        else
        {
            foreach (uSocialMessageItem _message in _messageList.messageList)
            {
                UIPartsSocialMessageItem parts = RsGUIManager.CreateUI<UIPartsSocialMessageItem>(
                    "UIPartsSocialMessageItem", Table_MessageList.gameObject );
                parts.ApplyParam(_message);
            }

            // The table is repositioned a frame after all rows are created.
            yield return null;

            Table_MessageList.Reposition();
        }

        Scroll_MessageList.ResetPosition();
    }
}
