/*
 * Builds the social screen's timeline drawer, which has a closed preview of up to four lines and
 * an open table of every entry. SetListParts reads the timeline notices and history from
 * masterDataManager and sorts them into three lists: entries with redirectId 1490, other notices,
 * and history. It fills the preview slots, rebuilds the table, and then shows one of the two
 * transitions. The component is the table's listener, so NumberOfCell, CellForRowAtIndexPath and
 * CellRemove all index the three lists in that order. SwitchContentsStart hides one view and
 * SwitchContentsEnd shows the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSocialDrawerHeadContents : MonoBehaviour, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private UILabel labelEmptyMsg;

	[SerializeField]
	private UITransition transitionOpenContents;

	[SerializeField]
	private UIWidget widgetOpenContents;

	[SerializeField]
	private UITransition transitionCloseContents;

	[SerializeField]
	private UIWidget widgetRecommendUser;

	[SerializeField]
	private UIWidget widgetMain;

	[SerializeField]
	private List<UILabel> closeContentsMainTxt = new List<UILabel>();

	[SerializeField]
	private List<UILabel> closeContentsTimeTxt = new List<UILabel>();

	[SerializeField]
	private List<UISprite> closeContentsNewSprite = new List<UISprite>();

	[SerializeField]
	private List<GameObject> closeContentsArrow = new List<GameObject>();

	[SerializeField]
	private List<BoxCollider> buttonList = new List<BoxCollider>();

	/// <summary>
	/// Set on the first open only, so checkTimelineFlgDelete runs once for the life of this
	/// component.
	/// </summary>
	private bool isOpend;

	private uUserTimelineList _messageList;

	private uUserTimelineHistory _historyList;

	/// <summary>
	/// Entries with redirectId 1490; they come first in the table.
	/// </summary>
	private List<uUserTimelineData> ListForTableView1;

	/// <summary>
	/// Notices other than 1490; they come after ListForTableView1 in the table.
	/// </summary>
	private List<uUserTimelineData> ListForTableView2;

	/// <summary>
	/// History entries; they come last in the table.
	/// </summary>
	private List<uUserTimelineHistoryData> ListForTableView3;

	/// <summary>
	/// Blocks repeated taps in OnClick_List; SetListParts clears it when it finishes.
	/// </summary>
	private bool m_isClick;

	/// <summary>
	/// With close true, both views are hidden first and the closed view is shown at the end; with
	/// close false, only the open view is shown at the end.
	/// </summary>
	public IEnumerator SetListParts(bool close = true)
	{
		TableView.Listener = this;
		if (close)
		{
			transitionOpenContents.state = UITransition.UITransitionState.None;
			transitionOpenContents.Hide(false);
			transitionCloseContents.Hide(false);
			yield return null;
		}
		yield return new WaitForSeconds(0.16f);
		_messageList = null;
		_messageList = masterDataManager.Instance.UserTimelineList;
		_historyList = null;
		_historyList = masterDataManager.Instance.UserTimelineHistory;
		// Every preview button starts disabled; only slots that receive a notice are enabled again
		// below.
		foreach (BoxCollider button in buttonList)
		{
			button.enabled = false;
		}
		// Empty only when both sources are null or empty; a null _messageList with a non-empty
		// history still reaches the history loop below.
		if ((_messageList == null || _messageList.timeLineList.Count == 0) && (_historyList == null || _historyList.historyList.Count == 0))
		{
			labelEmptyMsg.gameObject.SetActive(true);
		}
		else
		{
			labelEmptyMsg.gameObject.SetActive(false);
			ListForTableView1 = new List<uUserTimelineData>();
			ListForTableView2 = new List<uUserTimelineData>();
			ListForTableView3 = new List<uUserTimelineHistoryData>();
			// The three lists are still empty here, so this rebuild sees zero rows before the
			// lists are filled.
			yield return TableView.Rebuild();
			int i = 0;
			bool isRecomend = false;
			int addCount = 10;
			if (_messageList != null)
			foreach (uUserTimelineData _message in _messageList.timeLineList)
			{
				if (_message.redirectId == 1490)
				{
					addCount--;
					ListForTableView1.Add(_message);
					widgetRecommendUser.gameObject.SetActive(true);
					widgetMain.gameObject.SetActive(false);
					isRecomend = true;
				}
			}
			// If any 1490 entry exists, preview slot 0 is skipped and other notices start at slot
			// 1. For example, one recommend entry and four notices put the notices in slots 1, 2
			// and 3, and the fourth notice goes to the table only.
			i = ((!isRecomend) ? i : 1);
			if (_messageList != null)
			foreach (uUserTimelineData _message in _messageList.timeLineList)
			{
				if (_message.redirectId == 1490)
				{
					continue;
				}
				addCount--;
				ListForTableView2.Add(_message);
				// Slots 0–2 get text, time and a click handler; slot 3 gets only text and the new
				// mark; later entries appear only in the table.
				if (i < 3)
				{
					if (_message.redirectId != 0)
					{
						// A notice with a redirect gets a cyan NGUI color tag and an arrow.
						closeContentsMainTxt[i].text = $"[00ffff]{_message.message}";
						closeContentsArrow[i].SetActive(true);
					}
					else
					{
						closeContentsMainTxt[i].text = _message.message;
						closeContentsArrow[i].SetActive(false);
					}
					closeContentsTimeTxt[i].text = _message.createTimeStr;
					buttonList[i].enabled = true;
					EventDelegate.Remove(buttonList[i].GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_List", _message));
					// This yield between Remove and Add spreads the slot setup over frames, one
					// frame per filled slot.
					yield return null;
					EventDelegate.Add(buttonList[i].GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_List", _message));
					if (_message.isNew == 1)
					{
						closeContentsNewSprite[i].width = 62;
						closeContentsNewSprite[i].gameObject.SetActive(true);
					}
				}
				else if (i == 3)
				{
					closeContentsMainTxt[i].text = _message.message;
					if (_message.isNew == 1)
					{
						closeContentsNewSprite[i].width = 62;
						closeContentsNewSprite[i].gameObject.SetActive(true);
					}
				}
				i++;
			}
			// History continues the same slot counter after the notices. History slots are not
			// clickable, so their buttons are disabled and their handlers cleared.
			if (_historyList != null && _historyList.historyList != null && _historyList.historyList.Count > 0)
			{
				foreach (uUserTimelineHistoryData _message in _historyList.historyList)
				{
					addCount--;
					ListForTableView3.Add(_message);
					if (i < 3)
					{
						closeContentsMainTxt[i].text = _message.message;
						// DateTime.Parse throws FormatException if createTime cannot be parsed.
						closeContentsTimeTxt[i].text = DateTime.Parse(_message.createTime).ToString("M/d H:mm");
						buttonList[i].enabled = false;
						buttonList[i].GetComponent<UIButtonTween>().CallbackOnClick.Clear();
						closeContentsArrow[i].SetActive(false);
					}
					else if (i == 3)
					{
						closeContentsMainTxt[i].text = _message.message;
					}
					i++;
				}
			}
			// Rebuilds again now that the lists are filled, so NumberOfCell returns the real
			// total.
			yield return TableView.Rebuild();
		}
		yield return null;
		if (close)
		{
			transitionOpenContents.state = UITransition.UITransitionState.None;
			transitionOpenContents.Hide(false);
			transitionCloseContents.Show();
		}
		else
		{
			transitionOpenContents.Show();
		}
		m_isClick = false;
	}

	/// <summary>
	/// Hides the open view when _isOpen is true, otherwise the closed view.
	/// </summary>
	public void HideTimelineList(bool _isOpen)
	{
		if (_isOpen)
		{
			transitionOpenContents.Hide();
		}
		else
		{
			transitionCloseContents.Hide();
		}
	}

	/// <summary>
	/// Starts a switch by hiding the view being left; SwitchContentsEnd then shows the target view.
	/// </summary>
	public void SwitchContentsStart(bool _isOpen)
	{
		if (_isOpen)
		{
			transitionCloseContents.Hide();
		}
		else
		{
			transitionOpenContents.Hide();
		}
	}

	/// <summary>
	/// Stores the open state in profileWork so other code can read which view is shown.
	/// </summary>
	public void SwitchContentsEnd(bool _isOpen)
	{
		masterDataManager.profileWork.isTimelineOpen = _isOpen;
		if (_isOpen)
		{
			transitionOpenContents.Show();
			if (!isOpend)
			{
				isOpend = true;
				TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.SOCIAL_TOP);
			}
		}
		else
		{
			transitionCloseContents.Show();
		}
	}

	private void OnClick_Recommend()
	{
		TimelineManager.ReqTransitionFromIdOrWebViewPath(1490, null);
	}

	/// <summary>
	/// Only notices with a redirect start a transition. The flag is cleared in the callback only if
	/// the current screen is UIScreenSocialTop; otherwise it stays set until the next SetListParts.
	/// </summary>
	private void OnClick_List(uUserTimelineData _data)
	{
		if (!m_isClick)
		{
			m_isClick = true;
			if (_data.redirectId != 0)
			{
				TimelineManager.ReqTransitionFromIdOrWebViewPath(_data.redirectId, delegate
				{
					UIScreen currentScreen = RsGUIManager.currentScreen2;
					if (currentScreen != null && currentScreen.name == "UIScreenSocialTop")
					{
						m_isClick = false;
						((UIScreenSocialTop)currentScreen).Reflesh();
					}
				});
			}
			else
			{
				m_isClick = false;
			}
		}
	}

	/// <summary>
	/// Adds the three list sizes, counting a null list as zero.
	/// </summary>
	public int NumberOfCell()
	{
		int total = 0;
		if (ListForTableView1 != null)
		{
			total += ListForTableView1.Count;
		}
		if (ListForTableView2 != null)
		{
			total += ListForTableView2.Count;
		}
		if (ListForTableView3 != null)
		{
			total += ListForTableView3.Count;
		}
		return total;
	}

	/// <summary>
	/// Maps a row index across the lists in order 1, 2, 3. For example, with sizes 1, 3 and 2:
	/// index 0 is List1[0], 1–3 are List2[0–2], and 4–5 are List3[0–1]. Only notice rows take a
	/// pooled object; history rows are always created new.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView1 == null && ListForTableView2 == null && ListForTableView3 == null)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		UIPartsSocialTimelineList timelineList = null;
		if (TableView.HasPooledObj() && index < ListForTableView1.Count + ListForTableView2.Count)
		{
			GameObject pooledObj = TableView.GetPooledObj();
			pooledObj.SetActive(true);
			timelineList = pooledObj.GetComponent<UIPartsSocialTimelineList>();
		}
		else
		{
			timelineList = RsGUIManager.CreateUI<UIPartsSocialTimelineList>("UIPartsSocialTimelineList");
		}
		timelineList.name = "UIPartsSocialTimelineList" + index;
		if (index < ListForTableView1.Count)
		{
			timelineList.ApplyParam(ListForTableView1[index]);
		}
		else if (index < ListForTableView1.Count + ListForTableView2.Count)
		{
			int messageIndex = index - ListForTableView1.Count;
			timelineList.ApplyParam(ListForTableView2[messageIndex]);
		}
		else
		{
			// Subtracts the notice count to get the history index: index 5 with sizes 1 and 3
			// gives 5 − 4 = 1.
			int historyIndex = index - (ListForTableView1.Count + ListForTableView2.Count);
			Debug.LogWarning("@@@@ index = " + index + ", ListForTableView1 = " + ListForTableView1.Count + ", 2 = " + ListForTableView2.Count + ", offset = " + historyIndex + ", 3 = " + ListForTableView3.Count);
			timelineList.ApplyParam(ListForTableView3[historyIndex]);
		}
		return timelineList.gameObject;
	}

	/// <summary>
	/// The same rule applies on removal: history rows are destroyed and notice rows go back to
	/// the pool.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		if (index >= ListForTableView1.Count + ListForTableView2.Count)
		{
			UnityEngine.Object.Destroy(obj);
		}
		else
		{
			TableView.AddObjToPool(obj);
		}
	}
}
