/*
 * Holds one select-list entry: its index, group id, message id, callbacks and depth. Initialize
 * resets the list count to zero and turns the underline on. m_ListCount is assigned only in
 * Initialize, so GetListCount returns 0 after it.
 */
using System;
using UnityEngine;

public class UIPartsTalkSelectList : UIPartsTalkBase
{
	bool m_DrawUnderLine;
	public bool DrawUnderLine
	{
		get { return m_DrawUnderLine; }
		set { m_DrawUnderLine = value; }
	}

	int m_ListCount = 0;
	Action m_InputFoldingCallback;
	float m_DefaultFoldingTime;

	string m_GroupId;
	public string GroupId 
	{
		get { return m_GroupId; }
	}
	int m_MessageId;
	public int MessageId 
	{
		get { return m_MessageId; }
	}

	int m_Index;

	Action<int, string, int> m_InputCallback;

	public void Initialize(int Index, string GroupId, int MessageId, Action InputFoldingCallback, Action<int, string, int> InputCallback, int Depth)
	{
		m_InputCallback = InputCallback;
		m_InputFoldingCallback = InputFoldingCallback;
		m_ListCount = 0;
		m_Index = Index;
		m_GroupId = GroupId;
		m_MessageId = MessageId;
		BaseDepth = Depth;
		// The underline is reset to on at every Initialize, so a caller that wants it off sets
		// DrawUnderLine afterwards.
		m_DrawUnderLine = true;
	}

	public void ApplyList()
	{
	}

	#region Chopin callback method
	public void OnClick_List()
	{
	}
	#endregion

	private void ChildOffset(Transform Trans, float OffsetX, float OffsetY)
	{
	}

	/// <summary>
	/// リストの個数を返します
	/// </summary>
	/// <returns></returns>
	public int GetListCount()
	{
		return (m_ListCount);
	}
}
