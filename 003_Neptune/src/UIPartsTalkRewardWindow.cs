/*
 * Fills a reward window from a talk command. arg1 names a texture under Resources Images/Single,
 * arg2 and arg3 scale its pixel-perfect size, and arg4 is a message id in the SELECT group whose
 * message text is shown. A click calls the stored callback.
 */
using System;
using UnityEngine;
using TalkScript;

public class UIPartsTalkRewardWindow : MonoBehaviour
{
	[SerializeField]
	UITexture		m_Thumbnail;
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
		float ResizeWidth = float.Parse(CommandData.arg2);
		float ResizeHeight = float.Parse(CommandData.arg3);
		int MessageId = Convert.ToInt32(CommandData.arg4);

		m_Thumbnail.mainTexture = UnityEngine.Resources.Load<Texture2D>("Images/Single/" + ThumbnailName);
		m_Thumbnail.MakePixelPerfect();
		// Truncation applies, so a width of 100 scaled by 0.33 becomes 33.
		m_Thumbnail.width = (int)(m_Thumbnail.width * ResizeWidth);
		m_Thumbnail.height = (int)(m_Thumbnail.height * ResizeHeight);

		string GroupId = "SELECT";

		TalkMessageData MessageData = RsSingleton<TalkManager>.Instance.GetTalkMessageData(GroupId, MessageId);
		if(null != MessageData) {
			// Only the message field is displayed; the message data's title is not used here.
			string Title = MessageData.message;
			m_Message.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(Title);
		}
		else {
			LogHelper.LogError("メッセージが登録されていません");
		}

		// Stored even if the message is missing, so clicks still reach the caller.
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
