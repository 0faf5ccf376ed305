/*
 * Shows one guild member's details in a dialog. Init waits until UserId is set, then looks the
 * member up in the cached team member list and fills avatar, name, rank, total power, comment,
 * league rank and icon, plus the member's power rank within the guild. If a master-data constant
 * enables it, Init also requests play data; the request's callbacks only set flags, so Init fills
 * the local fields first and then waits on those flags. After that it either calls InitFailed or
 * fills the personal guild-battle score toggles from masterDataManager's UserPlayData and shows
 * the canvas. The back button fades the canvas out before the base back handling runs, and the
 * message and profile buttons store UserId in profileWork before requesting another dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// ギルドメンバー詳細.
/// </summary>
public class UIDialogGuildMemberInfo : UIDialog {

	//=========================================================================
	// 変数(SerializeField)

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UITexture textureUserAvatar;	// アバター
	[SerializeField]
	private UILabel labelUserRank;			// 現在のランク
	[SerializeField]
	private UILabel labelUserFrontBack;		// 前列/後列希望
	[SerializeField]
	private UILabel labelUserBattleTowerRank;			// バトルタワー(リーグシステム)の順位
	[SerializeField]
	private UITexture textureBattleTowerRankIcon;		// バトルタワー(リーグシステム)の順位の表示用画像

	[SerializeField]
	private UILabel labelUserName;			// ユーザー名
	[SerializeField]
	private UILabel labelUserMaxPower;		// 現在の総合力
	[SerializeField]
	private UILabel labelUserGuildRank;		// 総合力順位
	[SerializeField]
	private UILabel labelUserComment;		// コメント

	// ギルドバトル限定表示
	[SerializeField]
	private UICompositeToggle toggleLower;
	[SerializeField]
	private UILabel labelTotalPtRank;		// 総合ポイント順位
	[SerializeField]
	private List<UICompositeToggle> toggleUserPersonalScore;	// 個人成績

	[SerializeField]
	private UICompositeToggle toggleButton;	// ボタン表示切替

	//=========================================================================
	// 変数(public)

	public int UserId = 0;

	//=========================================================================
	// 変数(private)

	private uTeamMemberList m_targetUserData = null;	// 情報表示するメンバー

	//=========================================================================
	// 関数(UIBase)

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <returns>コルーチン</returns>
	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		while (true)
		{
			// A UserId of 0 means not yet assigned; the outer loop yields one frame at a time
			// until a caller sets it.
			if (UserId != 0)
			{
				bool isDone = false;
				bool isFailed = false;
				bool isUserPlayData = false;
				int _playDataOpen = 0;
				// Play data is enabled only when the constant's value parses to exactly 1; a
				// missing, empty, non-numeric or other value leaves isUserPlayData false.
				if (masterDataManager.Instance.DataBaseUnityConst != null
					&& masterDataManager.Instance.DataBaseUnityConst.playDataOpen != null
					&& !string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue))
				{
					_playDataOpen = 0;
					if (int.TryParse(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue, out _playDataOpen))
					{
						isUserPlayData = _playDataOpen == 1 ? true : false;
					}
				}
				if (toggleLower != null)
				{
					// The guild-battle-only section is switched on or off by the same flag that
					// decides whether play data is requested.
					toggleLower.booleanValue = isUserPlayData;
				}

				if (isUserPlayData)
				{
					// プレイ情報取得
					APIRequestUserPlayData apiRequestUserPlayData
						= new APIRequestUserPlayData
						{
							targetUserId = UserId,
						};

					// Both callbacks only set flags and the response object is ignored; the score
					// data is read later from masterDataManager.Instance.UserPlayData once isDone
					// is true.
					APIAgent.Instance.Access(
						apiRequestUserPlayData,
						delegate (uPlayDataList res)
						{
							isDone = true;
						},
						delegate (APIError e)
						{
							isDone = true;
							isFailed = true;
						}
					);
				}
				else
				{
					// With no request pending, isDone is set here so the wait loop further down
					// passes immediately.
					isDone = true;
				}

				// 表示対象
				m_targetUserData = masterDataManager.Instance.UserTeamInfo.memberList.Find(x => x.userId == UserId);

				if (masterDataManager.Instance.UserTeamInfo.MyStatus.userId == UserId)
				{
					// The button toggle is true only when the dialog shows the current user's own
					// entry.
					toggleButton.booleanValue = true;
				}
				else
				{
					toggleButton.booleanValue = false;
				}

				// アイコンのセット
				if (textureUserAvatar)
				{
					// The texture is assigned whenever the load callback fires, which may be after
					// the labels below are filled.
					RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(m_targetUserData.userData.jobData.jobAvatarId,
						(x) =>
						{
							textureUserAvatar.mainTexture = x;
						}
					);
				}

				yield return null;

				// ユーザー名
				if (labelUserName != null)
				{
					labelUserName.text = m_targetUserData.userData.nickname;
				}
				// 現在のランク
				if (labelUserRank != null)
				{
					labelUserRank.text = "ランク " + m_targetUserData.userData.level.ToString();
				}
				// 現在の総合力
				if (labelUserMaxPower != null)
				{
					// "#,0" groups thousands, so 1234567 is shown as "1,234,567".
					labelUserMaxPower.text = string.Format("{0:#,0}", m_targetUserData.totalStatus);
				}

				// コメント
				if (labelUserComment != null)
				{
					labelUserComment.text = m_targetUserData.userData.description;
				}

				// バトルタワー(リーグシステム)の順位
				BattleTowerRankData battleTowerRankData = null;
				if (m_targetUserData.battleTowerStatus != null)
				{
					// If no rank data matches, the label keeps its current text and no icon is
					// loaded.
					battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(m_targetUserData.battleTowerStatus.rank);
					if (battleTowerRankData != null)
					{
						if (labelUserBattleTowerRank != null)
						{
							labelUserBattleTowerRank.text = battleTowerRankData.RankName;
						}
					}
					if (battleTowerRankData != null && textureBattleTowerRankIcon != null)
					{
						// Init waits here for the icon load before computing the guild rank.
						yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(
							battleTowerRankData.Rank,
							(x) =>
							{
								textureBattleTowerRankIcon.mainTexture = x;
							}
						);
					}
				}
				else
				{
					if (labelUserBattleTowerRank != null)
					{
						labelUserBattleTowerRank.text = string.Empty;
					}
				}

				var list = new List<uTeamMemberList>(masterDataManager.Instance.UserTeamInfo.memberList);

				// 総合力で並び変えて順位を取得
				var rankList = list
					.Select(x => new CompareValueLargest<uTeamMemberList>(x))
					.OrderByDescending(x => x.x.userData == null ? 0 : x.x.userData.userCardStatus.totalStatus)
					.Select(x => x.x)
					.ToList();

				// Stays 1 if the target is not found or its userData is null.
				int allRank = 1;
				for (int i = 0; i < rankList.Count; i++)
				{
					// Members with null userData sort last and are skipped.
					if (rankList[i].userData == null)
					{
						continue;
					}
					if (rankList[i].userId == m_targetUserData.userId)
					{
						// Converts the 0-based position to a 1-based rank.
						allRank = i + 1;
						break;
					}
				}

				// ギルド総合力順位
				if (labelUserGuildRank != null)
				{
					labelUserGuildRank.text = allRank.ToString();
				}

				// Waits here for the play-data request's callbacks.
				while (!isDone)
				{
					yield return null;
				}

				if (isFailed == true)
				{
					// On an API error the canvas is never shown.
					InitFailed();
				}
				else
				{
					if (isUserPlayData)
					{
						foreach (var data in masterDataManager.Instance.UserPlayData.playData)
						{
							if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_TOTAL_POINT)
							{
								// Server ranks are 1-based and toggle indices 0-based, so rank 1
								// selects index 0; the list needs at least eight entries for the
								// eight IDs handled here.
								toggleUserPersonalScore[0].indexValue = data.rank - 1;
								// A positive count is shown with the 位 suffix, e.g. 12 becomes
								// "12位"; otherwise the label is hidden and the first toggle is
								// moved to local x -152.
								if (data.count > 0)
								{
									if (labelTotalPtRank != null)
									{
										labelTotalPtRank.text = string.Format("{0:#,0}位", data.count);
									}
								}
								else
								{
									if (labelTotalPtRank != null)
									{
										labelTotalPtRank.gameObject.SetActive(false);
									}
									RsUtil.SetLocalPosX(toggleUserPersonalScore[0].transform, -152f);
								}
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_JOIN_PERCENT)
							{
								toggleUserPersonalScore[1].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PERCENT)
							{
								toggleUserPersonalScore[2].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PERCENT)
							{
								toggleUserPersonalScore[3].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_SUPPORT_PT_TOTAL)
							{
								toggleUserPersonalScore[4].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_ACTION_CNT_TOTAL)
							{
								toggleUserPersonalScore[5].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_REVENGE)
							{
								toggleUserPersonalScore[6].indexValue = data.rank - 1;
							}
							else if (data.playDataId == uPlayData.PlayDataId.GUILDBATTLE_BLOW_POINT_MAX)
							{
								toggleUserPersonalScore[7].indexValue = data.rank - 1;
							}
						}
					}

					if (labelUserFrontBack != null)
					{
						// battlePosition 1 shows the front-row text and 2 the back-row text; any
						// other value leaves the label unchanged.
						uTeamMemberList userTeamList = masterDataManager.Instance.GetUserTeamInfo(UserId);
						if (userTeamList.battlePosition == 1)
						{
							labelUserFrontBack.text = "前列希望";
						}
						else if (userTeamList.battlePosition == 2)
						{
							labelUserFrontBack.text = "後列希望";
						}
					}

					// The canvas is shown only on the success path.
					canvas.CanvasIn();
				}
				// Ends the coroutine after one pass, so the outer loop repeats only while UserId
				// is 0.
				yield break;
			}

			yield return null;
		}
	}


	/// <summary>
	/// フェードイン開始時.
	/// </summary>
	protected override void OnShown()
	{
		// The fade-in runs as its own coroutine and is not awaited before base.OnShown.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

		base.OnShown();
	}

	/// <summary>
	/// アバターをセットする.
	/// </summary>
	/// <param name="go">スケルトンアニメーションをぶら下げているオブジェクト</param>
	/// <param name="avatarId">アバターID</param>
	/// <returns>コルーチン</returns>
	private Coroutine SetAvatar(GameObject go, int avatarId)
	{
		if (go == null)
		{
			return null;
		}

		// The coroutine is started on the AnimatorManager instance, not on this dialog.
		return RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, co_SetAvatar(go, avatarId));
	}

	/// <summary>
	/// アバターをセットする実処理.
	/// </summary>
	/// <param name="go">スケルトンアニメーションをぶら下げているオブジェクト</param>
	/// <param name="avatarId">アバターID</param>
	/// <returns>コルーチン</returns>
	private IEnumerator co_SetAvatar(GameObject go, int avatarId)
	{
		SkeletonDataAsset sklData = null;

		if (go == null)
		{
			yield break;
		}

		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if (avatarSkeletonData == null)
		{
			LogHelper.LogFormat(
				"SetAvatar / AvatarSkeletonData = null, avatarId = {0}",
				avatarId
			);
			yield break;
		}

		// Skeleton assets are cached by filename; on a miss the asset is loaded and then added to
		// the cache.
		sklData = AnimatorManager.GetCacheObject<SkeletonDataAsset>(avatarSkeletonData.Filename);
		if (sklData == null)
		{
			bool isLoaded = false;

			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (x) =>
			{
				// The result is stored and cached only while go still exists.
				if (go)
				{
					sklData = x;
					AnimatorManager.AddCacheObject(avatarSkeletonData.Filename, sklData);
					isLoaded = true;
				}
			});

			// Polls once per frame until the load callback has set isLoaded.
			while (!isLoaded)
			{
				yield return null;
			} // while
		} // if

		SkeletonAnimation _sklAnim = go.GetComponent<SkeletonAnimation>();
		if (sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			// Reset is called after the skeleton asset is replaced.
			_sklAnim.Reset();
		}
		else
		{
			// Reached when neither the cache nor the loader produced an asset.
			LogHelper.LogErrorFormat(
				"SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}",
				avatarId,
				avatarSkeletonData.Filename
			);
		} // fi

		ClipYForShader clipYForShader = go.GetComponent<ClipYForShader>();
		if (clipYForShader)
		{
			clipYForShader.ResetSroredMaterials();
		} // fi
	}

	/// <summary>
	/// 戻るボタン押下.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// フェードアウト.
	/// </summary>
	/// <returns>コルーチン</returns>
	private IEnumerator FadeOut()
	{
		// The base back handling runs only after the fade-out coroutine finishes.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

	/// <summary>
	/// メッセージボタン押下.
	/// </summary>
	private void OnClick_Message()
	{
		// TargetUserId is set before the dialog request, so it already holds this member's id when
		// the message dialog is opened.
		masterDataManager.profileWork.TargetUserId = UserId;
		RsGUIManager.ReqDialog<UIDialogProfileMessageSend>("Profile/UIDialogProfileMessageSend", true, null);
	}

	/// <summary>
	/// プロフィールボタン押下.
	/// </summary>
	private void OnClick_Profile()
	{
		// Same order as the message button: the target id is stored first, then the profile dialog
		// is requested.
		masterDataManager.profileWork.TargetUserId = UserId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}
}
