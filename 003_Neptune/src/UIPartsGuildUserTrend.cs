/*
 * Shows one entry of a guild member's action history: time since it was created, its message, and
 * an icon chosen by action type. SetData is a coroutine that waits until ActionData is assigned,
 * so callers can start it before the data is set.
 */
using UnityEngine;
using System.Collections;
using Master;

public class UIPartsGuildUserTrend : MonoBehaviour
{
		[SerializeField]
		UILabel labelTrendTime;
		[SerializeField]
		UILabel labelTrendDetail;
		[SerializeField]
		UITexture textureUserIcon;
		[SerializeField]
		GameObject Go_GradeIcon;

		uTeamUserActionHistoryData _actionData;

		public uTeamUserActionHistoryData ActionData {
				get {
						return _actionData;
				}
				set {
						if (_actionData != value) {
								_actionData = value;
						}
				}
		}
		
		public IEnumerator SetData ()
		{
				// Polls once per frame; if ActionData is never assigned, the coroutine never
				// finishes.
				while (_actionData == null) {
						yield return null;
				}
				labelTrendTime.text = UtilsOmega.ToHowMenyAgoFormat (_actionData.createTime);
				labelTrendDetail.text = _actionData.message;
				// Types 19 and 20 show the grade icon and hide the texture icon.
				if (_actionData.actionType == 19 || _actionData.actionType == 20) {//グレードアップCPとドラフトアップCP
						if (Go_GradeIcon != null) {
								Go_GradeIcon.SetActive (true);
						}
						if (textureUserIcon != null) {
								textureUserIcon.gameObject.SetActive (false);
						}
				} else if (_actionData.actionType == 17 || _actionData.actionType == 18) {//ギルドランクアップ
						if (Go_GradeIcon != null) {
								Go_GradeIcon.SetActive (false);
						}
						// actionValue is used as a league id. If no league matches, it falls back
						// to league 1.
						GuildbattleLeagueData userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData (_actionData.actionValue);
						if (userLeagueData == null) {
								userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData (1);
						}
						// This load is not yielded, so SetData can finish before the league icon
						// arrives.
						RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync (userLeagueData.GuildbattleLeagueId, (x) => {
								textureUserIcon.mainTexture = x;
								if (textureUserIcon != null) {
										textureUserIcon.gameObject.SetActive (true);
								}
						});
				} else {
						if (Go_GradeIcon != null) {
								Go_GradeIcon.SetActive (false);
						}
						// The avatar load is yielded, so in this branch SetData ends only after
						// the icon is set.
						yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (_actionData.jobAvatarId, (x) => {
								textureUserIcon.mainTexture = x;
								if (textureUserIcon != null) {
										textureUserIcon.gameObject.SetActive (true);
								}
						});
				}
		}
		
		void OnClick_AvatarProfile ()
		{
				masterDataManager.profileWork.TargetUserId = ActionData.userId;
				RsGUIManager.ReqDialog ("Profile/UIDialogCommonProfile", true);
		}
}
