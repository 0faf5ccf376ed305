/*
 * Shows a player's profile dialog with toggles to bookmark or blacklist that player and to
 * bookmark a guild. Init first makes sure the shared blacklist and bookmark lists in
 * masterDataManager have been requested, waits for both, then sets the toggles from the shared
 * UserProfile flags and brings in the canvas. Each player click handler sends one batch: an edit
 * request plus refreshes of both lists. On success it flips the matching isBookMark or isBlackList
 * flag in the shared profile, and it updates the toggle only after the player closes the result
 * message. A toggle value of true means the target is not yet registered.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレイヤー登録
/// </summary>
public class UIDialogRegiserUser : UIDialog {
	#region Const Params
	#endregion

	#region Class, Enum, Struct

	#endregion

	#region Variables
	[SerializeField]
	private UICanvasWidgetBase		canvas;
	[SerializeField]
	private UITable						tableListView;
	/// <summary>
	/// Target user id sent in every bookmark and blacklist edit; Init overwrites it with the shared
	/// profile's userId.
	/// </summary>
	private int             m_UserId;
	/// <summary>
	/// Name shown in the blacklist confirmation dialog; Init also overwrites it, using the profile
	/// nickname.
	/// </summary>
	private string          m_UserName;
	[SerializeField]
	private UICompositeToggle BtnBookMark;	//ブックマークボタン
	[SerializeField]
	private UICompositeToggle BtnBookMarkGuild;	//ブックマークボタン
	[SerializeField]
	private UICompositeToggle BtnBlackList;	//ブラックリストボタン
	/// <summary>
	/// Completion flags for the two list loads in Init. Each is set true on success, on error, or
	/// at once when the list is already present, so the wait loop never waits on a list that needed
	/// no request.
	/// </summary>
	private bool isConnectFin = false;
	private bool isBookmarkConnectFin = false;
	/// <summary>
	/// Both error callbacks set this one flag, so a failure in either load closes the dialog.
	/// </summary>
	private bool isConnectFailed = false;
	#endregion

	#region Properties

	public int UserId
	{
		set{
			m_UserId = value;
		}
	}

	public string UserName
	{
		set{
			m_UserName = value;
		}
	}
	/// <summary>
	/// Reads and writes the single UserProfile held by masterDataManager, so a change made here is
	/// seen by every other reader of that instance.
	/// </summary>
	private uUserProfile profile
	{
		get
		{
			return masterDataManager.Instance.UserProfile;
		}
		set
		{
			masterDataManager.Instance.UserProfile = value;
		}
	}

	#endregion

	#region UIDialog Methods
	/// <summary>
	/// Two list loads may run at once, each with its own flag, so the wait below ends once both
	/// requests have reported back; if either failed, the dialog closes.
	/// </summary>
	protected override IEnumerator Init ()
	{
		//ブラックリストがnullならAPI叩く
		if(masterDataManager.Instance.UserBlackList == null) 
		{
			isConnectFin = false;
			APIRequestUserBlackListList request = new APIRequestUserBlackListList();
			APIAgent.Instance.Access<uBlackList>(request,
				(res) => {
					// The response itself is not used here; only the completion flag matters to
					// Init.
					isConnectFin = true;
				},
				(error) => { isConnectFailed = true; isConnectFin = true; }
			);
		}
		else
		{
			isConnectFin = true;
		}

		//ブックマークがnullならAPI叩く
		if(masterDataManager.Instance.UserBookmarkList == null) 
		{
			isBookmarkConnectFin = false;
			APIRequestUserBookMarkList request = new APIRequestUserBookMarkList();
			APIAgent.Instance.Access<uUserBookmarkList>(request,
				(res) => {
					isBookmarkConnectFin = true;
				},
				(error) => { isConnectFailed = true; isBookmarkConnectFin = true; }
			);
		}
		else
		{
			isBookmarkConnectFin = true;
		}

		// These setters only write the backing fields, so any id or name a caller set before Init
		// runs is replaced by the shared profile's values.
		UserName = profile.userData.nickname;
		UserId = profile.userData.userId;

		// Polls once per frame until both loads have reported back, whether by success or by
		// error.
		while (!isConnectFin || !isBookmarkConnectFin)
		{
			yield return null;
		}

		if (isConnectFailed)
		{
			// Returns before the toggles are set or the canvas is brought in, so a failed load
			// never shows the dialog.
			OnClick_BackButton();
			yield break;
		}

		//必要に応じてブックマークボタン有効化
		if(masterDataManager.Instance.UserProfile.isBookMark == 0)
		{
			//未登録
			BtnBookMark.booleanValue = true;
		}
		else
		{
			//登録済み
			BtnBookMark.booleanValue = false;
		}

		//必要に応じてブラックリストボタン有効化
		if(masterDataManager.Instance.UserProfile.isBlackList == 0)
		{
			//未登録
			BtnBlackList.booleanValue = true;
		}
		else
		{
			//登録済み
			BtnBlackList.booleanValue = false;
		}

		// Waits one frame after setting the toggles before CanvasIn starts.
		yield return null;
		canvas.CanvasIn();
	}
	/// <summary>
	/// ダイアログ表示後の処理.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		// Starts the canvas fade-in once the dialog reports shown, after Init's CanvasIn.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn() );
	}
	#endregion
	#region Delegates
	#endregion

	#region Private Methods
	/// <summary>
	/// ブックマークボタンクリック
	/// </summary>
	private void OnClick_Bookmark()
	{
		//未登録の場合登録しに行く
		if(masterDataManager.Instance.UserProfile.isBookMark == 0)
		{
			// A null list skips the limit check and lets the request go out. With a limit of 20
			// and 20 entries, the message is shown and nothing is sent; with 19 entries the
			// request goes ahead.
			if(masterDataManager.Instance.UserBookmarkList.bookMarkList != null)
			{
				//上限チェック
				if (masterDataManager.Instance.UserBookmarkList.bookMarkLimit <= masterDataManager.Instance.UserBookmarkList.bookMarkList.Count)
				{
					UIDialogMsg.ShowDialog(string.Empty, "ブックマークの登録数が上限に達しています\nブックマークを解除して再度お試し下さい", UIDialog.CommandType.OK, (x) => {});	//x はok
					return;
				}
			}

			//通信ここから
			List<APIRequestBase> reqs = new List<APIRequestBase>();

			//ブックマーク登録
			APIRequestUserBookMarkEdit request = new APIRequestUserBookMarkEdit();
			request.targetUserId = m_UserId;
			// delete 0 registers the bookmark; the removal branch below sends 1 with the same
			// request type.
			request.delete = 0;
			reqs.Add(request);

			//ブックマーク情報を更新
			reqs.Add(new APIRequestUserBookMarkList());

			//ブラックリスト情報を更新
			reqs.Add(new APIRequestUserBlackListList());

			// The three requests go as one batch, the edit first and then both list refreshes,
			// with a single success callback and a single error callback for the whole batch.
			APIAgent.Instance.Access<APIResponseBase>(reqs, (res) => {
					cbSuccessForBookmarkEdit();
				},(error) => {
					cbErrorForBookmarkEdit();
			}, true);
		}
		else
		{
			//登録済みの場合解除しに行く
			UIDialogMsg.ShowDialog(string.Empty, "ブックマークを解除して\nよろしいですか？", UIDialog.CommandType.YesNo, (x) => {
					// Only the OK answer sends anything; any other answer leaves the bookmark as
					// it is.
					if (x == RsCommandValue.OK)
					{
						List<APIRequestBase> reqs = new List<APIRequestBase>();

						//ブックマーク解除
						APIRequestUserBookMarkEdit request = new APIRequestUserBookMarkEdit();
						request.targetUserId = m_UserId;
						request.delete = 1;
						reqs.Add(request);

						//ブックマーク情報を更新
						reqs.Add(new APIRequestUserBookMarkList());

						//ブラックリスト情報を更新
						reqs.Add(new APIRequestUserBlackListList());

						APIAgent.Instance.Access<APIResponseBase>(reqs, (res) => {
								cbSuccessForBookmarkDelete();
							},(error) => {
								cbErrorForBookmarkDelete();
						}, true);
					}
			});
		}
	}
	/// <summary>
	/// Marks the shared profile as bookmarked at once, but switches the toggle to its registered
	/// state only when the player closes the message.
	/// </summary>
	private void cbSuccessForBookmarkEdit()
	{
		//通信判定用ここから
		masterDataManager.Instance.UserProfile.isBookMark = 1;
		UIDialogMsg.ShowDialog(string.Empty, "ブックマーク完了しました", UIDialog.CommandType.OK, (x) => 
		{
			//通信判定用ここで終了
			BtnBookMark.booleanValue = false;
		});
	}
	private void cbErrorForBookmarkEdit()
	{
	}
	/// <summary>
	/// Reverse of the edit success: clears the flag, then sets the toggle back to unregistered
	/// after the message is closed.
	/// </summary>
	private void cbSuccessForBookmarkDelete()
	{
		//通信判定用ここから
		masterDataManager.Instance.UserProfile.isBookMark = 0;
		UIDialogMsg.ShowDialog(string.Empty, "ブックマークを解除しました", UIDialog.CommandType.OK, (x) => 
		{
			//通信判定用ここで終了
			BtnBookMark.booleanValue = true;
		});
	}
	private void cbErrorForBookmarkDelete()
	{
	}


	/// <summary>
	/// ブラックリストボタンクリック
	/// </summary>
	private void OnClick_BlackList()
	{
		//未登録の場合登録しに行く
		if(masterDataManager.Instance.UserProfile.isBlackList == 0)
		{
			// Same rules as for bookmarks: a null list skips the check, and blackListLimit is
			// compared with the current blacklist count.
			if(masterDataManager.Instance.UserBlackList.blackList != null)
			{
				//上限チェック
				if (masterDataManager.Instance.UserBlackList.blackListLimit <= masterDataManager.Instance.UserBlackList.blackList.Count)
				{
					UIDialogMsg.ShowDialog(string.Empty, "ブラックリストの登録数が\n上限に達しています\nブラックリストを解除して再度お試し下さい", UIDialog.CommandType.OK, (x) => {});
					return;
				}
			}
			//フレンド状態が申請中なら警告
			string description = string.Empty;
			// Picks the confirmation text by friendship state. Applying and Applied each get their
			// own warning about the pending friend request, and every other state gets the general
			// text.
			switch(masterDataManager.Instance.UserProfile.friendStatus)
			{
				case uUserProfile.FriendStatus.Applying:
					description = "ブラックリスト登録すると\n登登録したユーザーからのメッセージや\nチャットが非表示になります\n\n" +
					"フレンド申請中の場合はフレンド申請が\n自動的に取り下げられます\n\n" +
					"登録ユーザーがフレンドの場合は\n自動的にフレンドが解除されます\n\nブラックリスト登録して\nよろしいですか？";
				break;
				case uUserProfile.FriendStatus.Applied:
					description = "ブラックリスト登録すると\n登録したユーザーからのメッセージや\nチャットが非表示になります\n\n" +
					"同時にフレンド申請を拒否します\nブラックリスト登録して\nよろしいですか？";
				break;
				default:
					description = "※ブラックリスト登録するとそのプレイヤーからの\nメッセージが表示されなくなります\n" +
					"※フレンドに登録されていた場合解除されます";
				break;
			}
			// The player's name is shown with the confirmation title; nothing is sent unless the
			// answer is OK.
			UIDialogMsg.ShowDialog("ブラックリスト登録確認","[ff7f00]" + m_UserName, description, UIDialog.CommandType.YesNo, (x) => {
					if (x == RsCommandValue.OK)
					{
						//通信ここから
						List<APIRequestBase> reqs = new List<APIRequestBase>();

						//ブラックリスト登録
						APIRequestUserBlackListEdit request = new APIRequestUserBlackListEdit();
						request.targetUserId = m_UserId;
						// setFlg 1 adds the user to the blacklist and 0 removes them, while
						// bookmarks choose the action through a delete field instead.
						request.setFlg = 1;
						reqs.Add(request);

						//ブックマーク情報を更新
						reqs.Add(new APIRequestUserBookMarkList());

						//ブラックリスト情報を更新
						reqs.Add(new APIRequestUserBlackListList());

						APIAgent.Instance.Access<APIResponseBase>(reqs, (res) => {
								cbSuccessForBlackListEdit();
							},(error) => {
								cbErrorForBlackListEdit();
						}, true);
					}
			});
		}
		else
		{
			//登録済みの場合解除しに行く
			UIDialogMsg.ShowDialog(string.Empty, "ブラックリスト登録を解除して\nよろしいですか？", UIDialog.CommandType.YesNo, (x) => {
					if (x == RsCommandValue.OK)
					{
						//通信ここから
						List<APIRequestBase> reqs = new List<APIRequestBase>();

						//ブラックリスト解除
						APIRequestUserBlackListEdit request = new APIRequestUserBlackListEdit();
						request.targetUserId = m_UserId;
						request.setFlg = 0;
						reqs.Add(request);

						//ブックマーク情報を更新
						reqs.Add(new APIRequestUserBookMarkList());

						//ブラックリスト情報を更新
						reqs.Add(new APIRequestUserBlackListList());

						APIAgent.Instance.Access<APIResponseBase>(reqs, (res) => {
								cbSuccessForBlackListDelete();
							},(error) => {
								cbErrorForBlackListDelete();
						}, true);
					}
			});
		}
	}
	/// <summary>
	/// Sets isBlackList in the shared profile and, once the message is closed, shows the toggle as
	/// registered.
	/// </summary>
	private void cbSuccessForBlackListEdit()
	{
		//通信判定用ここから
		masterDataManager.Instance.UserProfile.isBlackList = 1;
		UIDialogMsg.ShowDialog(string.Empty, "ブラックリスト登録が完了しました", "※登録中のブラックリストは\nソーシャル画面より確認できます" , UIDialog.CommandType.OK, (x) => 
		{
			//通信判定用ここで終了
			BtnBlackList.booleanValue = false;
		});
	}
	private void cbErrorForBlackListEdit()
	{
	}
	/// <summary>
	/// Clears isBlackList and, once the message is closed, shows the toggle as unregistered.
	/// </summary>
	private void cbSuccessForBlackListDelete()
	{
		//通信判定用ここから
		masterDataManager.Instance.UserProfile.isBlackList = 0;
		UIDialogMsg.ShowDialog(string.Empty, "ブラックリスト登録を解除しました", UIDialog.CommandType.OK, (x) => 
		{
			//通信判定用ここで終了
			BtnBlackList.booleanValue = true;
		});
	}
	private void cbErrorForBlackListDelete()
	{
	}




	/// <summary>
	/// ギルドブックマークボタン
	/// </summary>
	private void OnClick_BookmarkGuild()
	{
		//通信ここから
		APIRequestUserBookMarkGuildEdit request = new APIRequestUserBookMarkGuildEdit();
		// The toggle's current value picks the action: true sends delete 0 to register, false
		// sends 1 to remove. The team id comes from masterDataManager.guildWork, not from the
		// viewed user.
		request.delete = (BtnBookMarkGuild.booleanValue) ? 0 : 1;
		request.targetTeamId = masterDataManager.guildWork.GuildData.teamId;
		APIAgent.Instance.Access<APIResponseBase>(request, (res) => {
				string message;
				// The message is chosen from the toggle before it flips. The toggle flips only
				// when the message is closed, so the next click sends the opposite action.
				if(BtnBookMarkGuild.booleanValue){message = "ギルドをブックマークしました";}
				else{ message = "ギルドブックマークを解除しました";}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, (x) => 
				{
					//通信判定用ここで終了
					BtnBookMarkGuild.booleanValue = !BtnBookMarkGuild.booleanValue;
				});
			},(error) => {
		});
	}
	#endregion
}
