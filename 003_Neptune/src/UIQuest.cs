/*
 * Static helpers for entering a quest and for counting area clear reward jobs. GotoQuest lets the
 * player go only with enough AP, first closing a pending sub tutorial; otherwise it opens a
 * recovery dialog that retries the check. The job counters walk the area clear reward master list,
 * counting job rewards or rewards the user already owns as a job. The Possible variants limit this
 * to areas in worlds that are not locked, gathered into a shared static list.
 */
using System.Collections.Generic;

public class UIQuest
{
	//---------------------------------------------------------
	/// <summary>
	/// スタミナ確認　有無
	/// </summary>
	/// <param name="needStamina"></param>
	public static void GotoQuest( int needStamina, System.Action callbackGo )
	{
		// The AP must be at least needStamina; equal AP is enough.
		if ( masterDataManager.Instance.UserStatus.playerInfo.Ap >= needStamina )
		{
			TutorialManager.SUB_TUTORIAL_ID id = TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST;
			if ( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( id ) )
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( id, () => { callbackGo(); }, false);
			}
			else
			{
				callbackGo();
			}
		}
		else
		{
			// The callback handed to the dialog calls GotoQuest again, so after recovery the AP
			// check repeats and reopens the dialog if AP is still short.
			UIDialogStatusRecovery dlg = RsGUIManager.ReqDialog<UIDialogStatusRecovery>( "QuestUI/UIDialogStatusRecovery", true, null, null );
			dlg.BootQuestTop( UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, 
			                  masterDataManager.Instance.UserStatus.playerInfo,
			                  true,
			                  null,
			                  () => { GotoQuest( needStamina, callbackGo ); }, 
			                  null, 
			                  true );
		}
	}

	//---------------------------------------------------------
	/// <summary>
	/// クエストセレクトの初期化
	/// </summary>
	/// <param name="areaId"></param>
	/// <param name="stageId"></param>
	/// <param name="missionId"></param>
	/// <param name="progress"></param>
	public static void InitQuestWork( int areaId, int stageId, int missionId, int progress )
	{
		// Does nothing when no quest work exists.
		if ( masterDataManager.questWork != null )
		{
			masterDataManager.questWork.SelectAreaId = areaId;
			masterDataManager.questWork.SelectStageId = stageId;
			masterDataManager.questWork.SelectMissionId = missionId;
			masterDataManager.questWork.SelectMissionProgress = progress;
		}
	}

	//---------------------------------------------------------
	/// <summary>
	/// 各エリアのクリア報酬で獲れるジョブの数
	/// </summary>
	/// <returns></returns>
	public static int GetJobMax()
	{
		//エリアクリア報酬のジョブの数
		int jobMax = 0;
		List<QuestAreaClearRewardData> rewardList = masterDataManager.Instance.MasterQuestAreaClearRewardList;
		for ( int i = 0; i < rewardList.Count; i++ )
		{
			//クリア報酬がジョブなら…
			if ( rewardList[i].AssetCategoryId == masterDataManager.eAssetCategory.JOB )
			{
				// Each reward entry counts, so two areas rewarding the same job add 2.
				jobMax++;
			}
		}
		return jobMax;
	}
	
	/// <summary>
	/// エリア報酬のジョブのうち、獲得済みジョブ
	/// </summary>
	/// <returns></returns>
	public static int GetJobNum()
	{
		int jobNum = 0;
		// A reward entry counts when the user's job list holds a job whose id equals the entry's
		// AssetValue.
		List<QuestAreaClearRewardData> rewardList = masterDataManager.Instance.MasterQuestAreaClearRewardList;
		//エリアクリア報酬に含まれる獲得済みのジョブの数
		for ( int i = 0; i < rewardList.Count; i++ )
		{
			//clear報酬のジョブをコピー所持していたら加算
			if ( masterDataManager.Instance.UserJobList.userJobList.Find( x => x.jobId == rewardList[i].AssetValue ) != null )
			{
				jobNum++;
			}
		}
		return jobNum;
	}

	/// <summary>
	/// Filled by SetPossibleAreaList from GetPossibleJobMax and read by GetPossibleJobNum, which
	/// does not refill it, so GetPossibleJobMax must run first. It keeps its previous contents when
	/// QuestWorldInfo is null.
	/// </summary>
	private static List<int> UnlockAreaIdList;

	/// <summary>
	/// 故郷の森を除く、開放済みのエリアの　全エリアクリア報酬ジョブの数
	/// </summary>
	/// <returns></returns>
	public static int GetPossibleJobMax()
	{
		int jobMax = 0;
		//出現調査済みの各エリアリストを取得
		SetPossibleAreaList();
		//各エリアが出現調査済みなら、存在するエリアの全クリア報酬のジョブを取得
		List<QuestAreaClearRewardData> rewardList = masterDataManager.Instance.MasterQuestAreaClearRewardList;
		for ( int i = 0; i < rewardList.Count; i++ )
		{
			for ( int j = 0; j < UnlockAreaIdList.Count; j++ )
			{
				if ( rewardList[i].QuestAreaId == UnlockAreaIdList[j] )
				{
					//報酬がジョブなら…
					if ( rewardList[i].AssetCategoryId == masterDataManager.eAssetCategory.JOB )
					{
						jobMax++;
					}
					// Stops at the first matching area id, so each reward entry is counted at most
					// once even if an area id appears twice in the list.
					break;
				}
			}
		}
		return jobMax;
	}

	/// <summary>
	/// 故郷の森を除く、開放済みのエリアの　全エリアクリアで獲得済みジョブ数
	/// </summary>
	/// <returns></returns>
	public static int GetPossibleJobNum()
	{
		int jobNum = 0;
		List<QuestAreaClearRewardData> rewardList = masterDataManager.Instance.MasterQuestAreaClearRewardList;
		for ( int i = 0; i < rewardList.Count; i++ )
		{
			for ( int j = 0; j < UnlockAreaIdList.Count; j++ )
			{
				if ( rewardList[i].QuestAreaId == UnlockAreaIdList[j] )
				{
					//clear報酬のジョブをコピー所持していたら加算
					if ( masterDataManager.Instance.UserJobList.userJobList.Find( x => x.jobId == rewardList[i].AssetValue ) != null )
					{
						jobNum++;
					}
					break;
				}
			}
		}
		return jobNum;
	}

	/// <summary>
	/// 故郷の森を除いた、解放済みエリアの取得
	/// </summary>
	private static void SetPossibleAreaList()
	{
		// Areas are listed for every world whose status is anything but Lock, using that world's
		// area list.
		if ( masterDataManager.Instance.QuestWorldInfo != null )
		{
			UnlockAreaIdList = new List<int>();
			foreach ( uQuestWorldInfoData worldInfo in masterDataManager.Instance.QuestWorldInfo.questWorldInfo )
			{
				//ロックは含まずに、ジョブ取得数の分母に加算
				if ( worldInfo.status != uQuestWorldInfoData.eWorldStatus.Lock )
				{
					//ワールド内のエリアを取得して
					List<QuestAreaData> areaList = masterDataManager.Instance.GetQuestAreaList( worldInfo.worldId );
					foreach ( QuestAreaData area in areaList )
					{
						//エリアリストに加算
						UnlockAreaIdList.Add( area.QuestAreaId );
					}
				}
			}
		}
	}
}
