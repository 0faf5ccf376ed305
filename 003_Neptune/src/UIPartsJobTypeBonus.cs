/*
 * Shows a job's type colour and its bonus rank. Apply takes the colour from the job's default
 * avatar and gets the rank from CheckBonusRank. CheckBonusRank counts the avatars the user has for
 * the job, clamps that count into the range listed in the rank master data, then looks up the
 * matching rank.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ジョブとジョブ選択の複数パネルを表示
/// </summary>
public class UIPartsJobTypeBonus : MonoBehaviour
{

	[SerializeField]
	private UICompositeToggle Toggle_JobType;

	[SerializeField]
	private UICompositeToggle Toggle_BonusLevel;
	[SerializeField]
	private UILabel Label_BonusLevel;



	public void Apply( int _jobId, int _adjustNum=0,  bool _isHave=true)
	{
		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarDefaultData(_jobId);

		if( avatarData != null && Toggle_JobType != null )
		{
			if( _isHave )
			{
				// Owned jobs use JobAvatarType - 1 and unowned ones are shifted by 4, so type 3
				// gives index 2 when owned and 6 when not.
				Toggle_JobType.indexValue = avatarData.JobAvatarType - 1;
			}
			else
			{
				//色種類数が4つだから+4
				Toggle_JobType.indexValue = (avatarData.JobAvatarType - 1) + 4;
			}
		}

		int rank = CheckBonusRank( _jobId, _adjustNum );

		if( Toggle_BonusLevel != null )
		{
			// Rank 2 maps to toggle index 0.
			Toggle_BonusLevel.indexValue = rank - 2;
		}
		if( Label_BonusLevel != null )
		{
			Label_BonusLevel.text = "+" + rank;
		}

		//- ボーナスマスター対象のキャラの枚数を抽出
		//- 所持者のみの場合現在の所持枚数を抽出
		//- 所持枚数と対象枚数を比較、多い方を適用枚数とする
		//- ボーナスマスターから取得した枚数と適応枚数から該当するランクを取得する
	}

	public int CheckBonusRank( int _jobId,  int adjustNum=0 )
	{

		//所持者のみの場合+未所持アバターID
		List<int> mylist = new List<int>();
		List<JobAvatarData> userList =
				masterDataManager.Instance.GetUserAvatarDataAllFromJobId(_jobId);
		int cnt = 0;
		if( userList != null && userList.Count > 0 )
		{
			foreach (JobAvatarData iter in userList)
			{
				// Avatars with CharaAvatarFlg set are not counted.
				if( !iter.CharaAvatarFlg )
				{
					cnt++;
					mylist.Add(iter.JobAvatarId);
				}
			}
		}



		//ボーナスマスター対象のキャラの枚数を抽出
		List<JobTypeBonusRankData> masterList =
			masterDataManager.Instance.GetJobTypeBonusRankData(_jobId);

		// With no rank data for the job, the rank is 0.
		if (masterList == null){ return 0; }
		if (masterList.Count == 0){ return 0; }

		//大きいほうに合わせる
		int minMasterCnt = masterList[0].AvatarCnt;
		int maxMasterCnt = minMasterCnt;
		for (int i=0; i< masterList.Count; i++)
		{
			if( maxMasterCnt < masterList[i].AvatarCnt )
			{ maxMasterCnt = masterList[i].AvatarCnt; }
		}

		uJobListData jobdata = masterDataManager.Instance.GetUserJobData(_jobId);

		// For a job the user does not have, its InitialFlg avatars are added to adjustNum.
		if ( jobdata == null )
		{
			List<JobAvatarData> avatarList = masterDataManager.Instance.GetJobAvatarListData( _jobId );
			for ( int i = 0 ; i < avatarList.Count ; i++ )
			{
				if ( avatarList[i].InitialFlg == true )
				{
					adjustNum += 1;
				}
			}
		}

		int userCnt = adjustNum;
		if (mylist != null){ userCnt += mylist.Count; }

		int avatarCntForCheck = 0;
		if (userCnt < minMasterCnt)
		{
			//minより小さかったらminを採用する
			avatarCntForCheck = minMasterCnt;
		}
		else if (maxMasterCnt < userCnt)
		{
			//maxより大きかったらmaxを採用する
			avatarCntForCheck = maxMasterCnt;
		}
		else
		{
			avatarCntForCheck = userCnt;
		}
		//--------------
		JobTypeBonusRankData tmpData = null;
		// An exact AvatarCnt match is required, and the rank is 2 when none exists. For example,
		// with counts 1, 3 and 5 and 7 avatars held, 7 clamps to 5 and that entry's rank is used.
		tmpData = masterList.Find(x => x.AvatarCnt == avatarCntForCheck);
		int returnRank = 2;//最低は２
		if ( tmpData != null ){ returnRank = tmpData.JobBonusRank; }
		return returnRank;
	}
}
