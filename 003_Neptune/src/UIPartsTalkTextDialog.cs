/*
 * Types out one group of talk messages, a character at a time, inside a window. Initialize resets
 * state, loads the group's first message, sets the label pivot and black mask, and opens the
 * window with a spring scale tween. Typing and clicks wait until that tween's completion sets
 * m_Start. Update appends characters at the message speed and copies bracket tags whole. Once the
 * text is used up, it shows the page icon and either enables input or, on the last message, calls
 * the end callback. A click first finishes the current message, and the next click moves on.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkTextDialog : UIPartsTalkBase
{
	[SerializeField] private UILabel labelMessage;
	[SerializeField] private UIWidget widgetText;
	[SerializeField] private UIWidget widgetWindow;
	[SerializeField] private UIWidget widgetBlackMask;
	[SerializeField] private GameObject objInputCollider;
	[SerializeField] private GameObject objPageIcon;
	[SerializeField] private UIButtonTween buttonTween;


	string m_GroupId;
	int m_MessageIndex;

	System.Action m_EndCallback;

	bool m_Input = false;

	string m_CurrentMessage;
	string m_NextMessage;
	int m_MessageCursor;
	float m_PutTimer;
	float m_MessageSpeed;

	private bool m_Start = false;

	#region SoundSupporter

	/// <summary>
	/// 送りボタンSEに差し替え
	/// </summary>
	private void SetSoundAccept()
	{
		UISupporter.ChangeButtonSeForAccept(buttonTween);
	}

	/// <summary>
	/// 送りボタンをNoneにもどす
	/// </summary>
	private void SetSoundNone()
	{
		UISupporter.ChangeButtonSeForNone(buttonTween);
	}

	#endregion

	/// <summary>
	/// 再利用時に呼び出す
	/// </summary>
	public void Initialize(string GroupId, int FontSize, TalkCommand.POSITION PosType, bool ActiveBlackMask, System.Action EndCallback)
	{
		// The text widget is faded out here, and nothing in this class sets it back.
		widgetText.alpha = 0;
		m_Input = false;

		m_GroupId = GroupId;
		m_MessageIndex = 0;
		m_EndCallback = EndCallback;

		// This default applies only until NextMessage finds a message, which replaces it with the
		// message's own MessageSpeed.
		m_MessageSpeed = 0.025f;

		m_Start = false;
			
		// NextMessage increments first, so index 0 becomes 1; message ids in a group are read
		// starting at 1.
		NextMessage();

		switch (PosType) {
		case TalkCommand.POSITION.LEFT:
			labelMessage.pivot = UIWidget.Pivot.TopLeft;
			break;
		case TalkCommand.POSITION.CENTER:
			labelMessage.pivot = UIWidget.Pivot.Center;
			break;
		case TalkCommand.POSITION.RIGHT:
			labelMessage.pivot = UIWidget.Pivot.TopRight;
			break;
		default:
			break;
		}
		widgetBlackMask.gameObject.SetActive(ActiveBlackMask);
		Open();
	}

	void Update()
	{
		if (!m_Start) {
			return;
		}
		if (!string.IsNullOrEmpty(m_CurrentMessage)) {

			// Time carries over between frames until a character is emitted, which resets it to 0.
			m_PutTimer += Time.deltaTime;

			while(!string.IsNullOrEmpty(m_CurrentMessage)) {

				//時間経過か、先頭文字なら
				if (m_PutTimer >= m_MessageSpeed || m_MessageCursor <= 0) {
					
					if (string.Compare(m_CurrentMessage, 0, "[", 0, "[".Length) == 0) {
						//コマンドタグだったら読み飛ばす

						//String.Compareだったらコマンドだけ取り出して直接適応。文字列を進める
						//コマンドを発見・切り出し
						string Command = m_CurrentMessage;
						string Arg = System.String.Empty;
						// If the closing bracket is not found the bracket is shown as an
						// ordinary character.
						bool Ret = RsSingleton<TalkManager>.Instance.GetCommandString("[", "]", ref Command, ref Arg);

						if (Ret) {
							//見つかったので、スキップ
							labelMessage.text += "[" + Arg + "]";
							// On success, Command holds the text after the closing bracket.
							m_CurrentMessage = Command;
						}
						else {
							m_MessageCursor++;
							labelMessage.text += m_CurrentMessage.Substring(0, 1);
							m_CurrentMessage = m_CurrentMessage.Substring(1);
							m_PutTimer = 0.0f;
						}
					}
					else {
						//通常処理

						//1文字とりだす
						m_MessageCursor++;

						labelMessage.text += m_CurrentMessage.Substring(0, 1);

						m_CurrentMessage = m_CurrentMessage.Substring(1);
						m_PutTimer = 0.0f;
					}
				}
				else {//フレーム単位表示なので、時間に到達してなければ何もしない
					break;
				}
			}
		
		}
		else {//次ログがまだないのでインジケータで待ち

			// This branch runs on every frame while the dialog waits, not just once.
			SetSoundAccept();

			labelMessage.gameObject.SetActive(false);
			labelMessage.gameObject.SetActive(true);

			objPageIcon.SetActive(true);

			//次のログがまだある
			if (m_NextMessage != string.Empty) {

				//入力可能
				objInputCollider.SetActive(true);
			}
			else {
				//入力不可
				objInputCollider.SetActive(false);

				// m_Input makes the end callback fire once per message; NextMessage resets it.
				if(m_Input == false) {
					if(null != m_EndCallback) {
						m_EndCallback();
					}
					m_Input = true;
				}
			}
		}
	}

	private void NextMessage()
	{
		m_MessageIndex++;

		string Message = string.Empty;
		TalkMessageData MessageData, NextMessageData;

		MessageData = RsSingleton<TalkManager>.Instance.GetTalkMessageData(m_GroupId, m_MessageIndex);

		if(MessageData != null) {
			Message = RsSingleton<TalkManager>.Instance.ReplaceNewLine(MessageData.message);

			m_CurrentMessage = RsSingleton<TalkManager>.Instance.ReplaceMacroString(Message);

			labelMessage.text = string.Empty;

			objPageIcon.SetActive(false);

			m_MessageSpeed = MessageData.MessageSpeed;
			m_MessageCursor = 0;
			m_PutTimer = 0.0f;

			m_Input = false;

			NextMessageData = RsSingleton<TalkManager>.Instance.GetTalkMessageData(m_GroupId, m_MessageIndex + 1);
			if (NextMessageData != null) {
				m_NextMessage = NextMessageData.message;
			}
			else {
				m_NextMessage = string.Empty;
			}

			// Input is re-enabled for every new message; Update turns it off again once the last
			// message is fully shown.
			objInputCollider.SetActive(true);
		}
	}

	/// <summary>
	/// 位置を設定する
	/// </summary>
	public void SetPosition(float PosPerX, float PosPerY)
	{
		// Unlike the other parts, these values are used as raw local units, not screen
		// percentages.
		gameObject.transform.localPosition = new Vector3(PosPerX, PosPerY, 0);
	}

	private void OnClick_NextMessage()
	{
		if (!m_Start) {
			return;
		}
		// The first click appends all remaining text, tags included, at once; only a click on a
		// finished message moves to the next one.
		if (m_CurrentMessage != string.Empty) {
			labelMessage.text += m_CurrentMessage;
			m_CurrentMessage = string.Empty;
		}
		else {
			SetSoundNone();

			// If no message exists at the next index, NextMessage only advances the index, and the
			// dialog stays on the text it shows.
			NextMessage();

			//nullは最後のメッセージを表示している。さよなら処理入ります
			if (m_NextMessage == null) {
				if(m_Input == false) {
					if(null != m_EndCallback) {
						m_EndCallback();
					}
					m_Input = true;
				}
			}
		}
	}

	private void Open()
	{
		// The window starts flat, with a y scale of 0, and grows to 1 over 0.15 s. The tween runs
		// on the window, so oncompletetarget sends CompleteCallback to this object.
		widgetWindow.transform.localScale = new Vector3(1, 0, 1);
		
		iTween.ScaleTo(
			widgetWindow.gameObject,
			iTween.Hash(
				"y", 1.0f,
				"islocal", true,
				"time", 0.15f,
				"easetype", iTween.EaseType.spring,
				"oncomplete", "CompleteCallback",
				"oncompletetarget", this.gameObject
			)
		);
	}

	private void CompleteCallback()
	{
		// Until this runs, Update and clicks return straight away.
		m_Start = true;
	}

	/// <summary>
	/// 指定アルファに変更
	/// </summary>
	/// <param name="Alpha"></param>
	public void SetAlpha(float Alpha)
	{
		widgetBlackMask.alpha = Alpha;
	}

}
