/*
 * Fills a recommended-user row from a uFriendListData and exposes that data through UserStatusData
 * so the owner of buttonProfile and buttonApply can tell which user a row stands for.
 */
using UnityEngine;

public class UIPartsSocialRecommendList : MonoBehaviour
{
	private uUserTimelineData MessageItem;

	private uFriendListData m_UserStatusData;

	[SerializeField]
	private UILabel labelMsg;

	[SerializeField]
	private UILabel labelName;

	[SerializeField]
	private UILabel labelPower;

	[SerializeField]
	private UILabel labelRank;

	[SerializeField]
	private UILabel labelBattleTowerRankName;

	[SerializeField]
	private UITexture textureAvatar;

	public UIButtonTween buttonProfile;

	public UIButtonTween buttonApply;

	public uFriendListData UserStatusData => m_UserStatusData;

	public void SetData(uFriendListData _v)
	{
		m_UserStatusData = _v;
		labelMsg.text = $"{m_UserStatusData.userData.description}";
		labelName.text = $"{m_UserStatusData.userData.nickname}";
		// The "#,0" format adds group separators with no decimals, so 12345 becomes "12,345" under
		// a culture that uses commas.
		labelPower.text = $"{m_UserStatusData.userData.userCardStatus.totalStatus:#,0}";
		labelRank.text = $"{m_UserStatusData.userData.level}";
		// Without battleTowerStatus, the rank label keeps whatever text it had.
		if (m_UserStatusData.battleTowerStatus != null)
		{
			labelBattleTowerRankName.text = masterDataManager.Instance.GetBattleTowerRankData(m_UserStatusData.battleTowerStatus.rank).RankName;
		}
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(m_UserStatusData.userData.jobData.jobAvatarId, delegate(Texture2D x)
		{
			textureAvatar.mainTexture = x;
		});
	}
}
