/*
 * Drives a guild profile dialog that edits the guild name, the guild comment or the recruiting
 * comment, as chosen by ProfileEditType, which the opener must set before Init can continue. Init
 * loads team data either from the player's own info or from guildWork, fills both inputs and
 * records their starting values. The input-changed handlers compare against those starting values
 * to switch the edit buttons and update a remaining-characters label. Confirming runs
 * co_ProfileSet, which sends a first team edit request through CheckTeamEditAPI and then sends the
 * request again. When that second request returns result 1, it reloads team and user data and
 * shows a completion message whose OK button closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using husk.Assets_02.Scripts.ui;

/// <summary>
/// ギルド名編集
/// </summary>
public class UIDialogGuildProfileEdit : UIDialog
{
	#region Member
	
	[SerializeField] private UICanvasWidgetBase     canvas = null;
	[SerializeField] private UICompositeToggle		Toggle_Root = null;
	[SerializeField] private UICompositeToggle		Toggle_Comment = null;
	[SerializeField] private UIInput				inputTeamName = null;
	[SerializeField] private UIInput				inputTeamComment = null;
	[SerializeField] private UIScrollView			ScrollView_Comment = null;
	[SerializeField] private UILabel				Label_Comment = null;
	[SerializeField] private UICompositeToggle		Toggle_labelTeamName = null;
	[SerializeField] private UICompositeToggle		Toggle_labelTeamComment = null;
	[SerializeField] private UICompositeToggle      Toggle_NameEditBtn = null;
	[SerializeField] private UICompositeToggle      Toggle_CommentEditBtn = null;
	[SerializeField] private UILabel                Label_LimitCount = null;
	[SerializeField] private UILabel				Label_Title = null;

	/// <summary>
	/// Init spins one frame at a time while this is NONE, so the opener must set it to one of the
	/// other values.
	/// </summary>
	public EditType ProfileEditType = EditType.NONE;
	/// <summary>
	/// When true the dialog opens for viewing: Toggle_Comment is on, the title reads as a profile
	/// or introduction view, and the comment scroll view may be enabled.
	/// </summary>
	public bool IsLook = false;
	/// <summary>
	/// Chooses the data source in Init: the player's own UserTeamInfo when true, otherwise the
	/// guild held in guildWork.
	/// </summary>
	public bool IsOwn = true;


	/// <summary>
	/// Starts at 500, but Init always overwrites it with 200 for WANTED_EDIT or 500 otherwise,
	/// matching the input's characterLimit.
	/// </summary>
	[HideInInspector]
	public int					LimitCount = 500;

	private uTeamInfo						_userTeamInfo = null;
	private string							m_dialogMsg = string.Empty;
	private Action<int> 		m_callback	= null;
	/// <summary>
	/// Values the fields held when the dialog opened; each edit button is on only while the current
	/// input differs from these.
	/// </summary>
	private string							m_beforeName = null;
	private string							m_beforeComment = null;
	private string 							m_textComment = string.Empty;

	/// <summary>
	/// Last comment text accepted by TeamCommentChanged, restored when a recruit comment makes the
	/// label taller than 416.
	/// </summary>
	private string							m_lastComment = null;

	public enum EditType
	{
		NONE,
		NAME_EDIT,
		COMMENT_EDIT,
		WANTED_EDIT,
	}

	/// <summary>
	/// co_ProfileSet sets this true before the first request. CheckTeamEditAPI sets it false when
	/// that request returns no error key or when nothing changed, and only a false value lets the
	/// second request go out.
	/// </summary>
	private bool	m_isNoError			= false;
	
	#endregion
	#region Unity

	/* 初期化 */
	protected override IEnumerator Init()
	{
		while(ProfileEditType == EditType.NONE)
		{
			yield return null;
		}

		// Maps the type to a page: NAME_EDIT (1) gives 0, COMMENT_EDIT (2) gives 1, and
		// WANTED_EDIT also gives 1, sharing the comment page.
		Toggle_Root.indexValue = ProfileEditType== EditType.WANTED_EDIT ? 1 : ((int)ProfileEditType) - 1;
		yield return null;

		Toggle_Comment.booleanValue = IsLook;
		if(IsLook)
		{
			if( Label_Title != null)
			{
				if(ProfileEditType == EditType.WANTED_EDIT)
				{
					Label_Title.text = "ギルド紹介文";
				}
				else
				{
					Label_Title.text = "ギルドプロフィール";
				}
			}
		}
		else
		{
			if(Label_Title != null)
			{
				Label_Title.text = "ギルドプロフィール変更";
			}
		}
		
		if(IsOwn)
		{
			_userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		}
		else
		{
			_userTeamInfo = masterDataManager.guildWork.TeamInfo;
		}

		// The name's defaultText is the current name, so a name left empty later falls back to it
		// when sent.
		inputTeamName.value = _userTeamInfo.teamData.teamName;
		inputTeamName.defaultText = _userTeamInfo.teamData.teamName;
		m_beforeName = _userTeamInfo.teamData.teamName;
		Toggle_NameEditBtn.booleanValue = false;


		if(ProfileEditType == EditType.WANTED_EDIT)
		{
			// The corrected display text also becomes the baseline, so an untouched comment
			// compares equal and its edit button stays off.
			inputTeamComment.value = InputMessageController.CorrectStringForDisplay(_userTeamInfo.teamData.recruitComment);
			inputTeamComment.defaultText = "よろしくお願いします！";
			m_beforeComment = InputMessageController.CorrectStringForDisplay(_userTeamInfo.teamData.recruitComment);
			LimitCount = 200;
			inputTeamComment.characterLimit = 200;
		}
		else
		{
			inputTeamComment.value = InputMessageController.CorrectStringForDisplay(_userTeamInfo.teamData.teamComment);
			inputTeamComment.defaultText = "よろしくお願いします！";
			m_beforeComment = InputMessageController.CorrectStringForDisplay(_userTeamInfo.teamData.teamComment);
			LimitCount = 500;
			inputTeamComment.characterLimit = 500;
		}
		Toggle_CommentEditBtn.booleanValue = false;

		// For example, a 30-character recruit comment gives LimitCount 200 and the text "最大200文字
		// (残り170文字)".
		m_textComment = m_beforeComment;
		m_lastComment = m_textComment;
		int _num = LimitCount - m_textComment.Length;
		if(Label_LimitCount != null)
		{
			Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + _num + "文字)";
		}

		// Waits one frame before Label_Comment.height is read below.
		yield return null;

		if(IsLook)
		{
			if(ProfileEditType == EditType.COMMENT_EDIT || ProfileEditType == EditType.WANTED_EDIT)
			{
				if(Label_Comment != null)
				{
					int height = Label_Comment.height;
					// A label taller than 416 enables scrolling; shorter text keeps the scroll
					// view off.
					if(height > 416)
					{
						ScrollView_Comment.enabled = true;
					}
					else
					{
						ScrollView_Comment.enabled = false;
					}
				}
			}
		}

		canvas.CanvasIn();
	}

	/* フェードイン */
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// Sends team info and user status requests together in one Access call; both handlers are
	/// empty, and co_CheckTeamData reads masterDataManager.Instance after this finishes.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestUserStatus());

		yield return APIAgent.Instance.Access<uTeamInfo>(requestList,
		                                                 (res) =>
		{
		},
		                                                 (e) =>
		{
		}
		                                                 );
	}
	
	/* ギルド名変更 */
	public void TeamNameChanged()
	{
		LogHelper.Log("TeamNameChanged=" + inputTeamName.value);
		string _str = inputTeamName.value;
		// The text is cleaned as single-line input and written back into the field; an empty
		// result switches Toggle_labelTeamName on.
		_str = InputMessageController.CorrectUserInputSingleLine(_str);
		if(RsUtil.IsNullOrEmpty(_str))
		{
			Toggle_labelTeamName.booleanValue = true;
		}
		else
		{
			Toggle_labelTeamName.booleanValue = false;
		}
		inputTeamName.value = _str;

		// Typing back the original name switches the button off again.
		Toggle_NameEditBtn.booleanValue = !(m_beforeName == inputTeamName.value);
	}
	
	/* ギルドコメント入力 */
	public void TeamCommentChanged()
	{
		LogHelper.Log("TeamCommentChanged=" + inputTeamComment.value);
		string _str = inputTeamComment.value;
		// Unlike the name, the comment is cleaned as multi-line input.
		_str = InputMessageController.CorrectUserInput(_str);
		if(RsUtil.IsNullOrEmpty(_str))
		{
			Toggle_labelTeamComment.booleanValue = true;
		}
		else
		{
			Toggle_labelTeamComment.booleanValue = false;
		}

		// For recruit comments only, a label taller than 416 rejects the new text and restores
		// m_lastComment; other types are limited only by characterLimit.
		if(ProfileEditType == EditType.WANTED_EDIT)
		{
			if(Label_Comment != null && Label_Comment.height > 416)
			{
				_str = m_lastComment;
			}
		}

		inputTeamComment.value = _str;
		m_lastComment = _str;

		m_textComment = inputTeamComment.value;
		// Recomputed from the cleaned text on every change, in the same format Init uses.
		int _num = LimitCount - m_textComment.Length;
		if(Label_LimitCount != null)
		{
			Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + _num + "文字)";
		}

		Toggle_CommentEditBtn.booleanValue = !(m_beforeComment == inputTeamComment.value);
	}

	private void Onclick_Yes()
	{
		// The edit runs as a coroutine so the API requests can be awaited.
		RsUtil.StartCoroutineSafe(this, co_ProfileSet());
	}
	
	#endregion
	#region Private
	
	
	/* 送信API */
	private IEnumerator CheckTeamEditAPI()
	{
		// Builds a team edit request from changed fields only, sends it when anything changed, and
		// reports the outcome through m_isNoError.
		bool _calledApi = false;

		// Sets UISupporter.cb_OkAct to an action that sets IsBackMypage and requests the my page
		// screen.
		UISupporter.cb_OkAct = () =>
		{
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage(null);
		};

		APIAccessParameter param = new APIAccessParameter();
		param.m_nTeamId = _userTeamInfo.teamData.teamId;
	
		if (_userTeamInfo.teamData.teamName != inputTeamName.value)
		{
			string _str_name=string.Empty;
			if(RsUtil.IsNullOrEmpty(inputTeamName.value))
			{
				// For example, clearing a name makes it send the original name again, because Init
				// set defaultText to that name.
				_str_name = inputTeamName.defaultText;
			}
			else
			{
				_str_name = inputTeamName.value;
			}
			param.m_nTeamName = InputMessageController.CorrectStringForAPI(_str_name);
			_calledApi = true;
		}
		
		if (_userTeamInfo.teamData.teamComment != inputTeamComment.value)
		{
			string _str_comment=string.Empty;
			if(RsUtil.IsNullOrEmpty(inputTeamComment.value))
			{
				// An empty comment sends the "よろしくお願いします！" default text.
				_str_comment = inputTeamComment.defaultText;
			}
			else
			{
				_str_comment = inputTeamComment.value;
			}
			param.m_nTeamComment = InputMessageController.CorrectStringForAPI(_str_comment);
			_calledApi = true;
		}

		if(_calledApi)
		{
			yield return APIAgent.Instance.AccessTeamEdit(param,
			                                              (res) =>
			{
				// Success clears m_isNoError; an error key is only logged, which leaves the flag
				// true and stops co_ProfileSet.
				if(res.errorListKey == null)
				{
					m_isNoError = false;
				}
				else
				{
					LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			                                              (e) =>
			{
			}
			,true);
		}

		else
		{
			// With nothing changed the flag is also cleared, so co_ProfileSet continues and closes
			// the dialog.
			m_isNoError = false;
		}
	}
	
	private IEnumerator co_ProfileSet()
	{
		// Paired with FinishAutoPlay at the end; both run on every path through this coroutine.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe(this, CheckTeamEditAPI());

		// Builds the same parameters again and sends them with false as the final argument, where
		// the first request passed true.
		if(!m_isNoError)
		{
			bool _calledFlg=false;
			APIAccessParameter param = new APIAccessParameter();
			param.m_nTeamId = _userTeamInfo.teamData.teamId;
			
			if (_userTeamInfo.teamData.teamName != inputTeamName.value)
			{
				string _str_name=string.Empty;
				if(RsUtil.IsNullOrEmpty(inputTeamName.value))
				{
					_str_name = inputTeamName.defaultText;
				}
				else
				{
					_str_name = inputTeamName.value;
				}
				param.m_nTeamName = InputMessageController.CorrectStringForAPI(_str_name);
				_calledFlg = true;
			}
			
			if (_userTeamInfo.teamData.teamComment != inputTeamComment.value)
			{
				string _str_comment=string.Empty;
				if(RsUtil.IsNullOrEmpty(inputTeamComment.value))
				{
					_str_comment = inputTeamComment.defaultText;
				}
				else
				{
					_str_comment = inputTeamComment.value;
				}
				param.m_nTeamComment = InputMessageController.CorrectStringForAPI(_str_comment);
				_calledFlg = true;
			}

			if(_calledFlg)
			{
				APIAgent.Instance.AccessTeamEdit(param,
				                                 (res) =>
				{
					if(res.errorListKey == null)
					{
						if(res.result == 1)
						{
							// Only an error-free response with result 1 leads to completion; any
							// other response ends here without further action.
							RsUtil.StartCoroutineSafe(this, co_CompleteEdit());
						}
						else
						{

						}
					}
					else
					{
					}
				},
				                                 (e) =>
				{
				}
				,false);
			}
			else
			{
				// With no field changed, the dialog closes through the back button.
				OnClick_BackButton();
			}
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// Reloads team data, then runs three checks in order, each skipped once a message is set. A
	/// teamId of 0 or a missing UserTeamInfo sets a not-in-guild message with a callback back to my
	/// page. A user who is neither guild master nor sub-master gets a no-permission message with no
	/// callback.
	/// </summary>
	private IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
		
		m_dialogMsg = string.Empty;
		m_callback 	= null;
		
		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		
		uTeamInfo _teamInfo = masterDataManager.Instance.UserTeamInfo;
		
		if (m_dialogMsg == string.Empty && _teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage(null);
			};
		}
		
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage(null);
			};
		}
		
		if (m_dialogMsg == string.Empty && !_teamInfo.IsUserGuildMaster(_userId) && !_teamInfo.IsUserSubGuildMaster(_userId))
		{
			m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n\nギルドマスター・副マスターのみ\n操作可能です";

		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private IEnumerator co_CompleteEdit()
	{
		// Waits for the reload and one more frame before choosing the message: one text for
		// NAME_EDIT and a profile text for every other type.
		yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
		
		yield return null;
		
		if (ProfileEditType == EditType.NAME_EDIT)
		{
			m_dialogMsg = "ギルド名を変更しました";
		}
		else if (ProfileEditType == EditType.COMMENT_EDIT)
		{
			m_dialogMsg = "ギルドプロフィールを変更しました";
		}
		else
		{
			m_dialogMsg = "ギルドプロフィールを変更しました";
		}
		
		// OK closes this dialog, and the message dialog is shown under UIScreen.Tag.Impotant.
		m_callback = (x) =>
		{
			OnClick_BackButton();
		};
		
		UIDialogMsg.ShowDialog(string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback, false, UIScreen.Tag.Impotant);
	}
	#endregion
}
