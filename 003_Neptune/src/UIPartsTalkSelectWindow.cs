/*
 * Collects select choices as group id and message id pairs, in the order they are added.
 * Initialize must run first, because it creates the list that Count and the getters read. The
 * parent-top getters read the first pair, so they need at least one AddListParent call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalkScript;

public class UIPartsTalkSelectWindow : UIPartsTalkBase
{
	//定義を記述した順を保持
	List<KeyValuePair<string, int>> m_DataList = null;

	public int Count
	{
		get { return m_DataList.Count; }
	}

	public string GetParentTopGroupId()
	{
		// With no pair added, indexing element 0 throws ArgumentOutOfRangeException.
		return m_DataList[0].Key;
	}

	public int GetParentTopMessageId()
	{
		return m_DataList[0].Value;
	}

	public List<string> GetGroupIdList()
	{
		// Builds a new list on each call, so changing the result does not touch the stored pairs;
		// positions match GetMessageIdList.
		List<string> Ret = new List<string>();
		foreach (KeyValuePair<string, int> Pair in m_DataList)
		{
			Ret.Add(Pair.Key);
		}

		return Ret;
	}

	public List<int> GetMessageIdList()
	{
		List<int> Ret = new List<int>();
		foreach (KeyValuePair<string, int> Pair in m_DataList)
		{
			Ret.Add(Pair.Value);
		}

		return Ret;
	}

	int m_MaxListCount = 0;

	Action<int, string, int> m_InputCallback;

	UIPartsTalkSelectList m_PartsTalkSelectList;

	public void Initialize(Action<int, string, int> InputCallback, int MaxListCount)
	{
		m_InputCallback = InputCallback;
		m_MaxListCount = MaxListCount;

		m_DataList = new List<KeyValuePair<string, int>>();

		// Fixed at 100, above the 50 that prefab parts use.
		BaseDepth = 100;
	}

	/// <summary>
	/// リストに親を登録する
	/// </summary>
	/// <returns></returns>
	public UIPartsTalkSelectList AddListParent(int Index, string GroupId, int MessageId)
	{
		LogHelper.Log("dev_log @@@@@ AddListParent - GroupId : " + GroupId + " | MessageId : " + MessageId);

		// No duplicate check is made, so the same pair added twice appears twice; Index is not
		// stored.
		m_DataList.Add(new KeyValuePair<string, int>(GroupId, MessageId));

		return null;
	}

	/// <summary>
	/// リストに子を登録する
	/// </summary>
	/// <returns></returns>
	public UIPartsTalkSelectList AddListChild(UIPartsTalkSelectList ParentData, int Index, string GroupId, int MessageId)
	{
		return (null);
	}

	public void ApplyList()
	{
	}

	private void SetWindowSize(int ListCount)
	{
	}
	#region Chopin callback method
	public void OpenListCallback()
	{
	}
	#endregion
}
