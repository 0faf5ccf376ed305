/*
 * Shows whether raid support was requested and, once it was, lists each assisting user. Setting
 * IsRequest is what triggers ApplyParam, so ReserveCount must be set before it for the count to
 * take effect. ApplyParam takes the count from ReserveCount when it is positive, otherwise from
 * the assist user list. The requested branch creates one row per assist user under uiGrid, keeps
 * it in supList, and links its profile button to OnClick_ProfileButton.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogRaidSupport : UIDialog
{
#region define
	[SerializeField] private GameObject Obj_NotRequest;	// 未リクエストの表示
	[SerializeField] private GameObject Obj_Requested;	// リクエスト時の表示
	[SerializeField] private UILabel Label_Request;		// 合言葉表示用ラベル
	[SerializeField] public UIGrid uiGrid;
	[SerializeField] private UILabel Label_Navi;
#endregion define


#region variable
	private List<UIPartsRaidSupportRequestList> supList = new List<UIPartsRaidSupportRequestList>();

	private int m_ListMax;
	private int m_ReserveCount;
	private bool m_IsRequest;
#endregion variable


#region property
	/// <summary>
	/// 予約した件数
	/// </summary>
	public int ReserveCount { get { return m_ReserveCount; } set { m_ReserveCount = value; } }

	/// <summary>
	/// リクエストしたかどうか
	/// </summary>
	public bool IsRequest { get { return m_IsRequest; } set { m_IsRequest = value; ApplyParam(); } }
#endregion property


#region method
	protected override IEnumerator Init()
	{
		yield break;
	}


	// 数値を反映
	private void ApplyParam()
	{
		// 件数判定
		if (m_ReserveCount > 0)
		{
			// A positive reserve count wins even when the assist list holds a different number of
			// users, while the rows are still built from the whole list.
			m_ListMax = m_ReserveCount;
		}
		else
		{
			m_ListMax = masterDataManager.Instance.RaidbossHelpRequest.assistUserList.Count;
		}

		// リクエストしたかどうか
		if (m_IsRequest)
		{
			// リクエストした時の表示をON
			if (Obj_Requested) { Obj_Requested.SetActive(true); };

			// リストを生成
			
			{                
                
                var communityIdList = masterDataManager.Instance.RaidbossHelpRequest.assistUserList.ToList();
				// Each pass is a stable descending sort on a bool, so the last pass is the primary
				// key: users who are both member and friend come first, then friend only, then
				// member only, then neither, each group keeping its list order.
				communityIdList = communityIdList.Select(x => new SortWrapper<uRaidbossAssistUserListData>(x)).OrderByDescending(x => x.item.isMember).Select(x => x.item).ToList();;
                communityIdList = communityIdList.Select(x => new SortWrapper<uRaidbossAssistUserListData>(x)).OrderByDescending(x => x.item.isFriend).Select(x => x.item).ToList();;
                communityIdList = communityIdList.Select(x => new SortWrapper<uRaidbossAssistUserListData>(x)).OrderByDescending(x => x.item.isMember&&x.item.isFriend).Select(x => x.item).ToList();;

                foreach (uRaidbossAssistUserListData assistUserListData in communityIdList)
				{
					UIPartsRaidSupportRequestList supUi = RsGUIManager.CreateUI<UIPartsRaidSupportRequestList>("UIPartsRaidSupportRequestList", uiGrid.gameObject);
					if (supUi.Script_RaidSupportSummary)
					{
						supUi.Script_RaidSupportSummary.AssistUserData = assistUserListData;
						// 表示ボタン
						EventDelegate.Add(supUi.ProfileButton.CallbackOnClick,  new EventDelegate(this, "OnClick_ProfileButton", supUi));
					}
					// Rows are kept even when they lack a summary script, so they appear without
					// data or a profile link.
					supList.Add(supUi);
				}
			}

			// countが並び替え等に使われてComponentの数がデータとずれる為、ここでRepositionを行う
			uiGrid.Reposition();
			
			// テキスト反映
			if (Label_Navi)
			{
				// The bracketed color tags put the count in yellow and the rest of the text in
				// white.
				string msgStr = "[ffff00]" + m_ListMax + "人[ffffff]へ応援依頼をしました";
				Label_Navi.text = msgStr;
			}
		}
		else
		{
			// リクエストしていない時の表示をON
			if (Obj_NotRequest) { Obj_NotRequest.SetActive(true); }
			// テキスト反映
			if (Label_Request)
			{
				Label_Request.text = m_ListMax + "人に応援依頼をしました";
			}
		}
	}


	private void OnClick_ProfileButton(UIPartsRaidSupportRequestList _v)
	{
		// プロフィール表示
		masterDataManager.profileWork.currentProfileUserIds.Clear();
		masterDataManager.profileWork.TargetUserId = _v.Script_RaidSupportSummary.AssistUserData.userId;

		UIDialogCommonProfile dialog = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile", true);
	}


	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
#endregion method
}
