/*
 * Fills one row of a user list from a uBattleTowerRankUserListData: name, level, total wins and
 * losses, challenged wins and losses, and a win streak. It then requests the avatar and two
 * leader-equipment card icons from RsAssetManager. The text is set at once inside SetData, but the
 * three textures arrive later through callbacks, so a row can show its numbers before its images.
 */
using UnityEngine;

public class UIPartsPVPEntakuListItem : MonoBehaviour
{
	[SerializeField] private UILabel Label_UserName;

	[SerializeField] private UILabel Label_Rank;

	[SerializeField] private UILabel Label_Defence;

	[SerializeField] private UILabel Label_DefenceStr;

	[SerializeField] private UILabel Label_AllWin;

	[SerializeField] private UILabel Label_AllLose;

	[SerializeField] private UILabel Label_LeagueWin;

	[SerializeField] private UILabel Label_LeagueLose;

	[SerializeField] private UITexture Texture_Avatar;

	[SerializeField] private UITexture Texture_EquipAttack;

	[SerializeField] private UITexture Texture_EquipDefence;

	public void SetData(uBattleTowerRankUserListData data)
	{
		Label_UserName.text = data.nickname;
		// Label_Rank is filled from the level field, not from a rank.
		Label_Rank.text = data.level.ToString();
		// The streak label and its caption appear only for a positive streak.
		if (data.continuousWin > 0)
		{
			Label_Defence.text = data.continuousWin.ToString();
			Label_Defence.gameObject.SetActive(true);
			Label_DefenceStr.gameObject.SetActive(true);
		}
		else
		{
			Label_Defence.gameObject.SetActive(false);
			Label_DefenceStr.gameObject.SetActive(false);
		}
		Label_AllWin.text = data.win.ToString();
		Label_AllLose.text = data.lose.ToString();
		Label_LeagueWin.text = data.challengedWin.ToString();
		Label_LeagueLose.text = data.challengedLose.ToString();
		// Each callback assigns its texture only when loading finishes; until then the texture
		// field keeps whatever it held before.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(data.jobData.jobAvatarId, delegate(Texture2D x)
		{
			Texture_Avatar.mainTexture = x;
		});
		RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(data.leaderEquipment.leaderAttackCardId, Texture_EquipAttack, delegate(Texture2D x)
		{
			Texture_EquipAttack.mainTexture = x;
		});
		RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(data.leaderEquipment.leaderDefenseCardId, Texture_EquipDefence, delegate(Texture2D x)
		{
			Texture_EquipDefence.mainTexture = x;
		});
	}
}
