/*
 * A list row for one guild trophy. Tapping the row starts co_CheckTeamData, which calls the team
 * trophy display API and opens the trophy setting dialog only when the response has no error key.
 * Tapping the detail button opens the detail dialog instead. The trophy data lives in the summary
 * view, which TrophyList reads and writes. The two coroutines share m_isNoError: it is set true
 * before the request and cleared by the response callback on success.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIPartsGuildTrophyItem : MonoBehaviour
{
		[SerializeField]
		UIViewGuildTrophyItemSummary v_guildTrophyItemSummary;
		[SerializeField]
		UIWidget widgetList;

		[SerializeField]
		protected UICompositeToggle toggleSetTrophy;//トロフィーセット

		[SerializeField]
		UICompositeToggle Toggle_IsMaster;

		uTrophyList trophyList = null;
		public System.Action CallBack;
		public UIDialogGuildTrophyList GuildTrophyList;

		/// <summary>
		/// Has no backing state of its own, so the trophyList field is not involved; reads and
		/// writes go straight to v_guildTrophyItemSummary.
		/// </summary>
		public uTrophyList TrophyList { 
				get {
						return v_guildTrophyItemSummary.teamInfoTrophy;
				} 
				set {
						v_guildTrophyItemSummary.teamInfoTrophy = value;
				} 
		}

		void OnClick_TrophyDetail ()
		{
				UIDialogGuildTrophyDetail uiDialog = RsGUIManager.ReqDialog<UIDialogGuildTrophyDetail> ("Guild/UIDialogGuildTrophyDetail", true);
				uiDialog.TrophyList = this.TrophyList;
		}

		void OnClick_Item ()
		{
				RsUtil.StartCoroutineSafe (this, co_CheckTeamData ());
		}
		
		IEnumerator CheckTeamTrophyDisplayAPI ()
		{
				// Registers the action UISupporter runs on OK: it marks the guild work to go back
				// and requests the my-page screen.
				UISupporter.cb_OkAct = () => {
						masterDataManager.guildWork.IsBackMypage = true;
						UISupporter.ReqScreenMyPage ();
				};
				APIRequestTeamTrophyDisplay request = new APIRequestTeamTrophyDisplay ();
				request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
				request.trophyId = v_guildTrophyItemSummary.trophyData.TrophyId;
				request.displayFlg = 1;
				request.check = 1;
				yield return APIAgent.Instance.AccessHidden <APIResponseBase> (
						request
						, (response) => {
								// A null errorListKey clears m_isNoError, which co_CheckTeamData
								// treats as the go-ahead. A non-null key only logs, and the empty
								// error callback leaves the flag true.
								if (response.errorListKey == null) {
										this.m_isNoError = false;
								} else {
										LogHelper.Log("yuki_log @@@@@ errorListKey : " + response.errorListKey);
								}
						}
						, (error) => {}
				);
		}

		string m_dialogMsg = string.Empty;
		IEnumerator co_CheckTeamData ()
		{
				RsSingleton<UISupporter>.Instance.StartAutoPlay ();
				// Reset before each request so that a result from an earlier tap does not carry
				// over.
				m_isNoError = true;
				yield return RsUtil.StartCoroutineSafe (this, CheckTeamTrophyDisplayAPI ());
				// The flag is false only after a response with no error key, so this is the
				// success branch.
				if (!m_isNoError) {
						UIDialogGuildTrophySetting uiDialog = RsGUIManager.ReqDialog<UIDialogGuildTrophySetting> ("Guild/UIDialogGuildTrophySetting", true);
						uiDialog.TrophyList = this.TrophyList;
						uiDialog.CallBack = this.CallBack;
				}
				// Runs after the dialog branch whether or not it opened, closing the bracket begun
				// by StartAutoPlay.
				RsSingleton<UISupporter>.Instance.FinishAutoPlay ();
		}

		System.Action<int> m_callback;
		bool m_isNoError = false;
		
		public void SetDeactive ()
		{
				toggleSetTrophy.gameObject.SetActive (false);
				Toggle_IsMaster.booleanValue = false;
		}
		
		public void SetListAlpha (float _alpha)
		{
				widgetList.alpha = _alpha;
		}
}
