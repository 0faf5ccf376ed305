/*
 * Shows the player's friend invitation link and code, lets them share or copy it, and submits an
 * invitation code that comes back through a URL scheme. Init loads the invite URL, invite count,
 * status and two server constants in one batch, then fills the labels. OnShown fades the canvas in
 * and ends the auto-play started in Init. Code input opens an external page; on resume,
 * OnApplicationPause reads a numeric query value into m_inputCode and AccessAPI sends it.
 * m_isClick keeps the copy and code-input buttons from overlapping while their message dialogs are
 * open.
 */
using Neptune.GUI;
using Neptune.UrlScheme;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogFriendInvitedGetBlueCrystal : UIDialog
{
	/// <summary>
	/// Page opened by OnClick_CodeInputBtn when none of its status checks match.
	/// </summary>
	private const string m_inviteCodeInputUrl = "http://invite.example/codeInput/";

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private GameObject Go_InvitedType;

	[SerializeField]
	private UILabel Label_PossibleNum;

	[SerializeField]
	private UITable Table_SNS_Btn;

	[SerializeField]
	private GameObject Go_Btn_Twitter;

	[SerializeField]
	private GameObject Go_Btn_Line;

	[SerializeField]
	private GameObject Go_Btn_Mail;

	[SerializeField]
	private GameObject Go_Btn_Facebook;

	[SerializeField]
	private UILabel Label_UserId;

	[SerializeField]
	private UILabel Label_UserUrl;

	/// <summary>
	/// Read from the friendInviteType server constant; stays 0 when that value is missing or not
	/// numeric.
	/// </summary>
	private int m_inviteType;

	/// <summary>
	/// Read from friendInviteMaxNum in the same way; stays 0 on a missing or non-numeric value.
	/// </summary>
	private int m_inviteMax;

	/// <summary>
	/// Invitation code read from the URL scheme; 0 means none, and AccessAPI sends nothing for it.
	/// </summary>
	private int m_inputCode;

	/// <summary>
	/// The last eight characters of the invite URL, shown in Label_UserId and copied by
	/// OnClick_CopyUserCode.
	/// </summary>
	private string m_friendInvitedUserId = string.Empty;

	private string m_friendInvitedUrl = string.Empty;

	private bool m_isClick;

	protected override IEnumerator Init()
	{
		// Paired with FinishAutoPlay in StartInitAnim once the fade-in ends.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// 0 while waiting, 1 on success, 2 on an API error; the loop below polls it once per
		// frame.
		int _resultAccess = 0;
		List<APIRequestBase> _requestList = new List<APIRequestBase>();
		_requestList.Add(new APIRequestFriendInvitedCreateUrl());
		_requestList.Add(new APIRequestFriendInvitedCount());
		_requestList.Add(new APIRequestFriendInvitedStatus());
		APIRequestDatabaseUnityConstList _tmp = new APIRequestDatabaseUnityConstList();
		_tmp.unityKeyList = new List<string>();
		_tmp.unityKeyList.Add("friendInviteType");
		_tmp.unityKeyList.Add("friendInviteMaxNum");
		_requestList.Add(_tmp);
		yield return APIAgent.Instance.Access<APIResponseFriendInvitedCreateUrl>(_requestList, delegate(APIResponseFriendInvitedCreateUrl res)
		{
			_resultAccess = 1;
		}, delegate(APIError e)
		{
			_resultAccess = 2;
		}, false, false, false, false, -1, -1, 0f, false);
		while (_resultAccess == 0)
		{
			yield return null;
		}
		if (_resultAccess == 2)
		{
			base.InitFailed();
			yield break;
		}
		this.m_friendInvitedUrl = masterDataManager.Instance.FriendInvitedCreateUrl.inviteUrl;
		// Requires the URL to be at least eight characters long; a URL ending in AB12CD34 gives
		// the code AB12CD34.
		this.m_friendInvitedUserId = this.m_friendInvitedUrl.Substring(this.m_friendInvitedUrl.Length - 8, 8);
		LogHelper.Log("dev_log !!!!! m_friendInvitedUserId : " + this.m_friendInvitedUserId);
		if (this.Label_UserId != null)
		{
			this.Label_UserId.text = this.m_friendInvitedUserId;
		}
		if (this.Label_UserUrl != null)
		{
			this.Label_UserUrl.text = this.m_friendInvitedUrl;
		}
		int _result = 0;
		uDataBaseUnityConstData res_type = masterDataManager.Instance.DataBaseUnityConst.friendInviteType;
		// _result is reused for both constants, so each field is set only when its own TryParse
		// succeeds.
		if (res_type != null && int.TryParse(res_type.unityValue, out _result))
		{
			this.m_inviteType = _result;
		}
		uDataBaseUnityConstData res_max = masterDataManager.Instance.DataBaseUnityConst.friendInviteMaxNum;
		if (res_max != null && int.TryParse(res_max.unityValue, out _result))
		{
			this.m_inviteMax = _result;
		}
		if (this.Go_InvitedType != null)
		{
			// Shown only for invite type 3.
			this.Go_InvitedType.SetActive(this.m_inviteType == 3);
		}
		// Remaining invitations, floored at zero: a maximum of 10 with 12 already sent shows 0.
		int _possibleNum = this.m_inviteMax - masterDataManager.Instance.FriendInvitedCount.friendInviteNum;
		if (_possibleNum < 0)
		{
			_possibleNum = 0;
		}
		if (this.Label_PossibleNum != null)
		{
			this.Label_PossibleNum.text = _possibleNum.ToString();
		}
		this.m_inputCode = 0;
		this.m_isClick = false;
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Only a resume is handled; a pause returns at once.
		if (pauseStatus)
		{
			return;
		}
		if (!NpUrlScheme.IsUrlSchemeAction())
		{
			return;
		}
		bool codeFound = false;
		string valueText = string.Empty;
		Dictionary<string, object> queryParam = NpUrlScheme.GetQueryParam();
		if (queryParam != null)
		{
			// Every parameter is tried; the last numeric value wins, and a non-numeric one leaves it.
			foreach (KeyValuePair<string, object> keyValuePair in queryParam)
			{
				LogHelper.Log("dev_log @@@@@ " + string.Format("#=#=# Key = {0}, Value = {1}", keyValuePair.Key, keyValuePair.Value));
				valueText = string.Format("{0}", keyValuePair.Value);
				int code;
				if (int.TryParse(valueText, out code))
				{
					this.m_inputCode = code;
					codeFound = true;
				}
			}
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ queryParamDic is null");
		}
		// Cleared on every resume that had a scheme action, whether or not a numeric value was
		// found.
		NpUrlScheme.Clear();
		if (codeFound)
		{
			this.AccessAPI();
		}
	}

	private void AccessAPI()
	{
		// A scheme value of 0 counts as found in OnApplicationPause but is dropped here.
		if (this.m_inputCode == 0)
		{
			return;
		}
		APIRequestFriendInvitedCodeInput aPIRequestFriendInvitedCodeInput = new APIRequestFriendInvitedCodeInput();
		aPIRequestFriendInvitedCodeInput.friendInviteCode = this.m_inputCode;
		APIAgent.Instance.Access<APIResponseFriendInvitedCodeInput>(aPIRequestFriendInvitedCodeInput, delegate(APIResponseFriendInvitedCodeInput res)
		{
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// Fades out before closing, with StartAutoPlay and FinishAutoPlay around the fade just as they
	/// surround the fade-in.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		base.OnClick_BackButton();
		yield break;
	}

	private void OnClick_Notes()
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendInvitedNotes", true, null, null, false);
	}

	public void OnClick_FacebookBtn()
	{
		// Each share button needs the invite data that Init loaded.
		if (masterDataManager.Instance.FriendInvitedCreateUrl == null)
		{
			return;
		}
		RsUtil.StartCoroutineSafe(this, this.FacebookAction());
	}

	public void OnClick_TwitterBtn()
	{
		if (masterDataManager.Instance.FriendInvitedCreateUrl == null)
		{
			return;
		}
		RsUtil.StartCoroutineSafe(this, this.TwitterAction());
	}

	public void OnClick_LineBtn()
	{
		if (masterDataManager.Instance.FriendInvitedCreateUrl == null)
		{
			return;
		}
		string message = masterDataManager.Instance.FriendInvitedCreateUrl.inviteMessage;
		message = UtilsOmega.ReplaceLine(message);
		RsUtil.StartCoroutineSafe(this, this.LineAction());
	}

	public void OnClick_EmailBtn()
	{
		if (masterDataManager.Instance.FriendInvitedCreateUrl == null)
		{
			return;
		}
		string inviteMessage = masterDataManager.Instance.FriendInvitedCreateUrl.inviteMessage;
		string inviteTitle = masterDataManager.Instance.FriendInvitedCreateUrl.inviteTitle;
		// The mail body is the invite message, two spaces, then the URL tagged with the MAIL type.
		string inviteUrl = this.getInviteUrl(SocialFriendInviteData.INVITE_TYPE.MAIL);
		LogHelper.Log("dev_log !!!!! social " + inviteMessage + ", " + inviteTitle + ", " + inviteUrl);
		SocialManager.OpenMailer(string.Empty, inviteTitle, inviteMessage + "  " + inviteUrl);
	}

	public void OnClick_CodeInputBtn()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// Checks run in order and the first match shows its message, whose OK handler re-enables
		// the buttons: type 1 without dependency, then any type without dependency, then a reward
		// already received. Only when none match does the external page open.
		if (masterDataManager.Instance.FriendInvitedStatus.inviteType == 1 && masterDataManager.Instance.FriendInvitedStatus.isDependent == 0)
		{
			SimpleMessageData simpleMessageForKey = masterDataManager.Instance.GetSimpleMessageForKey("FRIEND_INVITED_NOT_SAKURA_ENCOUNT2");
			UIDialogMsg.ShowDialog(string.Empty, simpleMessageForKey.Message, UIDialog.CommandType.OK, delegate(int x)
			{
				this.m_isClick = false;
			}, false, UIScreen.Tag.Impotant);
			return;
		}
		if (masterDataManager.Instance.FriendInvitedStatus.isDependent == 0)
		{
			SimpleMessageData simpleMessageForKey2 = masterDataManager.Instance.GetSimpleMessageForKey("FRIEND_INVITED_NOT_SAKURA_ENCOUNT1");
			UIDialogMsg.ShowDialog(string.Empty, simpleMessageForKey2.Message, UIDialog.CommandType.OK, delegate(int x)
			{
				this.m_isClick = false;
			}, false, UIScreen.Tag.Impotant);
			return;
		}
		if (masterDataManager.Instance.FriendInvitedStatus.isInviteReward == 1)
		{
			SimpleMessageData simpleMessageForKey3 = masterDataManager.Instance.GetSimpleMessageForKey("FRIEND_INVITED_END_REWARD");
			UIDialogMsg.ShowDialog(string.Empty, simpleMessageForKey3.Message, UIDialog.CommandType.OK, delegate(int x)
			{
				this.m_isClick = false;
			}, false, UIScreen.Tag.Impotant);
			return;
		}
		if (!string.IsNullOrEmpty(m_inviteCodeInputUrl))
		{
			// Reset so that only a code brought back by the coming resume is sent.
			this.m_inputCode = 0;
			Application.OpenURL(m_inviteCodeInputUrl);
			this.m_isClick = false;
		}
	}

	private IEnumerator FacebookAction()
	{
		yield return null;
		yield break;
	}

	private IEnumerator TwitterAction()
	{
		if (masterDataManager.Instance.FriendInvitedCreateUrl != null)
		{
			string message = masterDataManager.Instance.FriendInvitedCreateUrl.inviteMessage;
			string msgUrl = this.getInviteUrl(SocialFriendInviteData.INVITE_TYPE.TWITTER);
			SocialManager.TwitterConnect(message, msgUrl);
		}
		yield return null;
		yield break;
	}

	private IEnumerator LineAction()
	{
		SocialManager.LineConnectForInvite();
		yield return null;
		yield break;
	}

	public void OnClick_CopyUserCode()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// The confirmation dialog's OK handler re-enables the buttons.
		UtilsOmega.CopyClipBoard(this.m_friendInvitedUserId);
		UIDialogMsg.ShowDialog(string.Empty, "クリップボードにコピーしました", UIDialog.CommandType.OK, delegate(int x)
		{
			this.m_isClick = false;
		}, false, UIScreen.Tag.Impotant);
	}

	public void OnClick_CopyUrl()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// Unlike the user code, the copied URL carries the COPY type suffix added by getInviteUrl.
		UtilsOmega.CopyClipBoard(this.getInviteUrl(SocialFriendInviteData.INVITE_TYPE.COPY));
		UIDialogMsg.ShowDialog(string.Empty, "クリップボードにコピーしました", UIDialog.CommandType.OK, delegate(int x)
		{
			this.m_isClick = false;
		}, false, UIScreen.Tag.Impotant);
	}

	private string getInviteUrl(SocialFriendInviteData.INVITE_TYPE type)
	{
		// Appends the share type as a two-digit number, so an enum value of 3 adds 03 to the end
		// of the invite URL.
		string result = this.m_friendInvitedUrl + string.Format("{0:D2}", (int)type);
		return result;
	}
}
