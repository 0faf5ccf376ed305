/*
 * Fills a window from a talk command. arg1 names a texture under Resources Images/Single, arg2 and
 * arg3 scale that texture's pixel-perfect size, and arg4 is a message id looked up in the SELECT
 * group to get a title and a message. A click then calls the stored callback.
 */
using System;
using UnityEngine;
using TalkScript;

public class UIPartsTalkReleaseWindow : MonoBehaviour
{
	[SerializeField]
	UITexture		m_Thumbnail;
	[SerializeField]
	UILabel			m_Title;
	[SerializeField]
	UILabel			m_Message;

	Action			m_InputCallback;

	/// <summary>
	/// サムネイルの登録
	/// </summary>
	public void Initialize(TalkCommandData CommandData, Action InputCallback)
	{
		if(null == CommandData) {
			LogHelper.LogError("Could not load talk data.");
			return;
		}

		string ThumbnailName = CommandData.arg1;
		// float.Parse throws on null or non-numeric text, which ends Initialize before the
		// texture, text or callback is set.
		float ResizeWidth = float.Parse(CommandData.arg2);
		float ResizeHeight = float.Parse(CommandData.arg3);
		int MessageId = Convert.ToInt32(CommandData.arg4);

		m_Thumbnail.mainTexture = UnityEngine.Resources.Load<Texture2D>("Images/Single/" + ThumbnailName);
		m_Thumbnail.MakePixelPerfect();
		// Example: a 256 by 128 texture with arg2 0.5 and arg3 2 becomes 128 by 256; the int cast
		// drops any fraction.
		m_Thumbnail.width = (int)(m_Thumbnail.width * ResizeWidth);
		m_Thumbnail.height = (int)(m_Thumbnail.height * ResizeHeight);

		string GroupId = "SELECT";

		TalkMessageData MessageData = RsSingleton<TalkManager>.Instance.GetTalkMessageData(GroupId, MessageId);
		if(null != MessageData) {
			m_Title.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(MessageData.title);
			m_Message.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(MessageData.message);
		}
		else {
			LogHelper.LogError("メッセージが登録されていません");
		}

		// The callback is kept even when the message lookup fails, but not when CommandData is
		// null.
		m_InputCallback = InputCallback;
	}

	#region Chopin callback method
	void OnClick_Input()
	{
		if(null != m_InputCallback) {
			m_InputCallback();
		}
	}
	#endregion
}
