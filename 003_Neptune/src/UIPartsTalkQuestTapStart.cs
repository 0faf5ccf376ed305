/*
 * Shows a title and passes a tap on to the callback given to Initialize. Button_GoNext does
 * nothing if that callback is null.
 */
using UnityEngine;
using System;

public class UIPartsTalkQuestTapStart : UIPartsTalkBase
{
	[SerializeField] private UILabel labelTitle;

	private Action m_InputCallback;

	public void Initialize(string Title, Action InputCallback, int Depth)
	{
		labelTitle.text = Title;
		m_InputCallback = InputCallback;
		BaseDepth = Depth;
	}

	private void Button_GoNext()
	{
		if (null != m_InputCallback) {
			m_InputCallback();
		}
	}
}
