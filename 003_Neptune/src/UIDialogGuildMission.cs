/*
 * Shows the guild mission dialog: it loads the mission category list and then category 2's
 * missions from the server, builds one row per mission that has a reward, and shows the team's win
 * count and how many wins remain before the next reward. Init waits on m_isInitialized, which
 * CreateItemList sets at its end, before filling the labels and fading the canvases in. OnReload
 * runs the same requests again and updates the existing rows by mission id. A row's reward
 * callback plays a short reward popup chosen by reward type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class UIDialogGuildMission : UIDialog
{
	#region SERIALIED_FIELDS
	[SerializeField]
	private UILabel winNumLabel;
	[SerializeField]
	private UILabel remainNumLabel; //次の報酬まであと[ffcc00]○○[-]勝
	[SerializeField]
	private UITable table;
	[SerializeField]
	private UICanvasWidgetBase canvas = null;
	[SerializeField]
	private UICanvasWidgetBase canvasList = null;
	[SerializeField]
	private GameObject Panel_GetReward = null;
	[SerializeField]
	private UICompositeToggle Toggle_Reward = null;
	[SerializeField] UILabel Label_GBatEliNumBefore = null;
	[SerializeField] UILabel Label_GBatEliNumAfter = null;
	[SerializeField] TextMeshPro TM_GBatEliNumAfter = null;
	[SerializeField] UILabel Label_GuildMemberNumBefore = null;
	[SerializeField] UILabel Label_GuildMemberNumAfter = null;
	[SerializeField] TextMeshPro TM_GuildMemberNumAfter = null;
	[SerializeField] UILabel Label_AddRole = null;
	[SerializeField]
	private UICanvasWidgetBase canvas3 = null;
	[SerializeField]
	private UICanvasWidgetBase canvas4 = null;
	#endregion

	#region PRIVATE_VALIABLES

	private bool isSuccess = false;
	
	/// <summary>
	/// Rows keyed by teamMissionId; UpdateItemList replaces this dictionary with the rows that are
	/// still listed.
	/// </summary>
	private Dictionary<int, UIPartsGuildMission> partsDic = new Dictionary<int, UIPartsGuildMission>();

	/// <summary>
	/// The first ten rows created; Init hands them to canvasList for its fade-in.
	/// </summary>
	private List<UIWidget> widgetList = new List<UIWidget>();

	/// <summary>
	/// Init polls this every frame; only the end of CreateItemList sets it, so if a request fails,
	/// Init keeps waiting.
	/// </summary>
	private bool m_isInitialized = false;
	#endregion

	#region PROTECTED_METHODS

	/// <summary>
	/// Sent as categoryId in both mission list requests.
	/// </summary>
	private static readonly int CATEGORY = 2;

	protected override IEnumerator Init()
	{
		m_isInitialized = false;
		GeMissionData();
		while(!m_isInitialized) {
			yield return null;
		}
		SetView();

		yield return null;
		table.repositionNow = true;
		yield return null;

		// The widget list must be registered before CanvasIn and the fades that start in OnShown.
		canvasList.AddTargetList(0,widgetList,null,null);
		canvas.CanvasIn();
		canvasList.CanvasIn();
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, canvasList.FadeIn(false));
		base.OnShown();
	}

	protected override void OnReload()
	{
		GeUpdateMissionData();
		base.OnReload();
	}
	
	private void GeMissionData()
	{
		// ギルドミッションカテゴリー一覧取得 
		APIRequestTeamMissionCategoryList request = new APIRequestTeamMissionCategoryList();	
		// The success callbacks ignore the response object; later steps read the lists from
		// masterDataManager.Instance instead.
		APIAgent.Instance.Access<uTeamMissionCategoryList>( request, (uTeamMissionCategoryList res) =>
			{
				cbSuccessMissionData();
			},
			//失敗。ダイアログ閉じる
			(APIError e) => 
			{
				OnClick_BackButton();
			});	
	}

	private void GeUpdateMissionData()
	{
		// ギルドミッションカテゴリー一覧取得
		APIRequestTeamMissionCategoryList aRequest = new APIRequestTeamMissionCategoryList();	
		APIAgent.Instance.Access<uTeamMissionCategoryList>( aRequest, (uTeamMissionCategoryList res) =>
			{
				UpdateItemList();
			},
			//失敗。ダイアログ閉じる
			(APIError e) => 
			{
				OnClick_BackButton();
			});	
	}

	private void cbSuccessMissionData()
	{
		// ギルドミッション詳細一覧取得
		APIRequestTeamMissionList request = new APIRequestTeamMissionList();	
		// Mission details are requested only after the category list succeeds, which fixes the
		// order of the two requests.
		request.categoryId = CATEGORY;//ギルドミッション
		APIAgent.Instance.Access<uTeamMissionInfoList>( request, (uTeamMissionInfoList res) =>
			{
				cbSuccessForMissionDetail();
			},
			//失敗。ダイアログ閉じる
			(APIError e) => 
			{
				OnClick_BackButton();
			});	
	}

	private void cbSuccessForMissionDetail()
	{
		//リスト作成
		RsUtil.StartCoroutineSafe(this, CreateItemList() );	
	}

	private void SetView()
	{
		uTeamMissionCategoryList faceList = masterDataManager.Instance.TeamMissionCategoryList;
		uTeamMissionInfoList missionList = masterDataManager.Instance.TeamMissionInfoList;

		//勝利数
		winNumLabel.text = masterDataManager.Instance.UserTeamInfo.teamData.winCount.ToString();

		//次の報酬まで
		int remainWinNum = 0;
		foreach (uTeamMissionInfoListData list in missionList.missionList)
		{
			if(list.isClear == 0)
			{
				// Uses the first mission that is not cleared; for example, needValue 10 with 7
				// wins shows 3. If every mission is cleared, 0 is shown.
				remainWinNum = list.needValue - masterDataManager.Instance.UserTeamInfo.teamData.winCount;
				break;
			}
		}

		if(remainNumLabel != null)
		{
			remainNumLabel.text = "次の報酬まであと [ffcc00]" + remainWinNum + "[-]勝";
		}
	}

	private IEnumerator CreateItemList()
	{
		// The forefront barrier covers the list while rows are built.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		//データ一覧
		uTeamMissionInfoList datas = masterDataManager.Instance.TeamMissionInfoList;
		//ver2.0以降で抽出データを10件以下に絞った為
		int max = datas.missionList.Count;
		int count = 0;
		// Integer division; for example, 20 missions gives display 2.
		int display = (int)(max / 8);

		LogHelper.Log("=======create start");

		for (int i = 0; i < datas.missionList.Count; ++i)
		{

			LogHelper.Log("=======create start");

			uTeamMissionInfoListData data = datas.missionList[i];

			//ギルドミッションでスペース報酬のみになったため
			if(data.rewardList.Count <= 0 || data.rewardList[0] == null)
			{
				max--;
				//表示から外す
				continue;
			}

			UIPartsGuildMission parts = RsGUIManager.CreateUI<UIPartsGuildMission>("UIPartsGuildMission", table.gameObject, true);

			//最初のほうは描画
			if(count < 10)
			{
				widgetList.Add(parts.GetComponent<UIWidget>());
			}

			if (parts != null)
			{
				parts.TeamMissionDetailData = data;
				parts.Callback = cb_GetReward;
				// Each row's SetView is awaited before the next row is created.
				yield return RsUtil.StartCoroutineSafe(this, parts.SetView());

				// Mission ids must be unique, because Dictionary.Add throws on a repeated key.
				partsDic.Add(data.teamMissionId, parts);
			}

			count++;
			if(count >= max) {
				RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			}
			if(count >= display) {
				isSuccess = true;
			}
		}

		// Adds an empty 600 by 130 widget after the rows as the last child of the table.
		UIWidget w = NGUITools.AddWidget<UIWidget>(table.gameObject);
		w.width = 600;
		w.height = 130;

		yield return null;
		table.repositionNow = true;
		yield return null;

		// The barrier is hidden again here in any case, and setting the flag releases Init.
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		m_isInitialized = true;
	}
	private void UpdateItemList()
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		APIRequestTeamMissionList request = new APIRequestTeamMissionList();	
		request.categoryId = CATEGORY;//ギルドミッション
		APIAgent.Instance.Access<uTeamMissionInfoList>( request, (uTeamMissionInfoList res) =>
			{
				//データ一覧
				uTeamMissionInfoList list   = masterDataManager.Instance.TeamMissionInfoList;
				Dictionary<int, UIPartsGuildMission> updatedDic = new Dictionary<int,UIPartsGuildMission>();
				
				int max = list.missionList.Count;

				//リストのデータを作成
				for (int i = 0; i < list.missionList.Count; ++i)
				{
					uTeamMissionInfoListData data = list.missionList[i];

					//ギルドミッションでスペース報酬のみになったため
					if(data.rewardList.Count <= 0 || data.rewardList[0] == null)
					{
						max--;
						//表示から外す
						continue;
					}

					// Only missions that already have a row are updated; a new id gets no row
					// here.
					if(partsDic.ContainsKey(data.teamMissionId))
					{
						partsDic[data.teamMissionId].TeamMissionDetailData = data;
						RsUtil.StartCoroutineSafe(this, partsDic[data.teamMissionId].SetView());
						
						updatedDic.Add(data.teamMissionId, partsDic[data.teamMissionId]);
						partsDic.Remove(data.teamMissionId);
					}
				}
				// Rows left in the old dictionary belong to missions that are no longer listed, so
				// they are destroyed.
				foreach (UIPartsGuildMission prt in partsDic.Values)
				{
					GameObject.Destroy(prt.gameObject);
				}
				partsDic.Clear();
				partsDic = null;
				partsDic = updatedDic;

				RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			},
			//失敗
			(APIError e) =>
			{
				// On failure the barrier shown above is hidden here.
				LogHelper.Log("ミッション詳細取得失敗");
				RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			});
		
	}
	#endregion


	#region PUBLIC_METHODES
	#endregion

	#region PROTECTED_METHODS

	#endregion

	#region PRIVATE_METHODES

	private void cb_GetReward(uTeamMissionInfoListRewardData _data)
	{
		Panel_GetReward.SetActive( true );

		canvas3.CanvasIn();
		canvas4.CanvasIn();

		// Reward types map to toggle index 1 to 0, 2 to 1, and 3 or 5 to 2; type 4 leaves the
		// index as it was.
		switch(_data.rewardType)
		{
		case 1: //バトルエリクサー
			Toggle_Reward.indexValue = 0;
			break;
		case 3: //アイテム
			Toggle_Reward.indexValue = 2;
			break;
		case 2: //ギルドメンバー
			Toggle_Reward.indexValue = 1;
			break;
		case 4: //コンパニオン
			break;
		case 5: //外部アイテム
			Toggle_Reward.indexValue = 2;
			break;
		}

		RsUtil.StartCoroutineSafe( this, co_GetReward() );
	}

	private IEnumerator co_GetReward()
	{
		yield return null;
		// The two canvases fade in one after the other and stay visible for 0.5 seconds. Both then
		// fade out, and only the canvas4 fade is awaited before the panel is hidden.
		yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeIn(false));
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, canvas4.FadeIn(false));
		yield return new WaitForSeconds( 0.5f );

		RsUtil.StartCoroutineSafe(this, canvas3.FadeOut(false, false));
		yield return RsUtil.StartCoroutineSafe(this, canvas4.FadeOut(false, false));

		yield return null;
		Panel_GetReward.SetActive( false );
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	#endregion
}
