/*
 * Shows an avatar collection for one job type, grouped under rank headers, with an owned/total
 * counter. Init sorts the master jobs by JobRank and builds the NORMAL type; a tab change casts
 * the tab index straight to JOB_TYPE and rebuilds. CompleteNum stores one bool array per job that
 * has avatars, and the coroutine walks the same sorted jobs, reading those arrays with jobCnt.
 * Both loops must skip the same jobs, or the flags shift onto the wrong avatars.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：宮殿　博物館　アバター図鑑
/// </summary>
public class UIDialogPalaceMuseumAvatarCollection : MonoBehaviour {
	#region UI変数
	[SerializeField] private UIAutoTable grid;
	[SerializeField] private UIScrollView scroll;
	[SerializeField] private UILabel labelTotalNum;
	#endregion

	// 持っているかのリスト ranksのリストと同じ順番.
	private List<bool[]> m_IsHaveItem;
	/// <summary>
	/// マスターダイアログ情報.
	/// </summary>
	private List<JobData> m_MasterJobList;

	/// <summary>
	/// 初期化.
	/// </summary>
	private void Start ()
	{
		// CompleteNum repeats this check, so it works even if it is called before Start has run.
		if(m_IsHaveItem == null)
		{
			m_IsHaveItem = new List<bool[]>();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init ()
	{
		// ランク順にソートしておく
		m_MasterJobList = masterDataManager.Instance.MasterJobList.Select(x => new {x}).OrderBy(x => x.x.JobRank).Select(x => x.x).ToList();
		// OrderBy keeps jobs of equal rank together, which the coroutine needs so that it makes
		// one header per rank.
		CreateList(JobData.JOB_TYPE.NORMAL);
	}

	private void CreateList(JobData.JOB_TYPE type)
	{
		CompleteNum(type);
		StopCoroutine("MakePartsCardListCoroutine");
		RsUtil.StartCoroutineSafe(this, "MakePartsCardListCoroutine", type);
	}

	/// <summary>
	/// アバターのコンプリート数取得
	/// </summary>
	private void CompleteNum(JobData.JOB_TYPE type)
	{
		if(m_IsHaveItem == null)
		{
			m_IsHaveItem = new List<bool[]>();
		}
		m_IsHaveItem.Clear();

		int allCnt = 0;
		int haveCnt = 0;
		int cnt = 0;
		// 全てのコンプリート数を数える.
		foreach(JobData data in m_MasterJobList)
		{
			if( type != data.GetType )
			{
				continue;
			}
			List<JobAvatarData> avatarList = masterDataManager.Instance.GetJobAvatarListData(data.JobId);
			if( avatarList == null )
			{
				continue;
			}

			// A job with a null or empty avatar list adds no array and does not advance cnt,
			// matching how jobCnt advances in the coroutine.
			if(avatarList.Count > 0)
			{
				m_IsHaveItem.Add( new bool[avatarList.Count] );
				for(int t = 0; t < avatarList.Count; t++)
				{
					// 所持チェック.
					if(masterDataManager.Instance.GetUserJobAvatarDataFromMaster(avatarList[t].JobAvatarId) != null)
					{
						// m_IsHaveItem[cnt] is the array just added for this job.
						m_IsHaveItem[cnt][t] = true;
						haveCnt++;
					}
					else
					{
						m_IsHaveItem[cnt][t] = false;
					}
					allCnt++;
				}
				cnt++;
			}
		}
		// For example, 7 of 20 avatars owned gives "アバター数\n7/20".
		labelTotalNum.text = "アバター数\n" + haveCnt + "/" + allCnt;
	}

	/// <summary>
	/// カードパーツの生成
	/// </summary>
	/// <returns></returns>
	private IEnumerator MakePartsCardListCoroutine(JobData.JOB_TYPE type)
	{
		// 現在のパーツを削除.
		ClearPartsList();

		int index = 0;
		int haveCnt = 0;
		int jobCnt = 0;
		// A header is made only when a job's rank differs from this value, which starts at D.
		JobData.JOB_RANK rank = JobData.JOB_RANK.D;

		bool isResetPosition = false;

		foreach(JobData jobData in m_MasterJobList)
		{
			if( type != jobData.GetType )
			{
				continue;
			}

			// 現在のランクと同一の場合は生成なし
			if(rank != jobData.JobRank)
			{
				// ArmParts用のデータ作成
				UIPartsPalaceMuseumAvatar head = RsGUIManager.CreateUI<UIPartsPalaceMuseumAvatar>("Palace/UIPartsPalaceMuseumAvatar", grid.gameObject, true);
				head.Rank = jobData.JobRank;
			}
			// The rank is updated before the avatar check, so a job with no avatars can still
			// bring in a new rank header.
			rank = jobData.JobRank;
			// 持っているランクだけのみ生成する.
			List<JobAvatarData> avatarList = masterDataManager.Instance.GetJobAvatarListData(jobData.JobId);
			if( avatarList == null )
			{
				continue;
			}

			if(avatarList.Count > 0)
			{
				for(int i = 0; i < avatarList.Count; i++)
				{
					// ArmParts用のデータ作成
					UIPartsPalaceMuseumAvatar item = RsGUIManager.CreateUI<UIPartsPalaceMuseumAvatar>("Palace/UIPartsPalaceMuseumAvatar", grid.gameObject, true);
					item.AvatarId = avatarList[i].JobAvatarId;
					item.Index = index;
					// 所持動作
					item.IsHave = m_IsHaveItem[jobCnt][i];

					++index;

					// The grid is laid out and one frame passes after every avatar part; the
					// scroll reset happens only once.
					grid.Reposition();
					if(isResetPosition == false)
					{
						scroll.ResetPosition();
						isResetPosition = true;
					}

					yield return new WaitForEndOfFrame();
				}
				jobCnt++;
			}
		}
		grid.Reposition();
	}

	/// <summary>
	/// 現在のリストを削除
	/// </summary>
	private void ClearPartsList()
	{
		foreach(Transform child in grid.GetChildList())
		{
			// Moves the child out of the grid before the deferred Destroy, so layout no longer
			// counts it.
			child.parent = gameObject.transform;
			GameObject.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// タブ切り替え.
	/// </summary>
	/// <param name="type"></param>
	private void OnCategoryChange (int type)
	{
		SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor);
		
		JobData.JOB_TYPE jobType = (JobData.JOB_TYPE)type;
		CreateList(jobType);
	}
}
