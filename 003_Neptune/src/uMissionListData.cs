using MasterDataTable;
using System;

/// <summary>
/// ミッション情報クラス.
/// </summary>
public class uMissionListData : APIResponseBase
{
	/// <summary>
	/// ミッション状態.
	/// </summary>
	public enum STATUS
	{
		/// <summary>
		/// Values 0, 1 and 2 match the server codes.
		/// </summary>
		NOT_CLEAR,
		CLEAR,
		RECEIVE,
	}

	/// <summary>
	/// ミッション名称.
	/// </summary>
	public string missionName;
	/// <summary>
	/// ミッション詳細説明.
	/// </summary>
	public string description;
	/// <summary>
	/// レベル.
	/// </summary>
	public int level;
	/// <summary>
	/// クリアに必要な達成度
	/// </summary>
	public int needValue;
	/// <summary>
	/// ユーザー達成度.
	/// </summary>
	public int actionValue;
	/// <summary>
	/// ミッション状態.
	/// </summary>
	public STATUS status;

	/// <summary>
	/// カテゴリクリアフラグ.
	/// </summary>
	public int categoryClearFlg;
	/// <summary>
	/// 未受取数.
	/// </summary>
	public int noReceiveCnt;

	/// <summary>
	/// The base returns 0; subclasses supply their own id.
	/// </summary>
	public virtual int MissionId
	{
		get
		{
			return 0;
		}
	}
	/// <summary>
	/// Returns only the first reward, or null when the list is null or empty.
	/// </summary>
	public virtual uRewardListData Reward
	{
		get
		{
			if (rewardList == null) return null;
			if (rewardList.Count < 1) return null;

			return rewardList[0];
		}
	}

	/// <summary>
	/// 報酬リスト.
	/// </summary>
	public System.Collections.Generic.List<uRewardListData> rewardList;
}
